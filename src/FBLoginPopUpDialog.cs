/*
 * Shows and hides a login dialog by setting an animator "open" bool, starts a Facebook login with
 * read permissions, and on success passes the result to the profile manager and records the
 * registration through Facebook app events, a OneSignal tag and Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Facebook.Unity;
public class FBLoginPopUpDialog : Singleton<FBLoginPopUpDialog> {

	private const string openTransitionName = "open";
	private const string closedStateName = "Closed";
	private Animator anim;
	public AudioClip click;
	private AudioSource audioSource;
	private int openParamAnimHash;
	float rotateSpeed = 200f;

    public void Dismiss()
    {
		Singleton<AudioManager>.Instance.playSFX(gameObject, click);
		anim.SetBool(openParamAnimHash, false);
	}

	void OnEnable()
    {
		// This runs on every enable, so the hash is ready before ShowDialog or Dismiss set the
		// bool.
		openParamAnimHash = Animator.StringToHash(openTransitionName);
	}

	void OnDisable()
    {
    }
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
	}
	
	public void ShowDialog()
    {
		// Moving the dialog to the last sibling draws it above the other UI under the same parent.
		transform.SetAsLastSibling();
		audioSource.Play();
		anim.SetBool(openParamAnimHash, true);
	}

	public void FBLogin()
    {
		var perms = new List<string>() { "public_profile", "email", "user_location", "user_friends" };
		FB.LogInWithReadPermissions(perms, AuthCallback);
		// The dialog closes right away, and AuthCallback runs later when the login finishes.
		Dismiss ();
    }

	private void AuthCallback(ILoginResult result) {
        // Success is read from FB.IsLoggedIn, not from the result itself.
        if (FB.IsLoggedIn)
        {
			AlvaTecProfileManager.Instance.DoAfterFBLogin(result);
			var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
			var parameters = new Dictionary<string, object>();
			parameters[AppEventParameterName.RegistrationMethod] = "Facebook Login";

			parameters["fb_content_id"] = GameManager.publisher;
            FB.LogAppEvent(
                AppEventName.CompletedRegistration,
                null,
                parameters
            );

			OneSignal.SendTag("facebook_login", (true).ToString());

			Analytics.CustomEvent("facebook_login", new Dictionary<string, object>
			{
				{ "publisher", GameManager.publisher },
			});
        } else {
            Debug.Log("User cancelled login or login failed");
        }
    }
}
