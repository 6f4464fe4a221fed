/*
 * Shared enums, plus helpers that turn a parameter dictionary into a java.util.HashMap for Android
 * or a MiniJSON string for iOS; both helpers return null for a null dictionary.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using com.pritadex.unicloud.unitysdk;

namespace com.pritadex.unicloud.unitysdk
{
	public class UCUtil
	{

		public enum Environment {
			Sandbox,
			Production
		}

		public enum LogLevel {

			/// <summary>
			/// The callers shown send only the lowercased name, never the number.
			/// </summary>
			Verbose = 1,
			Debug,
			Info,
			Warn,
			Error,
			Assert
		}


		public UCUtil ()
		{
		}

		public static AndroidJavaObject ConvertDictionaryToJava(Dictionary<string, string> dictionary){
			if (dictionary == null) {
				return null;
			}	      
			AndroidJavaObject jo = new AndroidJavaObject("java.util.HashMap", dictionary.Count);

			foreach(KeyValuePair<string, string> item in dictionary) {
				// Entries with null values are left out of the HashMap, while the JSON path keeps
				// them.
				if (item.Value != null) {
					jo.Call<string>("put", item.Key, item.Value);
				}
			}
			return jo;
		}

        public static string ConvertDictionaryToJSON(Dictionary<string, string> dictionary){
            if (dictionary == null) {
                return null;
            }
            return Json.Serialize(dictionary);
        }
		
	}
}
