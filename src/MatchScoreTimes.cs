/*
 * Holds one match's goal times with its match index, sums them into time points, and converts both
 * to and from a JSON object whose scoreTimes array holds one ScoreTime object per goal.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchScoreTimes : MonoBehaviour
{
	private List<ScoreTime> scoreTimes;
	private int matchIndex;

	private MatchScoreTimes()
	{

	}

	public MatchScoreTimes(int _matchIndex, List<ScoreTime> _scoreTimes)
	{
		matchIndex = _matchIndex;
		scoreTimes = _scoreTimes;
	}

	/// <summary>
	/// Adds each goal's total seconds; for example, goals at 01:30 and 00:45 give 90 + 45 = 135,
	/// and an empty list gives 0.
	/// </summary>
	public int calculateScoreTimePoints()
	{
		int totalTimePoints = 0;
		foreach(ScoreTime sc in scoreTimes)
		{
			totalTimePoints += sc.timePoints;
		}

		return totalTimePoints;
	}

	public JSONObject ToJSON ()
	{
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		obj.AddField("matchIndex", matchIndex);
		JSONObject scoreTimeJSONArray = new JSONObject(JSONObject.Type.ARRAY);
		foreach(ScoreTime scoreTime in scoreTimes)
		{
			scoreTimeJSONArray.Add(scoreTime.ToJSON());
		}

		obj.AddField("scoreTimes", scoreTimeJSONArray);

		return obj;
	}

	public static MatchScoreTimes FromJSON (JSONObject jsonObject)
	{
		MatchScoreTimes matchScoreTimes = new MatchScoreTimes();

		// The scoreTimes array is read only when matchIndex is present; without it, the index
		// stays 0 and no list is set.
		if(jsonObject.HasField("matchIndex"))
		{
			matchScoreTimes.matchIndex = (int)jsonObject["matchIndex"].n;
			List<ScoreTime> scoreTimes = new List<ScoreTime>();
			List<JSONObject> scoreTimesJSONObjectList = jsonObject["scoreTimes"].list;
			foreach(JSONObject scoreTimeJSONObject in scoreTimesJSONObjectList)
			{
				scoreTimes.Add(ScoreTime.FromJSON(scoreTimeJSONObject));
			}
			matchScoreTimes.scoreTimes = scoreTimes;
		}

		return matchScoreTimes;
	}
}
