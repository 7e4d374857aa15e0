/*
 * Shows one page of a leaderboard for the league and time range picked by two sets of toggles.
 * Each enable selects the toggles for the current league and requests the first page of 10. A
 * request is served from a cache keyed by board, range, offset and limit, or else by a fetch
 * coroutine on the profile manager. That fetch's reply comes back as an LBUpdateReceivedEvent,
 * which is cached and rendered. nextScores and prevScores step the offset by the limit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class LeaderboardController : MonoBehaviour
{
	/// <summary>
	/// Public and static so other code can set it; when true, the next OnEnable empties the cache
	/// and resets the flag.
	/// </summary>
	public static bool isDirty = false;

	private AlvaTecProfileManager alvaTecProfileManager;
	private LeagueManager lm;
	private GameManager gameManager;
	/// <summary>
	/// Keys come from CreateLBKey, e.g. "local_daily_10_10" for the second daily page of the local
	/// board, so each page is cached separately.
	/// </summary>
	private Dictionary<String, JSONObject> cache = new Dictionary<String, JSONObject>();

	public LBLeagueToggle[] leaderboardToggles;
	public LBTimeRangeToggle[] timeRangeToggles;

	[HideInInspector]public int lbIndex;
	[HideInInspector]public int timeRangeIndex;

	private int offset = 0;
	private int limit = 10;
	private int totalScores;

	public GameObject rowTemplate;
	public RectTransform scoreTable;
	public Text ranking;

	void Start()
	{	
		
	}

	void OnEnable()
	{
		alvaTecProfileManager = Singleton<AlvaTecProfileManager> .Instance;

		GameObject gm = GameObject.FindWithTag (Tags.GameManager);
		// lm doubles as a first-enable flag, so toggle setup runs once; lbIndex is the current
		// league index minus one, so league 1 selects the first toggle.
		if (lm == null) {
			lm = gm.GetComponent<LeagueManager> ();
			gameManager = gm.GetComponent<GameManager> ();
			lbIndex = lm.getCurrentLeagueIndex(false) - 1;
			leaderboardToggles [lbIndex].blockRequest = true;
			timeRangeToggles [timeRangeIndex].blockRequest = true;
			leaderboardToggles [lbIndex].toggle.isOn = true;
			timeRangeToggles [timeRangeIndex].toggle.isOn = true;
			leaderboardToggles [lbIndex].blockRequest = false;
			timeRangeToggles [timeRangeIndex].blockRequest = false;
		}

		if (isDirty) {
			cache.Clear ();
			isDirty = false;
		}
		offset = 0;
		// A cached page renders inside this call; otherwise the page renders when the reply event
		// reaches the listener added next.
		RequestLeaderboard (leaderboardToggles[lbIndex].leaderboardId, timeRangeToggles[timeRangeIndex].range, 0, 10);

		Events.instance.AddListener<LBUpdateReceivedEvent>(OnLBUpdated);
	}

	void OnDisable(){
		Events.instance.RemoveListener<LBUpdateReceivedEvent>(OnLBUpdated);
	}

	public void RequestLeaderboard(string _leaderboardId = "local", string _range="daily", int _offset = 0, int _limit = 10){

		// get relevant indexes for view state
		for (int i = 0; i < leaderboardToggles.Length; i++) {
			if (leaderboardToggles [i].leaderboardId == _leaderboardId) {
				lbIndex = i;
			}
		}
		for (int i = 0; i < timeRangeToggles.Length; i++) {
			if (timeRangeToggles [i].range == _range) {
				timeRangeIndex = i;
			}
		}
		offset = _offset;
		limit = _limit;
		string startTime = string.Empty;
		string endTime = string.Empty;


		// The window is local time, from the start to the end of the current day, week or month;
		// an unknown range leaves both times empty.
		switch (_range) {

		case "daily":
			startTime = DateTime.Now.StartOfDay ().ToString("yyyy-MM-ddTHH:mm:ss");
			endTime = DateTime.Now.EndOfDay ().ToString("yyyy-MM-ddTHH:mm:ss");
			break;

		case "weekly":
			startTime = DateTime.Now.StartOfWeek ().ToString("yyyy-MM-ddTHH:mm:ss");
			endTime = DateTime.Now.EndOfWeek ().ToString("yyyy-MM-ddTHH:mm:ss");
			break;

		case "monthly":
			startTime = DateTime.Now.StartOfMonth ().ToString("yyyy-MM-ddTHH:mm:ss");
			endTime = DateTime.Now.EndOfMonth ().ToString("yyyy-MM-ddTHH:mm:ss");
			break;

		}

		string key = CreateLBKey (_leaderboardId, _range, offset, _limit);

		// A hit renders synchronously; a miss starts the fetch, and nothing is drawn until
		// OnLBUpdated runs.
		if (cache != null && cache.ContainsKey (key)) {
			JSONObject result = new JSONObject();
			if (cache.TryGetValue (key, out result)) {
				PopulateLeaderboard (result);
			}
		} else {
			StartCoroutine (alvaTecProfileManager.FetchLeaderboard(offset, _limit, startTime, endTime, _leaderboardId, _range));
		}
	}

	void PopulateLeaderboard(JSONObject result){
		Debug.Log (result.print (false));
		ClearLeagueTable ();
		this.ranking.text = GetRankingString ((int)(result ["rank"].n));
		// count is kept as totalScores, the upper bound that nextScores checks; each entry is read
		// as a list whose items 0 and 1 fill the name and score texts.
		this.totalScores = (int)(result ["count"].n);
		List <JSONObject> leaderboardScores = result ["leaderboard"].list;
		// Row numbers count from 1 on every page and are shown after the page's offset, so the second
		// page shows 11 to 20.
		int rankingNum = 1;
		foreach (JSONObject lb in leaderboardScores) {
			List <JSONObject> scoreDetails = lb.list;
			GameObject row = (GameObject)Instantiate (rowTemplate);
			LeaderboardRow lbr = row.GetComponent<LeaderboardRow> ();
			lbr.populateRow ((offset + rankingNum).ToString (), scoreDetails [0].str, scoreDetails [1].str);
			row.transform.SetParent (scoreTable, false);
			// Rows flip in from 90 degrees about x over 5 seconds, each starting 0.2 seconds after
			// the one above.
			iTween.RotateFrom (row, iTween.Hash ("rotation", new Vector3 (90F, 0, 0), "time", 5f, "delay", (rankingNum - 1) * 0.2f, "ignoretimescale", false));
			rankingNum++;
		}

	}

	void OnLBUpdated(LBUpdateReceivedEvent lbURE){
		string key = CreateLBKey (lbURE.leaderboardId, lbURE.range, lbURE.offset, lbURE.limit);
		// Removing first turns Add into an overwrite, since Dictionary.Add throws on an existing
		// key.
		if (cache != null && cache.ContainsKey (key)) {
			cache.Remove (key);
		} 
		cache.Add (key, lbURE.response);
		PopulateLeaderboard (lbURE.response);
	}

	string CreateLBKey(string leaderboardId, string range, int offset, int limit){
		return leaderboardId + "_" + range + "_" + offset + "_" + limit;
	}

	void ClearLeagueTable(){
		int childCount = scoreTable.childCount;
		// Children are destroyed from the last index back; Destroy is deferred to the end of the
		// frame.
		for (int i = childCount - 1; i >= 0; i-- ){
			Destroy(scoreTable.GetChild(i).gameObject);
		}

	}

	/// <summary>
	/// Ordinal suffix from the last two digits: 1 → "1st", 12 → "12th", 23 → "23rd", 111 → "111th".
	/// </summary>
	string GetRankingString(int rankNum){
		// residual is the last digit and quotient the tens digit, e.g. 112 gives 2 and 1, so the
		// result is "112th".
		int residual = rankNum % 10;
		int quotient = rankNum % 100 / 10;
		string suffix = string.Empty;
		switch (residual) {
		case 1:
			if (quotient != 1) {
				suffix = "st";
			} else {
				suffix = "th";
			}
			break;
		case 2:
			if (quotient != 1) {
				suffix = "nd";
			} else {
				suffix = "th";
			}
			break;
		case 3:
			if (quotient != 1) {
				suffix = "rd";
			} else {
				suffix = "th";
			}
			break;
		default:
			suffix = "th";
			break;
		}
		return rankNum + suffix;

	}

	public void nextScores(){
		// With 25 scores and limit 10, offsets 0, 10 and 20 are reachable but 30 is not; later
		// requests always ask for 10.
		int newOffset = this.offset + limit;
		if (newOffset < totalScores) {
			RequestLeaderboard (leaderboardToggles [lbIndex].leaderboardId, timeRangeToggles [timeRangeIndex].range, newOffset, 10);
		}
	}

	public void prevScores(){
		// From offset 0 the new offset is -10, so the first page stays.
		int newOffset = this.offset - limit;
		if (newOffset >= 0) {
			RequestLeaderboard (leaderboardToggles [lbIndex].leaderboardId, timeRangeToggles [timeRangeIndex].range, newOffset, 10);
		}
	}
}
