/*
 * Handles the back button on the team and leaderboard screens, choosing where to go from the
 * previous panel and the stored competition kind.
 */
using UnityEngine;

public class HandleBackPressFromTeamAndLB : MonoBehaviour {

	ScreenManager sm;
	GameManager gameManager;

	void OnEnable()
    {
		GameObject gm = GameObject.FindWithTag (Tags.GameManager);
		sm = gm.GetComponent<ScreenManager> ();
		gameManager = gm.GetComponent<GameManager> ();
	}

	public void OnClick () {
		if (sm.isPreviousPanelMatchOver()) {
			//go either to leaguePanel,FriendlyPanel, or TournamentPanel
			string kindCompetition = PlayerPrefs.GetString("KindCompetition");
			// If KindCompetition is missing or holds any other value, nothing happens and the
			// current panel stays shown.
			if(kindCompetition == "Tournament")
				sm.ShowTournamentPanel();
			else if(kindCompetition == "League")
				sm.ShowLeaguePanel(true);
			else if(kindCompetition == "Friendly")
				gameManager.BackToMainMenu(true);
		} else if(sm.isPreviousPanelStore()){
			gameManager.BackToMainMenu(false);
		} else {
			sm.OpenPreviousPanel();
		}
	}
}
