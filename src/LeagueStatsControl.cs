/*
 * Builds standings for the current league from its match results and shows them as animated rows.
 * GenerateLeagueTable fills leagueStats with one LeagueStat per team. ShowLeagueTable then sorts
 * that list with LeagueStat's own ordering, clears the table and adds a row per team. OnEnable and
 * LoadPanel both run that pair and set the week label, and OnEnable stays silent when this object
 * is its parent's second child.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class LeagueStatsControl : MonoBehaviour {

	public GameObject rowTemplate;
	public RectTransform leagueTable;

	List<LeagueStat> leagueStats;

	public Text weekIndicator;

	int nowPlayingLeague;
	LeagueManager lm;

	public AudioClip rollover;

	void Start () {

	}

	void OnEnable(){
		nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
		// leagueStats doubles as the first-enable flag, so lm is looked up once.
		if (leagueStats == null) {
			leagueStats = new List<LeagueStat> ();
			lm = GameObject.FindWithTag (Tags.GameManager).GetComponent<LeagueManager>();
		}
		weekIndicator.text = "Week " + lm.leagues[nowPlayingLeague - 1].weekCount;
		bool playSoundSilently = false;
		if (transform.GetSiblingIndex() == 1) {
			playSoundSilently = true;
		}

		GenerateLeagueTable ();
		ShowLeagueTable (playSoundSilently);
	}

	public void LoadPanel()
	{
		GenerateLeagueTable ();
		ShowLeagueTable ();
		weekIndicator.text = "Week " + lm.leagues[nowPlayingLeague - 1].weekCount;
	}

	void PlayRollover()
	{
		Singleton<AudioManager>.Instance.playSFX(this.gameObject, rollover);
	}

	void GenerateLeagueTable(){
		leagueStats.Clear ();
		// Stats are rebuilt on each call by summing each team's home and away results, with 3
		// points for a win and 1 for a draw; e.g. a 2-1 home win plus a 0-0 away draw gives 2
		// played, 4 points, 2 for, 1 against, difference +1.
		foreach (string team in lm.leagues[nowPlayingLeague - 1].teamsList) {
			LeagueStat ls = new LeagueStat (team);
			if (lm.leagues[nowPlayingLeague - 1].matchResults.Count > 0) {
				List<MatchResult> gamesEvaluatedAsHome = lm.leagues[nowPlayingLeague - 1].matchResults.FindAll (x => x.homeTeam == team);

				List<MatchResult> gamesEvaluatedAsAway = lm.leagues[nowPlayingLeague - 1].matchResults.FindAll (x => x.awayTeam == team);

				foreach (MatchResult g in gamesEvaluatedAsHome) {
					ls.gamesPlayed += 1;
					if (g.homeScore > g.awayScore) {
						ls.wins += 1;
						ls.totalPoints += 3;
					} else if (g.homeScore < g.awayScore) {
						ls.losses += 1;
					} else {
						ls.draws += 1;
						ls.totalPoints += 1;
					}
					ls.goalsScored += g.homeScore;
					ls.goalsConceded += g.awayScore;
					ls.goalDifference += (g.homeScore - g.awayScore);
				}

				foreach (MatchResult g in gamesEvaluatedAsAway) {
					ls.gamesPlayed += 1;
					if (g.awayScore > g.homeScore) {
						ls.wins += 1;
						ls.totalPoints += 3;
					} else if (g.awayScore < g.homeScore) {
						ls.losses += 1;
					} else {
						ls.draws += 1;
						ls.totalPoints += 1;
					}
					ls.goalsScored += g.awayScore;
					ls.goalsConceded += g.homeScore;
					ls.goalDifference += (g.awayScore - g.homeScore);
				}
			} else {
				ls.wins = 0;
				ls.totalPoints = 0;
				ls.losses = 0;
				ls.draws = 0;
				ls.goalsScored = 0;
				ls.goalsConceded = 0;
				ls.goalDifference = 0;
			}
			leagueStats.Add (ls);
		}

	}

	void ShowLeagueTable(bool runSilent = false){
		leagueStats.Sort ();
		// rowIndex starts at 1 and is the position shown; flips use rowIndex - 1, so the top row
		// flips at once while its rollover sound waits 0.2 seconds.
		int rowIndex = 1;
		ClearLeagueTable ();
		foreach (LeagueStat ls in leagueStats) {
			GameObject l = (GameObject)Instantiate (rowTemplate);
			LeagueRow lr = l.GetComponent<LeagueRow> ();
			lr.populateRow (rowIndex, ls);

			l.transform.SetParent (leagueTable, false);
			if (!runSilent) {
				Invoke ("PlayRollover", rowIndex * 0.2f);
			}
			iTween.RotateFrom (l, iTween.Hash ("rotation", new Vector3 (90F, 0, 0), "time", 5f, "delay", (rowIndex - 1) * 0.2f, "ignoretimescale", false));
			rowIndex++;
		}
	}

	void ClearLeagueTable(){
		int childCount = leagueTable.childCount;
		for (int i = childCount - 1; i >= 0; i-- ){
			Destroy(leagueTable.GetChild(i).gameObject);
		}

	}

	/// <summary>
	/// Parses a line such as "2-1" into {2, 1}; int.Parse throws if either part is not a number.
	/// </summary>
	int[] SplitScores(string scoreLine){
		string[] splitScores = scoreLine.Split (new char[] { '-' });
		return new int[]{ int.Parse (splitScores [0]), int.Parse (splitScores [1]) };
	}
}
