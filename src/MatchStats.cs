using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MatchStats : MonoBehaviour {
	public int win { get; set; }
	public int lose { get; set; }
	public int draw { get; set; }
	public int goalsScored { get; set; }
	public int goalConceded { get; set; }
	public int shotsOnGoal { get; set; }
	public int tackles { get; set; }
	public int hattricks { get; set; }
	public int captricks { get; set; }
	public int saves { get; set; }
	public int shotsOnGoalScored { get; set; }

	private List<string> scoreSheet;
	public List<ScoreTime> scoreTimes;
	public Image screenshot;

	private bool shotFired;
	private bool shotIsByPlayer;

	/// <summary>
	/// Puts a placeholder sprite in the screenshot image.
	/// </summary>
	void Start()
	{
		screenshot = GameObject.FindWithTag(Tags.ScreenShot).GetComponent<Image>();
		Texture2D texture =  new Texture2D(2, 2, TextureFormat.RGBA4444, false);
		Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		screenshot.sprite = sprite;
	}

	void OnEnable()
	{
		// Adding listeners in OnEnable and removing them in OnDisable keeps one subscription per
		// enable cycle.
		Events.instance.AddListener<GoalScoredEvent>(OnGoalScored);
		Events.instance.AddListener<GoalConcededEvent>(OnGoalConceded);
		Events.instance.AddListener<ShotFiredEvent>(OnShotFired);
		Events.instance.AddListener<TackleEvent>(OnTackleSuccess);

		// Both lists are rebuilt on every enable and set to null on disable, so goal handlers only
		// work while enabled.
		scoreSheet = new List<string>();
		scoreTimes = new List<ScoreTime>();
	}

	void OnDisable()
	{
		Events.instance.RemoveListener<GoalScoredEvent>(OnGoalScored);
		Events.instance.RemoveListener<GoalConcededEvent>(OnGoalConceded);
		Events.instance.RemoveListener<ShotFiredEvent>(OnShotFired);
		Events.instance.RemoveListener<TackleEvent>(OnTackleSuccess);

		scoreSheet = null;
		scoreTimes = null;
	}

	//Event Handlers for various events happening in a match
	void OnGoalScored(GoalScoredEvent goalScoredEvent)
	{
		Debug.Log("Goal Scored");
		goalsScored++;

		GameObject playerObject = goalScoredEvent.player;

		// Counts as a converted shot only if the goal comes within one second of a shot.
		if(shotFired)
		{
			shotsOnGoalScored++;
		}

		// Goals with no player object still count toward goalsScored, but they are not added to
		// the scoresheet.
		if(playerObject != null)
		{
			string playerName = playerObject.GetComponent<SS_Player>().Name;
			Debug.Log(playerName + "Player added to scoresheet");
			scoreSheet.Add(playerName);
			scoreTimes.Add(goalScoredEvent.scoreTime);
			CheckForCaptrick(playerName);
			CheckForHattrick(playerName);
		}
	}

	void CheckForHattrick(string playerName)
	{
		List<string> qualifyingPlayers = scoreSheet.FindAll(x => x == playerName);
		if(qualifyingPlayers.Count % 3 == 0)
		{
			Debug.Log("Hattrick Detected");
			// Each third goal of a player adds one, e.g. 6 goals give 2, and a later scorer with 3
			// goals makes it 3.
			hattricks++;
		}
	}

	void CheckForCaptrick(string playerName)
	{
		List<string> qualifyingPlayers = scoreSheet.FindAll(x => x == playerName);
		if(qualifyingPlayers.Count % 2 == 0)
		{
			Debug.Log("Captrick Detected");
			// Same rule: each second goal of a player adds one, so 5 goals give 2.
			captricks++;
		}
	}

	void OnGoalConceded(GoalConcededEvent goalConcededEvent)
	{
		Debug.Log("Goal Conceded");
		goalConceded++;
	}

	void OnShotFired(ShotFiredEvent shotFiredEvent)
	{
		shotFired = true;
		// Started by name so the string must match the method. A new shot stops the earlier
		// shot's wait, so the earlier one cannot clear shotFired for it.
		StopCoroutine("checkForShotOnGoal");
		StartCoroutine("checkForShotOnGoal", shotFiredEvent.byPlayer);
	}

	IEnumerator checkForShotOnGoal(bool byPlayer)
	{
		shotIsByPlayer = byPlayer;
		// A ShotOnGoalEvent only counts if it arrives within one second after the shot.
		Events.instance.AddListener<ShotOnGoalEvent>(OnShotOnGoal);
		yield return new WaitForSeconds(1f);
		Events.instance.RemoveListener<ShotOnGoalEvent>(OnShotOnGoal);
		shotFired = false;
	}

	void OnTackleSuccess(TackleEvent tackleEvent)
	{
		Debug.Log("Tackle Success");
		tackles++;
	}

	void OnSaveBall(SaveEvent saveEvent)
	{
		Debug.Log("Save Event");
		saves++;
	}

	void OnShotOnGoal(ShotOnGoalEvent shotOnGoalEvent)
	{
		Debug.Log("Shot On Goal");
		if(shotIsByPlayer)
		{
			shotsOnGoal++;
		}
		else
		{
			StopCoroutine("CheckForSave");
			StartCoroutine("CheckForSave");
		}
	}

	IEnumerator CheckForSave()
	{
		// A save only counts if it comes within two seconds after an opponent's shot on goal.
		Events.instance.AddListener<SaveEvent>(OnSaveBall);
		yield return new WaitForSeconds(2f);
		Events.instance.RemoveListener<SaveEvent>(OnSaveBall);
	}

	void CaptureScreenShot()
	{
		Debug.Log("Screen-shot taken...");
	}

	public void Reset()
	{
		shotsOnGoal = 0;
		tackles = 0;
		hattricks = 0;
		captricks = 0;
		goalsScored = 0;
		goalConceded = 0;
		shotsOnGoalScored = 0;
		saves = 0;
		win = 0;
		lose = 0;
		draw = 0;
		// A new list, as an e-sports entry may still hold the old one.
		scoreTimes = new List<ScoreTime>();
	
		if(scoreSheet != null)
		{
			scoreSheet.Clear();
		}
	}
}
