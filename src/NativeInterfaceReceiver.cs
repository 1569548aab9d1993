/*
 * Receives callbacks as named methods on a persistent MonoBehaviour and turns them into app
 * reactions. Playback-state messages mute or unmute the game's music and effects. Route, parental,
 * leaving, referral and email-capture results become events on the shared dispatcher, and the
 * storage callback quits the app. Nothing in these files calls the private handlers; each takes no
 * argument or one string, the shape of Unity's by-name messages.
 */
using UnityEngine;

public class NativeInterfaceReceiver : MonoBehaviour
{
    private void Awake()
    {
        // Keeps the receiver alive across scene loads, so the handlers stay reachable for the
        // whole run.
        DontDestroyOnLoad(this);
    }

    private void onInterstitialClosed()
    {
        localOnInterstitialClosed();
    }

    public static void localOnInterstitialClosed()
    {
    }

    private void onInterruptionNotification()
    {
        Debug.Log("AUDIO INTERRUPTION");
    }

    private void onMediaServicesWereResetNotification()
    {
        Debug.Log("AUDIO RESET");
    }

    private void onGuidedAccessStatusDidChangeNotificationEnabled()
    {
    }

    private void onGuidedAccessStatusDidChangeNotificationDisabled()
    {
    }

    private void onPlaybackStateDidChangeNotification(string pMessage)
    {
        Debug.Log("[NativeInterfaceReciever](onPlaybackStateDidChangeNotification) " + pMessage);
        // "playing" mutes both music and effects, "stopped" and "paused" unmute both, and any
        // other string only logs, leaving the mute state as it was.
        switch (pMessage)
        {
            case "playing":
                Debug.Log("[NativeInterfaceReceiver](onPLaybackStateDidChangeNotificaiton) Device music playing.");
                RalnoTec.instance.sound.setMuteMusic(true);
                RalnoTec.instance.sound.setMuteSfx(true);
                break;
            case "stopped":
            case "paused":
                Debug.Log("[NativeInterfaceReceiver](onPLaybackStateDidChangeNotificaiton) Device music stopped or paused.");
                RalnoTec.instance.sound.setMuteMusic(false);
                RalnoTec.instance.sound.setMuteSfx(false);
                break;
            default:
                Debug.Log("[NativeInterfaceReceiver](onPLaybackStateDidChangeNotificaiton) Invalid message.");
                break;
        }
    }

    private void onRouteChangeNotification()
    {
        Debug.Log("[NativeInterfaceReciever](onRouteChangeNotification)");
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_HEADPHONE_CONNECTION_CHANGE));
    }

    private void onParentalSuccess()
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PARENTAL_SUCCESS));
    }

    private void onParentalFail()
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PARENTAL_FAIL));
    }

    private void onLeavingNo()
    {
        // Both leaving handlers raise the same EVENT_LEAVING event and differ only in the boolean
        // under the "flag" key: false here, true in onLeavingYes.
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_LEAVING, "flag", false));
    }

    private void onLeavingYes()
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_LEAVING, "flag", true));
    }

    private void onStorageQuit()
    {
        Application.Quit();
    }

    private void onReferralClosed()
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_REFERRAL_CLOSED));
    }

    private void emailCaptureServiceUnavailable()
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_DISABLE_EMAIL_CAPTURE));
    }
}
