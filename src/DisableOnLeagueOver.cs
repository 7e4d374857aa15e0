/*
 * Each time this component is enabled, it decides whether the attached Button can be pressed. It
 * finds the league manager through the object tagged as the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableOnLeagueOver : MonoBehaviour {

	private LeagueManager lm;

	/// <summary>
	/// While the now-playing league has ended, its Play button can't be pressed.
	/// </summary>
	private void OnEnable(){
		if (lm == null) {
			lm = GameObject.FindWithTag (Tags.GameManager).GetComponent<LeagueManager> ();
		}
		// The preference is one-based and defaults to 1, so league 1 reads index 0 of leagues.
		GetComponent<Button> ().interactable = lm.leagues [PlayerPrefs.GetInt ("NowPlayingLeague", 1) - 1].state != League.State.Ended;
	}
	
}
