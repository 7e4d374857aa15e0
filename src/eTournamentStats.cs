using System.Collections.Generic;

/// <summary>
/// The running totals of an entry in an online tournament.
/// </summary>
public class eTournamentStats
{
	public static int WIN_PTS, DRAW_PTS, GS_PTS, GC_PTS, SOG_PTS, TKL_PTS, HTK_PTS, CPT_PTS, SAV_PTS, SOGS_PTS;

	public int gamesPlayed, wins, losses, draws, goalsScored, goalsConceded, shotsOnGoal, tackles, hattricks, captricks, saves, shotsOnGoalScored;
	public List<MatchScoreTimes> matchScoreTimes = new List<MatchScoreTimes>();

	public JSONObject ToJSON()
	{
		return new JSONObject(JSONObject.Type.OBJECT);
	}

	public static eTournamentStats FromJSON(JSONObject json)
	{
		return new eTournamentStats();
	}
}
