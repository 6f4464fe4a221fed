using System.Collections.Generic;
using com.pritadex.unicloud.unitysdk;

namespace com.pritadex.unicloud.unitysdk
{
	/// <summary>
	/// Static entry point that owns one shared track content, purchase coin and game coin.
	/// </summary>
	public class UCStats
	{
		private UCTrackContent trackContent;
		private UCTrackContent.PurchaseCoin purchaseCoin;
		private UCTrackContent.GameCoin gameCoin;

		protected UCStats ()
		{
			trackContent   = new UCTrackContent ();
			purchaseCoin   = new UCTrackContent.PurchaseCoin ();
			gameCoin	   = new UCTrackContent.GameCoin ();
		}
        
        private static UCStats instance = null;
        /// <summary>
        /// The instance is created on first access, so Init only makes creation happen earlier.
        /// </summary>
        private static UCStats Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UCStats();
                }
                return instance;
            }
        }

		/// <summary>
		/// Does nothing if the instance already exists.
		/// </summary>
		public static void Init() {			
			if (instance == null) {
				instance = new UCStats();
			}
		}

		/// <summary>
		/// Gets the track content.  
		/// TrackContent.user
		/// TrackContent.role
		/// </summary>
		/// <value>The track content.</value>
		public static UCTrackContent TrackContent{
			get {return Instance.trackContent;}
		}

		/// <summary>
		/// Gets the purchase coin.
		/// PurchaseCoin.Coin
		/// PurchaseCoin.Item
		/// PurchaseCoin.Money
		/// PurchaseCoin.OrderNum
		/// PurchaseCoin.Provide
		/// </summary>
		/// <value>The purchase coin.</value>
		public static UCTrackContent.PurchaseCoin PurchaseCoin {
			get {return Instance.purchaseCoin;}
		}

		/// <summary>
		/// Gets the game coin.
		/// GameCoin.Reset()
		/// GameCoin.CoinType
		/// GameCoin.CoinAmount
		/// GameCoin.Item
		/// GameCoin.ItemType
		/// </summary>
		/// <value>The game coin.</value>
		public static UCTrackContent.GameCoin GameCoin {
			get {return Instance.gameCoin;}
		}

		/// <summary>
		/// Creates the parameter with TrackContent snapshot.
		/// </summary>
		/// <returns>The parameter.</returns>
		public static Dictionary<string, string> CreateParameter()
		{
			return TrackContent.ToDictionary ();
		}

		/// <summary>
		/// Creates the parameter with TrackContent snapshot and extra parameter
		/// </summary>
		/// <returns>The parameter.</returns>
		/// <param name="extraParameter">Extra parameter.</param>
		public static Dictionary<string, string> CreateParameter(Dictionary<string, string> extraParameter)
		{
			// Track content is the main side of the merge, so its keys overwrite same-named keys
			// in extraParameter. A new dictionary is returned and the caller's dictionary is left
			// unchanged.
			extraParameter = _MergeParameters(extraParameter, TrackContent.ToDictionary());
			return extraParameter;
		}

		/// <summary>
		/// Creates the parameter with TrackContent snapshot, Purchase Coin snapshot and extra parameter
		/// </summary>
		/// <returns>The parameter.</returns>
		/// <param name="extraParameter">Extra parameter.</param>
		public static Dictionary<string, string> CreatePaymentParameter(Dictionary<string, string> extraParameter)
		{
			// Precedence on key clashes: purchase coin values first, then track content, then
			// extra parameters.
			extraParameter = _MergeParameters(CreateParameter(extraParameter), PurchaseCoin.ToDictionary());
			return extraParameter;
		}

		/// <summary>
		/// Creates the game coin parameter.
		/// </summary>
		/// <returns>The game coin parameter.</returns>
		/// <param name="coinType">Coin type.</param>
		/// <param name="coinAmount">Coin amount.</param>
		/// <param name="itemType">Item type.</param>
		/// <param name="item">Item.</param>
		/// <param name="extraParameter">Extra parameter.</param>
		public static Dictionary<string, string> CreateGameCoinParameter(string coinType, long coinAmount, string itemType, string item, Dictionary<string, string> extraParameter)
		{
			GameCoin.CoinType = coinType;
			// An out-of-range amount is ignored by the setter. The previous value stays: 1 after
			// an earlier call's Reset, or 0 before any call.
			GameCoin.CoinAmount = coinAmount;
			GameCoin.Item = item;
			GameCoin.ItemType = itemType;
			extraParameter = _MergeParameters(CreateParameter(extraParameter), GameCoin.ToDictionary());
			// Reset runs after the snapshot so these values do not carry into the next call.
			GameCoin.Reset ();
			return extraParameter;
		}

		/// <summary>
		/// On a clash the mainParams value wins. For example, sub {EV_ROLE_LEVEL:"9"} with main
		/// {EV_ROLE_LEVEL:"3"} gives "3". A null side adds nothing.
		/// </summary>
		private static Dictionary<string, string> _MergeParameters(Dictionary<string, string> subParams, Dictionary<string, string> mainParams){
			Dictionary<string, string> extraParameter = new Dictionary<string, string>();
			if (subParams != null) {
				foreach (var parameter in subParams) {
					extraParameter.Add (parameter.Key, parameter.Value);
				}
			}
			if (mainParams != null) {
				foreach (var parameter in mainParams) {
					if (!extraParameter.ContainsKey (parameter.Key)) {
						extraParameter.Add (parameter.Key, parameter.Value);
					} else {
						extraParameter[parameter.Key] = parameter.Value;
					}
				}
			}
			return extraParameter;			
		}
	}
}
