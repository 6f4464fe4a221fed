/*
 * Declares the analytics calls a platform class implements; the example creates a UCAndroid, calls
 * launchApp, then trackEvent and trackRevenue. Every parameter map is optional or may be null, and
 * the Android tests expect entries with null values left out of the map sent.
 */
using System;
using System.Collections.Generic;

namespace com.pritadex.unicloud.unitysdk
{
	/// <summary>
	/// The analytics calls, made through UCAndroid on Android and UCIOS on iOS.
	/// </summary>
	public interface IUniCloud
	{
		void launchApp (string appToken, UCUtil.Environment environment, UCUtil.LogLevel logLevel, Dictionary<string, string> launchParameters = null);

		void trackEvent (string eventToken, Dictionary<string, string> parameter = null);

		void trackRevenue (double revenue, string eventToken = null, Dictionary<string, string> parameter = null);

		void onPause (Dictionary<string, string> parameter);

		void onResume ();

		void setResponseDelegate (Action<string> responseDelegate);

		void setResponseDelegateListener (string listenerName);

		void setEnable (bool enabled);

		bool isEnabled ();
	}
}
