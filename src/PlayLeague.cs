/*
 * Reloads team data, marks the competition as League and opens the league selection panel.
 */
using UnityEngine;

public class PlayLeague : MonoBehaviour {

	ScreenManager sm;
	// Use this for initialization
	void Start () {
		sm = GameObject.FindWithTag (Tags.GameManager).GetComponent<ScreenManager> ();
	}
	
	public void OnClick()
	{
		Singleton<MyTeam> .Instance.LoadTeamData ();
		PlayerPrefs.SetString ("KindCompetition", "League");
		sm.ShowLeagueSelectPanel ();
	}
}
