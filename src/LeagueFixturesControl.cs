/*
 * Fills a fixtures panel for the league stored in the NowPlayingLeague preference. While that
 * league has not ended, it builds one matchup row per pairing of its two round robin rows;
 * otherwise it shows a single no-fixtures message. OnEnable and LoadPanel both clear and rebuild
 * the table, and OnEnable plays no rollover sounds when this object is its parent's second child.
 * Building the table also stores the first pairing's opponent in the AI preference.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class LeagueFixturesControl : MonoBehaviour {

	public GameObject rowTemplate;
	public RectTransform fixturesTable;
	public GameObject noFixturesTemplate;

	int nowPlayingLeague;
	LeagueManager lm;

	public AudioClip rollover;

	void Start () {

	}
	
	void OnEnable(){
		// The preference is 1-based with default 1, so lm.leagues is indexed with nowPlayingLeague
		// - 1.
		nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
		if (lm == null) {
			lm = GameObject.FindWithTag (Tags.GameManager).GetComponent<LeagueManager>();
		}
		bool playSoundSilently = false;
		if (transform.GetSiblingIndex() == 1) {
			playSoundSilently = true;
		}
		ClearFixturesTable ();
		if (lm.leagues [nowPlayingLeague - 1].state != League.State.Ended) {
			GenerateFixturesForTheWeekTable (playSoundSilently);
		} else {
			GenerateNoFixturesForTheWeekMsg ();
		}
		
	}

	void PlayRollover()
	{
		Singleton<AudioManager>.Instance.playSFX(this.gameObject, rollover);
	}

	public void LoadPanel()
	{
		ClearFixturesTable ();
		if (lm.leagues [nowPlayingLeague - 1].state != League.State.Ended) {
			GenerateFixturesForTheWeekTable (false);
		} else {
			GenerateNoFixturesForTheWeekMsg ();
		}
	}

	void GenerateFixturesForTheWeekTable(bool runSilent = false){

		int rowIndex = 0;
		for (int i = 0; i < lm.leagues[nowPlayingLeague - 1].roundRobinRow1.Count; i++) {
			// The first pairing's row2 team is saved as AI, the name LoadingPanelControl passes to
			// LoadTeams.
			if (i == 0) {
				PlayerPrefs.SetString ("AI", lm.leagues [nowPlayingLeague - 1].roundRobinRow2 [i]);
			}
			GameObject fm = (GameObject)Instantiate (rowTemplate);
			FixtureMatchup f = fm.GetComponent<FixtureMatchup> ();
			// After the first round the sides swap, so each row lists row2's team before row1's.
			if (!lm.leagues [nowPlayingLeague - 1].isFirstRoundOfMatchesOver ()) {
				f.populateRow (lm.leagues [nowPlayingLeague - 1].roundRobinRow1[i], lm.leagues [nowPlayingLeague - 1].roundRobinRow2[i]);
			} else {
				f.populateRow (lm.leagues [nowPlayingLeague - 1].roundRobinRow2[i], lm.leagues [nowPlayingLeague - 1].roundRobinRow1[i]);
			}

			fm.transform.SetParent (fixturesTable, false);
			if (!runSilent) {
				// The sound for row i plays 0.2*i seconds in, matching that row's flip delay, so
				// the first plays at once.
				Invoke ("PlayRollover", rowIndex * 0.2f);
			}
			iTween.RotateFrom (fm, iTween.Hash ("rotation", new Vector3 (90F, 0, 0), "time", 5f, "delay", rowIndex * 0.2f, "ignoretimescale", false));
			rowIndex++;

		}
	}

	void GenerateNoFixturesForTheWeekMsg(){
		GameObject ne = (GameObject)Instantiate (noFixturesTemplate);
		ne.transform.SetParent (fixturesTable, false);
	}

	void ClearFixturesTable(){
		int childCount = fixturesTable.childCount;
		for (int i = childCount - 1; i >= 0; i-- ){
			Destroy(fixturesTable.GetChild(i).gameObject);
		}

	}
}
