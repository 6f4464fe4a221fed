/*
 * Holds the player data attached to tracked events and flattens it into string dictionaries with
 * fixed EV_ keys. UCTrackContent groups a User and a Role, while PurchaseCoin and GameCoin are
 * separate snapshots. UCStats keeps one instance of each and merges their ToDictionary output with
 * caller parameters. Values set here therefore carry into every later event until they are changed
 * or reset.
 */
using System;
using System.Collections.Generic;

namespace com.pritadex.unicloud.unitysdk
{
	public class UCTrackContent
	{
		public UCTrackContent ()
		{
            user = new User();
            role = new Role();
        }

        /// <summary>
        /// The setter is private, so this User object stays the same for the life of the instance;
        /// callers change its fields or copy another User in with Assign.
        /// </summary>
        public User user
        {
            get; private set;
        }

		public Role role {
			get;
			private set;
		}

		/// <summary>
		/// User keys are added before role keys, and the EV_USER_ and EV_ROLE_ prefixes never
		/// collide, so every entry from both ends up in the map.
		/// </summary>
		public Dictionary<string, string> ToDictionary(){
			Dictionary<string, string> map = new Dictionary<string, string>();
			Dictionary<string, string> submap = user.ToDictionary();
			foreach(KeyValuePair<string,string> item in submap){
				if ( !map.ContainsKey(item.Key) )
				map.Add(item.Key, item.Value);
			}
			submap = role.ToDictionary();
			foreach(KeyValuePair<string,string> item in submap){
				if ( !map.ContainsKey(item.Key) )
				map.Add(item.Key, item.Value);
			}
			return map;
		}

		public class User
		{
			public string ID = String.Empty;
			public string UUID = String.Empty;
			public int    Age = -1;
			public int    Gender = 0;
			public string Nickname = String.Empty;
			public string Channel = String.Empty;

			public User(){}

			/// <summary>
			/// Copies field values rather than the reference, and a null argument leaves everything
			/// unchanged.
			/// </summary>
			public void Assign(User user){
				if (user == null) return;
				ID = user.ID;
				UUID = user.UUID;
				Age = user.Age;
				Gender = user.Gender;
				Nickname = user.Nickname;
				Channel = user.Channel;
			}

			public Dictionary<string, string> ToDictionary(){
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add("EV_USER_ID", ID);
				map.Add("EV_USER_UUID", UUID);
				// -1 means unset and is sent as an empty string; Age 25 is sent as "25".
				map.Add("EV_USER_AGE", (Age == -1 ? String.Empty : Age.ToString() ));
				map.Add("EV_USER_GENDER", Gender.ToString());
				map.Add("EV_USER_NICKNAME", Nickname);
				map.Add("EV_USER_CHANNEL", Channel);
				return map;
			}

		}

		public class Role
		{
			public string RoleID = String.Empty;
			public int Level = 0;
			public string Server = String.Empty;

			public Role () {}

			public void Assign(Role role){
				if (role == null) return;
				RoleID = role.RoleID;
				Level = role.Level;
				Server = role.Server;
			}

			public Dictionary<string, string> ToDictionary(){
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add("EV_ROLE_ID", RoleID);
				map.Add("EV_ROLE_LEVEL", Level.ToString());
				map.Add("EV_ROLE_SERVER", Server);
				return map;
			}

		}

		public class PurchaseCoin
		{
			public string Coin;
			public string Item;
			public string Money;
			public string OrderNum;
			public string Provide;
			public string Currency;

			public PurchaseCoin () {
				ResetAll();
			}

			public void Assign(PurchaseCoin pc){
				if (pc == null) return;
				Coin = pc.Coin;
				Item = pc.Item;
				Money = pc.Money;
				OrderNum = pc.OrderNum;
				Provide = pc.Provide;
				Currency = pc.Currency;
			}

			public Dictionary<string, string> ToDictionary(){
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add("EV_PC_COIN", Coin);
				map.Add("EV_PC_ITEM", Item);
				map.Add("EV_PC_MONEY", Money);
				map.Add("EV_PC_ORDER_NUM", OrderNum);
				map.Add("EV_PC_PROVIDE", Provide);
				map.Add("EV_PC_CURRENCY", Currency);
				return map;
			}

			/// <summary>
			/// Clears only the per-order fields and keeps Provide and Currency, so those carry over
			/// to the next purchase.
			/// </summary>
			public void ResetPayment()
			{
				Coin = String.Empty;
				Item = String.Empty;
				Money = String.Empty;
				OrderNum = String.Empty;
			}

			public void ResetAll()
			{
				Coin = String.Empty;
				Item = String.Empty;
				Money = String.Empty;
				OrderNum = String.Empty;
				Provide = String.Empty;
				// ResetAll also runs in the constructor, so a new PurchaseCoin starts with
				// Currency "USD".
				Currency = "USD";
			}
		}

		public class GameCoin
		{
			private string type;
			/// <summary>
			/// Starts at 0, which is below MIN, until Reset or a valid set; ToDictionary would send
			/// "0" in that state.
			/// </summary>
			private long amount;
			private string itemType;
			private string item;

			public GameCoin () {}

			public string CoinType
			{
				get { return type; }
				set { type = value;}
			}

			public long CoinAmount
			{
				get { return amount; }
				// Out-of-range values are ignored without error and the previous amount stays. For
				// example, after Reset, setting 0 or 10000001 still reports 1.
				set { 
					if ( value < UCConstants.GameCoin.Amount.MIN || value > UCConstants.GameCoin.Amount.MAX){
						return;
					}
					amount = value;
				}
			}

			public string Item
			{
				get { return item; }
				set { 
					item =value; 
				}
			}

			public string ItemType
			{
				get { return itemType; }
				set { 
					itemType = value; 
				}
			}

			public void Reset()
			{
				CoinType = String.Empty;
				// This goes through the setter, and MIN always passes its range check.
				CoinAmount = UCConstants.GameCoin.Amount.MIN;
				ItemType = string.Empty;
				Item = string.Empty;
			}

			public void Assign(GameCoin gamecoin)
			{
				if (gamecoin == null) return;
				this.CoinType = gamecoin.CoinType;
				// Assign uses the setters, so the copied amount is range-checked again.
				this.CoinAmount = gamecoin.CoinAmount;
				this.ItemType = gamecoin.ItemType;
				this.Item = gamecoin.Item;
			}

			/// <summary>
			/// Reads the backing fields directly. String fields stay null until they are set or
			/// Reset, and those nulls are kept in the map.
			/// </summary>
			public Dictionary<string, string> ToDictionary(){
				Dictionary<string, string> map = new Dictionary<string, string>();
				map.Add("EV_GC_TYPE", type);
				map.Add("EV_GC_AMOUNT", amount.ToString());
				map.Add("EV_GC_ITEM_TYPE", itemType);
				map.Add("EV_GC_ITEM", item);
				return map;
			}
		}
	}
}
