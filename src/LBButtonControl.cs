/*
 * Gates the leaderboard screen behind a store item and a Facebook login. Start caches the
 * ScreenManager that OnClick later uses. Without the go_pro item, a click shows a dialog whose yes
 * choice returns to the main menu. Without a login, a click starts a Facebook login and stops, so
 * the leaderboards open only on a later click once logged in.
 */
using UnityEngine;
using Facebook.Unity;
using VoxelBusters.CoreLibrary;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine.Events;

public class LBButtonControl : MonoBehaviour {
	private ScreenManager sm;
    void Start()
	{
		sm = GameObject.FindWithTag(Tags.GameManager).GetComponent<ScreenManager>();
	}

	void OnDisable() 
	{

	}

	public void OnClick()
	{

		// A balance of zero or below blocks access; choosing No Thanks just closes the dialog.
		if(StoreInventory.GetItemBalance("go_pro") <= 0)
		{
			UnityAction yesAction = delegate {
				sm.ShowMainMenu();
			};
			UnityAction noAction = delegate {
			};
			PopUpDialog popUp = Singleton<PopUpDialog>.Instance;
			popUp.ShowDialog("Go Pro!!!", "You can only see the leaderboards in the Pro version...", "Go Pro!!!", yesAction, "No Thanks", noAction);
			return;
		}

        if (!FB.IsLoggedIn)
        {
            var perms = new List<string>() { "public_profile", "email", "user_location", "user_friends"};
            FB.LogInWithReadPermissions(perms, AuthCallback);
            return;
        }
        sm.ShowLeaderboards();
	}
	
    private void AuthCallback(ILoginResult result)
    {

            // A successful login is handed to the profile manager before the granted permissions
            // are logged; the leaderboards are not opened here.
            if (FB.IsLoggedIn)
            {
                Singleton<AlvaTecProfileManager>.Instance.DoAfterFBLogin(result);
                // AccessToken class will have session details
                var aToken = AccessToken.CurrentAccessToken;

                // Print current access token's granted permissions
                foreach (string perm in aToken.Permissions)
                {
                    Debug.Log(perm);
                }
            }
            else
            {
                Debug.Log("User cancelled login");
            }
    }

	private void DelayAction()
    {
        sm.ShowLeaderboards();
    }
}
