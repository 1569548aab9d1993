/*
 * Static Android bridge. init builds a Java object whose class name is the bundle identifier plus
 * ".UnityBridge" and calls its init. The Open methods then call methods on that object by name, so
 * init must run before any of them. The two device checks always report false, and
 * OpenEmailCapture only logs.
 */
using UnityEngine;

public class NativeBridge
{
    private static AndroidJavaClass _cls_UnityBridge;
    private static AndroidJavaObject _obj_UnityBridge;
    public static string currentInterstitial = string.Empty;


    public static void init()
    {
        Debug.Log("[NativeBridge](init) - ANDROID");
        _cls_UnityBridge = new AndroidJavaClass("" + MimetiaSettings.bundleIdentifier + ".UnityBridge");
        _obj_UnityBridge = new AndroidJavaObject("" + MimetiaSettings.bundleIdentifier + ".UnityBridge");
        // The bundle identifier is passed as the only argument of the Java init.
        _obj_UnityBridge.Call("init", new object[]
                                                { 
                                                    MimetiaSettings.bundleIdentifier                                                    
                                                });
        Debug.Log("END INIT");
    }

    public static bool CheckDeviceMusicPlaying()
    {
        return false;
    }

    public static bool CheckDevicePhoneCall()
    {
        return false;
    }

    public static void OpenReferral()
    {
        _obj_UnityBridge.Call("openReferral");
    }

    public static void OpenParental()
    {
        Debug.Log("[NativeBridge](OpenParental) - ANDROID");
        _obj_UnityBridge.Call("openParental");
    }

    public static void OpenLeaving()
    {
        Debug.Log("[NativeBridge](OpenLeaving) - ANDROID");
        _obj_UnityBridge.Call("openLeaveAlert");
    }

    public static void OpenEmailCapture()
    {
        Debug.Log("[NativeBridge](OpenEmailCapture)");
    }

    public static void OpenStorage()
    {
        // The storage alert is only requested when IsGoogleBuild is true; on other builds the call
        // does nothing.
        if (MimetiaSettings.IsGoogleBuild())
        {
            Debug.Log("[NativeBridge](OpenStorage) - ANDROID");
            _obj_UnityBridge.Call("openStorageAlert");
        }
    }
}
