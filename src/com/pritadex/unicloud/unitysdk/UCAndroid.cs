/*
 * Forwards SDK calls to Android as static calls on Java classes looked up by name. Dictionaries
 * become java.util.HashMap and enums become lowercase names. The constructor caches the SDK class,
 * a Unity-bridge class and the current Unity activity, and launchApp, onPause and onResume pass
 * that activity along. Each call is skipped when its cached class is null. isEnabled turns the
 * Java reply back into a C# bool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.pritadex.unicloud.unitysdk;

namespace com.pritadex.unicloud.unitysdk
{
	public class UCAndroid : IUniCloud {

		/// <summary>
		/// Every tracking call goes through this class; ucAndroidUnity is used only for the
		/// response listener.
		/// </summary>
		private AndroidJavaClass ucAndroid;
		private AndroidJavaClass ucAndroidUnity;
		private AndroidJavaObject ajoActivityMe;

		public UCAndroid(){
			ucAndroid = new AndroidJavaClass("com.pritadex.unicloud.sdk.UniCloud");
			ucAndroidUnity = new AndroidJavaClass("com.pritadex.unicloud.unitysdk.UCUnity");
			
			AndroidJavaClass jcUnityPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The activity is read once here, and every later call reuses this same reference.
			ajoActivityMe = jcUnityPlugin.GetStatic<AndroidJavaObject>("currentActivity");	
		}

		public void launchApp (string appToken, UCUtil.Environment environment, UCUtil.LogLevel logLevel, Dictionary<string, string> launchParameters = null)
		{
			if (ucAndroid != null) {
				AndroidJavaObject jo = UCUtil.ConvertDictionaryToJava (launchParameters);
				// Enum names are lowercased, so Environment.Sandbox is sent as "sandbox" and
				// LogLevel.Verbose as "verbose".
				ucAndroid.CallStatic ("launchApp", ajoActivityMe, appToken, environment.ToString().ToLower(), logLevel.ToString().ToLower(), jo);
			}

            // This runs even when ucAndroid is null, because onResume has its own null check.
            onResume();
		}

		public void trackEvent (string eventToken, Dictionary<string, string> parameter = null)
		{
			if (ucAndroid != null) {
				ucAndroid.CallStatic ("trackEvent", eventToken, UCUtil.ConvertDictionaryToJava (parameter));
			}
		}

		public void trackRevenue (double revenue, string eventToken = null, Dictionary<string, string> parameter = null)
		{
			if (ucAndroid != null) {
				ucAndroid.CallStatic ("trackRevenue", revenue , eventToken, UCUtil.ConvertDictionaryToJava (parameter));
			}
		}

		public void onPause (Dictionary<string, string> parameter)
		{
			if (ucAndroid != null) {
				ucAndroid.CallStatic ("onPause", ajoActivityMe, UCUtil.ConvertDictionaryToJava (parameter));
			}
		}

		public void onResume ()
		{
			if (ucAndroid != null) {
				ucAndroid.CallStatic ("onResume", ajoActivityMe);
			}
		}

		public void setResponseDelegate (Action<string> responseDelegate)
		{
			//nothing for Android
		}

		public void setResponseDelegateListener (string listenerName)
		{
			if (ucAndroidUnity != null) {
				ucAndroidUnity.CallStatic ("setResponseDelegateListener", listenerName);
			}
		}

		public void setEnable (bool enabled)
		{
			if (ucAndroid != null) {
				ucAndroid.CallStatic ("setEnable", enabled);
			}
		}

        public bool isEnabled()
        {
            AndroidJavaObject ajo = null;
            if (ucAndroid != null)
            {
                ajo = ucAndroid.CallStatic<AndroidJavaObject>("isEnabled");
            }            
            // A missing or unparseable reply yields null, which is reported as disabled.
            bool? returnAs = this._ConvertFromJavaBool(ajo);
            return returnAs ?? false;
        }


        private bool? _ConvertFromJavaBool(AndroidJavaObject ajo)
        {
            if (ajo == null)
			{
				return null;
			}
			// Convert.ToBoolean accepts "true" or "false" in any case, so Java's Boolean.toString
			// output parses; any other text throws FormatException and yields null.
			string myCSharpString = ajo.Call<string>("toString");
			try{
				return System.Convert.ToBoolean(myCSharpString);
			}
			catch(FormatException){
				return null;
			}
        }
    }
}
