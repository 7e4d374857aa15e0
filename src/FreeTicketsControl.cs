/*
 * Offers an invite-friends prompt and, when the player accepts, records the invite with several
 * analytics services and opens the Android share sheet with a plain-text message that carries the
 * player's referral code. OnClick only shows the dialog, and the sharing happens in the static
 * ShowFriendInvite, which other code can also call directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller class for Invite-Friend button
/// </summary>
public class FreeTicketsControl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnClick()
    {
        // Cancel gets an empty delegate so that the dialog has an action for each button, while
        // Invite defers to ShowFriendInvite.
        UnityEngine.Events.UnityAction NOOP = delegate { };
        UnityEngine.Events.UnityAction INVITE = delegate { ShowFriendInvite(); };
        Singleton<PopUpDialog>.Instance.ShowDialog("Invite Friends, get Tickets", "Invite your friends and get free tickets to participate when they sign up", "Invite", INVITE, "Cancel", NOOP);
    }

    public static void ShowFriendInvite()
    {
        var eventData = new System.Collections.Generic.Dictionary<string, object>();
        eventData["fb_content_id"] = GameManager.publisher;
        eventData["fb_content_type"] = "Send Invite";

        // The same invite is reported three ways before the share sheet opens: as a Facebook app
        // event, as a OneSignal tag and as a Unity Analytics custom event.
        Facebook.Unity.FB.LogAppEvent("Send Invite", null, eventData);
        OneSignal.SendTag("send_invite", true.ToString());
        UnityEngine.Analytics.Analytics.CustomEvent("send_invite", new System.Collections.Generic.Dictionary<string, object>
        {
            { "publisher", GameManager.publisher }
        });

        // jc gives access to Intent's static constants and to createChooser, and jo is the
        // ACTION_SEND intent being built. These are JNI calls, so they only work in an Android
        // player.
        AndroidJavaClass jc = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject jo = new AndroidJavaObject("android.content.Intent");
        jo.Call<AndroidJavaObject>("setAction", jc.GetStatic<string>("ACTION_SEND"));
        jo.Call<AndroidJavaObject>("setType", "text/plain");
        jo.Call<AndroidJavaObject>("putExtra", jc.GetStatic<string>("EXTRA_SUBJECT"), "Play LandaTro and win awesome cash prizes");
        jo.Call<AndroidJavaObject>("putExtra", jc.GetStatic<string>("EXTRA_TEXT"), "Play LandaTro and you could win cash prizes starting from N10,000 daily... Download the game from http://esports.example and click 'Compete and Win' to participate.\nEnter my referral code ( " + UserProfile.GetRefCode() + " ) and get free tickets to play more...");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // Wrapping the intent in a chooser makes Android list the apps that accept text/plain
        // under the "Share Via" title, and Unity's current activity launches it.
        AndroidJavaObject chooser = jc.CallStatic<AndroidJavaObject>("createChooser", jo, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }
}
