/*
 * Stores a minutes-and-seconds time and turns it into total seconds, an mm:ss string, or a JSON
 * object with minutes and seconds fields.
 */
using UnityEngine;

public class ScoreTime {
	private int _minutes;
	private int _seconds;

	private ScoreTime()
	{

	}

	public ScoreTime(int minutes, int seconds)
	{
		_minutes = minutes;
		_seconds = seconds;
	}

	public int timePoints
	{
		get
		{
			// For example, 2 minutes 5 seconds gives 125.
			return _minutes * 60 + _seconds;
		}
	}

	public override string ToString()
	{
		return string.Format("{0:00}:{1:00}", _minutes, _seconds);
	}

	public JSONObject ToJSON ()
	{		
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		obj.AddField("minutes", _minutes);
		obj.AddField("seconds", _seconds);

		return obj;
	}

	public static ScoreTime FromJSON (JSONObject jsonObject)
	{
		ScoreTime scoreTime = new ScoreTime();

		// Without a minutes field, both parts stay 0.
		if(jsonObject.HasField("minutes"))
		{
			scoreTime._minutes = (int)jsonObject["minutes"].n;
			scoreTime._seconds = (int)jsonObject["seconds"].n;
		}

		return scoreTime;
	}
}
