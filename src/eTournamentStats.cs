/*
 * Holds an entry's tournament counters and per-match score times, and turns them into JSON and
 * back. ToJSON writes each counter under its own field name plus a matchScoreTimes array, and
 * FromJSON reads exactly those keys, so a field added to one must be added to the other.
 */
using System.Collections.Generic;

/// <summary>
/// The running totals of an entry in an online tournament, with the points each counter is worth.
/// A goal also earns its score time in points (see MatchScoreTimes), so a late goal is worth more.
/// </summary>
public class eTournamentStats
{
	public const int WIN_PTS = 1000;
	public const int DRAW_PTS = 400;
	public const int GS_PTS = 200;
	public const int GC_PTS = -100;
	public const int SOG_PTS = 50;
	public const int TKL_PTS = 20;
	public const int HTK_PTS = 500;
	public const int CPT_PTS = 1000;
	public const int SAV_PTS = 50;
	public const int SOGS_PTS = 100;

	/// <summary>
	/// Twelve counters, all 0 on a new instance.
	/// </summary>
	public int gamesPlayed, wins, losses, draws, goalsScored, goalsConceded, shotsOnGoal, tackles, hattricks, captricks, saves, shotsOnGoalScored;
	/// <summary>
	/// It starts empty rather than null, so FromJSON can append to it directly.
	/// </summary>
	public List<MatchScoreTimes> matchScoreTimes = new List<MatchScoreTimes>();

	public JSONObject ToJSON()
	{
		JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);

		jsonObject.AddField("gamesPlayed", gamesPlayed);
		jsonObject.AddField("wins", wins);
		jsonObject.AddField("losses", losses);
		jsonObject.AddField("draws", draws);
		jsonObject.AddField("goalsScored", goalsScored);
		jsonObject.AddField("goalsConceded", goalsConceded);
		jsonObject.AddField("shotsOnGoal", shotsOnGoal);
		jsonObject.AddField("tackles", tackles);
		jsonObject.AddField("hattricks", hattricks);
		jsonObject.AddField("captricks", captricks);
		jsonObject.AddField("saves", saves);
		jsonObject.AddField("shotsOnGoalScored", shotsOnGoalScored);
		JSONObject scoreTimesJson = new JSONObject(JSONObject.Type.ARRAY);
		foreach (MatchScoreTimes mst in matchScoreTimes)
		{
			// Each match's times go through MatchScoreTimes.ToJSON, in list order.
			scoreTimesJson.Add(mst.ToJSON());
		}
		jsonObject.AddField("matchScoreTimes", scoreTimesJson);

		return jsonObject;
	}

	public static eTournamentStats FromJSON(JSONObject jsonObject)
	{
		eTournamentStats stats = new eTournamentStats();

		// Every counter key must be present, since there is no default for a missing one; the cast
		// drops any fraction, so 3.9 would load as 3.
		stats.gamesPlayed = (int)jsonObject["gamesPlayed"].n;
		stats.wins = (int)jsonObject["wins"].n;
		stats.losses = (int)jsonObject["losses"].n;
		stats.draws = (int)jsonObject["draws"].n;
		stats.goalsScored = (int)jsonObject["goalsScored"].n;
		stats.goalsConceded = (int)jsonObject["goalsConceded"].n;
		stats.shotsOnGoal = (int)jsonObject["shotsOnGoal"].n;
		stats.tackles = (int)jsonObject["tackles"].n;
		stats.hattricks = (int)jsonObject["hattricks"].n;
		stats.captricks = (int)jsonObject["captricks"].n;
		stats.saves = (int)jsonObject["saves"].n;
		stats.shotsOnGoalScored = (int)jsonObject["shotsOnGoalScored"].n;
		// matchScoreTimes must be present and an array too; an empty array gives an empty list.
		foreach (JSONObject mst in jsonObject["matchScoreTimes"].list)
		{
			stats.matchScoreTimes.Add(MatchScoreTimes.FromJSON(mst));
		}

		return stats;
	}
}
