/*
 * Starts a friendly match: reloads team data, sets KindCompetition to Friendly, saves a random
 * opponent from the player's current league as AI, sets the match intro state and opens the intro
 * screen 0.25 seconds later.
 */
using UnityEngine;

public class PlayExhibition : MonoBehaviour {

	GameManager gameManager;
	ScreenManager sm;

	// Use this for initialization
	public void Start () {
		GameObject gm = GameObject.FindWithTag (Tags.GameManager);
		gameManager = gm.GetComponent<GameManager> ();
		sm = gm.GetComponent<ScreenManager> ();
	}

	public void OnClick()
	{
		Singleton<MyTeam> .Instance.LoadTeamData ();
		PlayerPrefs.SetString("KindCompetition", "Friendly");
		Invoke ("DelayAction", 0.25f);
		SelectAITeam ();
		gameManager.SetState (InGameState.MATCH_INTRO);
	}

	void DelayAction ()
	{
		sm.ShowMatchIntro ();
	}

	void SelectAITeam(){
		// Integer Random.Range excludes its maximum, so the index stays within the team list of
		// the 1-based currentLeague.
		int randomNumber = Random.Range (0, GameManager.teams[Singleton<MyTeam> .Instance.currentLeague - 1].Length);
		string randomAITeamName = GameManager.teams[Singleton<MyTeam> .Instance.currentLeague - 1][randomNumber];
		PlayerPrefs.SetString ("AI", randomAITeamName);
	}
}
