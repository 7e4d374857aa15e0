/*
 * Routes the player from the match-over screen back to the panel for the current competition kind,
 * read from PlayerPrefs on each click. References are cached from tagged objects on the first
 * enable, so OnClick relies on OnEnable having run.
 */
using UnityEngine;

public class MatchOverDoneBtn : MonoBehaviour {
	private ScreenManager sm;
	private GameManager gameManager;
	private GameController gameController;

	private eTournamentManager etm;
	void Start()
	{
	}

	void OnEnable()
	{
		if(gameManager == null){
			GameObject gameManagerObject = GameObject.FindWithTag(Tags.GameManager);
			sm = gameManagerObject.GetComponent<ScreenManager>();
			gameManager = gameManagerObject.GetComponent<GameManager>();
			etm = gameManagerObject.GetComponent<eTournamentManager>();
			gameController = GameObject.FindWithTag(Tags.GameController).GetComponent<GameController>();
		}
	}

	public void OnClick()
	{
		string kindCompetition = PlayerPrefs.GetString("KindCompetition");
		
		if(kindCompetition == "Tournament") {
			sm.ShowTournamentPanel();
		} else if (kindCompetition == "League") {
			sm.ShowLeaguePanel(true);
		} else if (kindCompetition == "Friendly") {
			gameManager.BackToMainMenu(true);
		} else if (kindCompetition == "eSports") {
			// Returns to the eSports panel only while a clean tournament entry still has opponents
			// left, e.g. nextMatch 3 of 5; otherwise the eSports leaderboard is shown.
			if(etm.currTournamentEntry != null && !etm.currTournamentEntry.dirty && etm.currTournamentEntry.nextMatch < etm.currTournamentEntry.opponentsList.Count)
				sm.OpenESportsPanel();
			else
				sm.ShowETournamentsLB();
		} 
	}
}
