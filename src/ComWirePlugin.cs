/*
 * Bridges an Android Java class into Unity. Init makes one persistent, disabled receiver object
 * and calls the Java side's static init. Key messages that reach onComWireOnKey as numeric strings
 * go on to HanderJoystickPlugin.
 */
using UnityEngine;

public class ComWirePlugin : MonoBehaviour {
    private static ComWirePlugin sComWire;

	private static string nativeJavaClassName = "com.UnityComWirePlugin.UnityComWireWrapper";

    private void Init_Obj()
    {
        DontDestroyOnLoad(this);
		this.enabled = false;
    }
    public static void Init()
    {
        // Repeated calls return here, so only one receiver object and one Java init exist.
        if (sComWire)
        {
            return;
        }

        sComWire = new GameObject("ComWirePlugin#").AddComponent<ComWirePlugin>();
        sComWire.Init_Obj();

		_init();

        Debug.Log("* ComWire init");
    }

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void onComWireOnKey(string message)
    {
		// The message must be an integer string, or int.Parse throws.
		HanderJoystickPlugin.OnAndroidJoystickEvent (int.Parse(message));
    }

	private static void _init() {

        AndroidJNI.AttachCurrentThread();

		using (AndroidJavaClass wrapper = new AndroidJavaClass(nativeJavaClassName))
		{
			wrapper.CallStatic("init");
		}
	}
}
