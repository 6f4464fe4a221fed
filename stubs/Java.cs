// Stand-ins for the Java side: each class plays the Java class of the same full name, reached
// through the AndroidJavaObject bridge, which prints every call. Called members only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace java.util
{
    public class HashMap
    {
        private readonly Dictionary<object, object> map;

        public HashMap(int initialCapacity)
        {
            map = new Dictionary<object, object>(initialCapacity);
        }

        public object put(object key, object value)
        {
            object previous;
            map.TryGetValue(key, out previous);
            map[key] = value;
            return previous;
        }

        public override string ToString()
        {
            return "{" + string.Join(", ", map.Select(entry => entry.Key + "=" + entry.Value)) + "}";
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayer currentActivity = new UnityPlayer();

        public override string ToString()
        {
            return "UnityPlayerActivity";
        }
    }
}

namespace com.UnityComWirePlugin
{
    // The joystick device: once opened, its keys reach ComWirePlugin# as onComWireOnKey messages,
    // which the host sends with GameObject.Find(...).SendMessage.
    public class UnityComWireWrapper
    {
        public static void init()
        {
        }
    }
}

namespace com.UnityGoogleIapPlugin
{
    // Billing stand-in: billing is ready at once, and every purchase goes unpaid, answered as
    // cancelled; never a success.
    public class Wrapper
    {
        private const string receiver = "InAppPurchasePluginReceive#";

        public Wrapper(bool debug, string key)
        {
            GameObject.Find(receiver).SendMessage("OnInitIapSuccess", string.Empty);
        }

        public void Purchase(string productId, bool consume)
        {
            GameObject.Find(receiver).SendMessage("OnLaunchPurchaseCancel", productId);
        }
    }
}

namespace com.pritadex.unicloud.sdk
{
    // Analytics SDK stand-in: it sends nothing anywhere; the bridge prints what each call carries.
    // It keeps the flag that setEnable set, and starts enabled.
    public class UniCloud
    {
        private static bool enabled = true;

        public static void launchApp(object activity, string appToken, string environment, string logLevel, java.util.HashMap parameters)
        {
        }

        public static void trackEvent(string eventToken, java.util.HashMap parameters)
        {
        }

        public static void trackRevenue(double revenue, string eventToken, java.util.HashMap parameters)
        {
        }

        public static void onPause(object activity, java.util.HashMap parameters)
        {
        }

        public static void onResume(object activity)
        {
        }

        public static void setEnable(bool enable)
        {
            enabled = enable;
        }

        public static bool isEnabled()
        {
            return enabled;
        }
    }
}

namespace com.pritadex.unicloud.unitysdk
{
    public class UCUnity
    {
        public static void setResponseDelegateListener(string listenerName)
        {
        }
    }
}
