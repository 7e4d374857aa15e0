/*
 * Reloads team data and marks the competition as Tournament. It registers a new tournament when
 * none exists or the current one has not started, then opens the tournament panel.
 */
using UnityEngine;

public class PlayTournament : MonoBehaviour {

	TournamentManager tm;
	ScreenManager sm;
	GameController gameController;
	// Use this for initialization
	void Start () {
		tm = GameObject.FindWithTag (Tags.GameManager).GetComponent<TournamentManager> ();
		sm = GameObject.FindWithTag (Tags.GameManager).GetComponent<ScreenManager>();
	}

	public void OnClick()
	{
		Singleton<MyTeam> .Instance.LoadTeamData ();
		PlayerPrefs.SetString ("KindCompetition", "Tournament");
		if (tm.tournament == null || !tm.tournament.isStarted) {
			tm.RegisterNewTournament ();
		}
		sm.ShowTournamentPanel ();
	}
}
