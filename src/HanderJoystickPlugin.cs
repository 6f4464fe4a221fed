/*
 * Relays joystick key codes to subscribers. On first use, the static initializer starts
 * ComWirePlugin outside the editor. Each incoming code raises onJoystickEnable(true) and then
 * onJoystickEvent with that code.
 */
using UnityEngine;

public class HanderJoystickPlugin {

    public delegate void EventType_Bool(bool b);
    public static event EventType_Bool onJoystickEnable;

    public delegate void EventType_Int(int i);
    public static event EventType_Int onJoystickEvent;

    // Initialize the plug-in.
    private static bool m_isInitialed = initialPlugin();
    /// <summary>
    /// Runs once, during static field initialization, the first time this class is touched.
    /// </summary>
    private static bool initialPlugin()
    {
        if (!Application.isEditor)
        {
            ComWirePlugin.Init();
        }
        
        return true;
    }

    private static void OnJoystickEnable()
    {
        if (onJoystickEnable != null)
        {
            onJoystickEnable(true);
        }
    }

    private static void OnJoystickDisable()
    {
        if (onJoystickEnable != null)
        {
            onJoystickEnable(false);
        }
    }

    public static void OnAndroidJoystickEvent(int iKeyCmd)
    {
        // Enable is raised before every code, so listeners treat the joystick as active before
        // they handle the first code.
        OnJoystickEnable();

        OnJoystickEvent(iKeyCmd);
    }

    private static void OnJoystickEvent(int iKeyCmd)
    {
        if (onJoystickEvent != null)
        {//有新的控制碼
            onJoystickEvent(iKeyCmd);
        }
    }
}
