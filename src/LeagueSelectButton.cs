/*
 * Labels a league button by that league's state. On click it either saves leagueLevel as
 * NowPlayingLeague and opens the league panel, or shows a not-qualified dialog. A league counts as
 * open when the team's current league is at least leagueLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LeagueSelectButton : MonoBehaviour {
	Text buttonText;
	MyTeam myTeam;
	public int leagueLevel;

	int nowPlayingLeague;
	LeagueManager lm;
	ScreenManager sm;

	List<League> leagues;

	void Start () {

	}
	
	void OnEnable(){
		// Lookups run on the first enable only, while the label is refreshed on every enable.
		if (leagues == null) {
			GameObject gm = GameObject.FindWithTag (Tags.GameManager);
			lm = gm.GetComponent<LeagueManager> ();
			sm = gm.GetComponent<ScreenManager> ();
			leagues = lm.leagues;
		}
		nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
		buttonText = this.GetComponentInChildren<Text> ();
		myTeam = Singleton<MyTeam>.Instance;
		// leagueLevel is 1-based, so level 2 reads leagues[1]; a state other than the three tested
		// leaves the label unchanged.
		if (myTeam.currentLeague >= leagueLevel) {
			if (leagues [leagueLevel - 1].state == League.State.Started) {
				buttonText.text = "Start";
			} else if (leagues [leagueLevel - 1].state == League.State.FirstRound ||
				leagues [leagueLevel - 1].state == League.State.SecondRound) {
				buttonText.text = "Week " + leagues [leagueLevel - 1].weekCount;
			} else if (leagues [leagueLevel - 1].state == League.State.Ended) {
				buttonText.text = "Completed Season";
			}
		} else {
			buttonText.text = "Out of Bounds";
		}
	}

	public void OnClick()
	{
		if (myTeam.currentLeague >= leagueLevel) {
			PlayerPrefs.SetInt("NowPlayingLeague", leagueLevel);
			sm.ShowLeaguePanel(false);
		} else {
			PopUpDialog pudlc = Singleton<PopUpDialog>.Instance;
			pudlc.ShowDialog("Sorry", "You are not yet qualified to play in this league!!!", "OK", DoNothing);
		}
	}

	void DoNothing(){}
}
