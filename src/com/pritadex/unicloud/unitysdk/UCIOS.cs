/*
 * Forwards SDK calls to native functions linked into the iOS build through
 * DllImport("__Internal"). Enums are passed as lowercase names and parameter dictionaries as JSON
 * strings. No activity or handle is cached, so the constructor does nothing and each method is a
 * direct native call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using com.pritadex.unicloud.unitysdk;

namespace com.pritadex.unicloud.unitysdk
{
	public class UCIOS : IUniCloud {

		/// <summary>
		/// "__Internal" binds these declarations to functions compiled into the app itself, so the
		/// native plugin must export exactly these names and signatures.
		/// </summary>
		[DllImport("__Internal")]
		static extern void __Unalisa_launchApp(string appToken, string environment, string logLevel);

		[DllImport("__Internal")]
		static extern void __Unalisa_trackEvent(string eventToken, string jsonParameter);
		
		[DllImport("__Internal")]
		static extern void __Unalisa_trackRevenue(double revenue, string eventToken, string jsonParameter);
		
		[DllImport("__Internal")]
		static extern void __Unalisa_onPauseWithParameter(string jsonParameter);

		[DllImport("__Internal")]
		static extern void __Unalisa_onResume();

		[DllImport("__Internal")]
		static extern void __Unalisa_setEnable(bool enabled);

		[DllImport("__Internal")]
		static extern bool __Unalisa_isEnabled();

		public UCIOS(){			
		}
		
		public void launchApp (string appToken, UCUtil.Environment environment, UCUtil.LogLevel logLevel, Dictionary<string, string> launchParams = null)
		{
			__Unalisa_launchApp(appToken, environment.ToString().ToLower(), logLevel.ToString().ToLower());
		}
		
		public void trackEvent (string eventToken, Dictionary<string, string> parameter = null)
		{
			// A null dictionary becomes a null string, which is passed to the native side
			// unchanged.
			string parameterJSON = UCUtil.ConvertDictionaryToJSON(parameter);
			__Unalisa_trackEvent(eventToken, parameterJSON);
		}
		
		public void trackRevenue (double revenue, string eventToken = null, Dictionary<string, string> parameter = null)
		{
			string parameterJSON = UCUtil.ConvertDictionaryToJSON(parameter);
			__Unalisa_trackRevenue(revenue, eventToken, parameterJSON);
		}

		public void onPause (Dictionary<string, string> parameter)
		{
            string parameterJSON = UCUtil.ConvertDictionaryToJSON(parameter);
            // iOS has a single pause entry point, and it takes the parameters as JSON.
            __Unalisa_onPauseWithParameter(parameterJSON);
		}

		public void onResume ()
		{
			__Unalisa_onResume();
		}

		public void setResponseDelegate (Action<string> responseDelegate)
		{
			//nothing for iOS
		}

		public void setResponseDelegateListener (string listenerName)
		{
			//nothing for iOS
		}

		public void setEnable (bool enabled)
		{
			__Unalisa_setEnable(enabled);
		}

        public bool isEnabled()
        {
            // The native result is returned directly, without the null and parse handling the
            // Android version needs.
            return __Unalisa_isEnabled();
        }
    }
}
