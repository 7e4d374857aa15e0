/*
 * Opens the eSports tournament list and sets KindCompetition to eSports when the player is logged
 * in to Facebook or has a stored email; otherwise it shows the Facebook login dialog.
 */
using UnityEngine;

public class PlayESports : MonoBehaviour {

	ScreenManager sm;

	// Use this for initialization
	void Start () {
		sm = GameObject.FindWithTag (Tags.GameManager).GetComponent<ScreenManager> ();
	}

	public void OnClick()
	{
		if (Facebook.Unity.FB.IsLoggedIn || UserProfile.GetEmail() != string.Empty) {
			PlayerPrefs.SetString ("KindCompetition", "eSports");
			sm.ShowETournamentsList ();
		} else {
			FBLoginPopUpDialog fbloginpudlg = Singleton<FBLoginPopUpDialog>.Instance;
			fbloginpudlg.ShowDialog ();
		}
	}
}
