/*
 * Tracks one player's timed upgrade of a good: a countdown timer that, on reaching zero, marks the
 * training complete, raises a TrainingCompletedEvent and saves team data. State goes to and from
 * JSON under the keys playerIndex, name, upgrade, timer and isCompleted. The remaining time can be
 * shown as clock-style text or as hours-and-minutes text.
 */
using UnityEngine;

/// <summary>
/// Training
/// </summary>
public class Training {
	public int playerIndex {get; set;}
	public string goodId { get; set;}
	public string currentUpgradeId { get; set;}
	public float timer { get; set;}
	public bool isCompleted {get; set;}

	public Training(int playerIndex, string goodId, string currentUpgradeId, int timer) {
		this.playerIndex = playerIndex;
		this.goodId = goodId;
		this.currentUpgradeId = currentUpgradeId;
		this.timer = timer;
	}

	private int trainingHours;
	private int trainingMinutes;
	private int trainingSeconds;

	private Training(int playerIndex) {
		this.playerIndex = playerIndex;
	}

	public JSONObject ToJSON() {
		JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);
		jsonObject.AddField("playerIndex", this.playerIndex);
		jsonObject.AddField("name", this.goodId);
		jsonObject.AddField("upgrade", this.currentUpgradeId);
		jsonObject.AddField("timer", this.timer);
		jsonObject.AddField("isCompleted", this.isCompleted);
		return jsonObject;
	}

	public static Training FromJSON(int playerIndex, JSONObject jsonObject) {
		Training tempTraining = new Training(playerIndex);
		tempTraining.playerIndex = (int)jsonObject["playerIndex"].f;
		tempTraining.goodId = jsonObject["name"].str;
		tempTraining.currentUpgradeId = jsonObject["upgrade"].str;
		// The timer is cast to int on load, so any fractional remainder is dropped.
		tempTraining.timer = (int)jsonObject["timer"].f;
		tempTraining.isCompleted = jsonObject["isCompleted"].b;
		return tempTraining;
	}

	/// <summary>
	/// Each call takes one unit off timer. The isCompleted guard lets completion fire only on the
	/// first call that brings timer to zero or below; later calls keep lowering timer without
	/// raising the event again.
	/// </summary>
	public void CountDown() {
		timer -= 1;
		if(timer <= 0 && !isCompleted) {
			CompleteTraining();
		}
	}

	/// <summary>
	/// Timer and flag are set before the event is raised, so the object's state is already final
	/// when it is raised; the team save comes last.
	/// </summary>
	public void CompleteTraining() {
		timer = 0;
		isCompleted = true;
		Events.instance.Raise(new TrainingCompletedEvent(playerIndex, goodId, currentUpgradeId));

		//do save
		Singleton<MyTeam>.Instance.SaveTeamData();
	}
		
	/// <summary>
	/// Splits timer into floored hours, minutes and seconds. For example, 3725 gives "01:02:05",
	/// and 125 gives "2:05", with an unpadded minute because hours are zero and mins is under 10.
	/// </summary>
	public string GetTimerStringFormat1() {
		int hours = Mathf.FloorToInt(timer / 3600);
		int mins = Mathf.FloorToInt( (timer - hours*3600) / 60);
		int secs = Mathf.FloorToInt(timer - (hours*3600) - (mins*60)); 

		if(hours > 0) return string.Format("{0:00}:{1:00}:{2:00}", hours, mins, secs);
		return mins >= 10 ? string.Format("{0:00}:{1:00}", mins, secs) : string.Format("{0:0}:{1:00}",mins, secs);
	}

	/// <summary>
	/// Uses the same hour and minute split without seconds. For example, 3725 gives "01hr(s) 02
	/// min(s) " and 540 gives "9 min(s)".
	/// </summary>
	public string GetTimerStringFormat2() {
		int hours = Mathf.FloorToInt(timer / 3600);
		int mins = Mathf.FloorToInt( (timer - hours*3600) / 60);

		if(hours > 0) return string.Format("{0:00}hr(s) {1:00} min(s) ", hours, mins);
		return mins >= 10 ? string.Format("{0:00} min(s) ", mins) : string.Format("{0:0} min(s)",mins);
	}

	/// <summary>
	/// Returns the second '_'-separated segment of goodId, lowercased; for example, "x_Speed_2"
	/// gives "speed". goodId needs at least one underscore, or the index throws.
	/// </summary>
	public string getPostFix() {
		string postFix = goodId.Split ('_') [1].ToLower();
		return postFix;
	}
}
