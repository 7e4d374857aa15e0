/*
 * Tracks one player's entry in a tournament: its pass, open state, opponent list and running
 * statistics. GenerateOpponentsList fills the opponents from the shared team lists, and
 * UpdateTournamentStats adds each finished match into tournamentStats. CalculateTotalPoints turns
 * those totals into the score that SubmitScore sends through the profile manager's coroutine.
 * ToJSON and FromJSON store the whole entry, and FromJSON fills defaults so that opponentsList and
 * tournamentStats are non-null after loading.
 */
using System;
using System.Collections.Generic;

public class eTournamentEntry
{
    public List<String> opponentsList;
    public eTournamentStats tournamentStats;

    private eTournamentEntry() { }
    private eTournamentEntry(string _tournamentId, string _passType, bool _isOpen, DateTime _opened)
    {
        tournamentId = _tournamentId;
        passType = _passType;
        isOpen = _isOpen;
        opened = _opened;
    }

    public string id { get; set; }
    public string tournamentId { get; set; }
    public int count { get; set; }
    public string passType { get; set; }
    public bool isOpen { get; set; }
    public DateTime opened { get; set; }
    public DateTime close { get; set; }
    public bool inPlay { get; set; }

    public int nextMatch { get; set; }
    /// <summary>
    /// When true, the panel disables Continue and calls SubmitScore as soon as the row is filled.
    /// </summary>
    public bool dirty { get; set; }

    /// <summary>
    /// entryLevel is 1-based, so level 1 reads GameManager.teams[0] and the level must be at least
    /// 1. If the level has at least opponentCount teams, only the first opponentCount are kept;
    /// otherwise all are kept. With 8 teams, opponentCount 5 keeps five and opponentCount 10 keeps
    /// all eight, while an unset opponentCount of 0 gives an empty list.
    /// </summary>
    public void GenerateOpponentsList(eTournament tournament)
    {
        List<string> opponentsList = new List<string>(GameManager.teams[tournament.entryLevel-1]);

        if(opponentsList.Count >= tournament.opponentCount)
        {
            opponentsList = opponentsList.GetRange(0, tournament.opponentCount);
        }
        this.opponentsList = opponentsList;
    }
    

    /// <summary>
    /// gamesPlayed is raised first, so the MatchScoreTimes record gets this match's 1-based number:
    /// after two earlier games it is tagged 3. tournamentStats must be non-null, which FromJSON
    /// ensures.
    /// </summary>
    public void UpdateTournamentStats(MatchStats matchStats)
    {
        tournamentStats.gamesPlayed += 1;

        tournamentStats.wins += matchStats.win;
        tournamentStats.losses += matchStats.lose;
        tournamentStats.draws += matchStats.draw;
        tournamentStats.goalsScored += matchStats.goalsScored;
        tournamentStats.goalsConceded += matchStats.goalConceded;
        tournamentStats.shotsOnGoal += matchStats.shotsOnGoal;
        tournamentStats.tackles += matchStats.tackles;
        tournamentStats.hattricks += matchStats.hattricks;
        tournamentStats.captricks += matchStats.captricks;
        tournamentStats.saves += matchStats.saves;
        tournamentStats.shotsOnGoalScored += matchStats.shotsOnGoalScored;

        this.tournamentStats.matchScoreTimes.Add(new MatchScoreTimes(tournamentStats.gamesPlayed, matchStats.scoreTimes));
    }

    /// <summary>
    /// Multiplies each total by its weight constant from eTournamentStats and adds every match's
    /// score-time points; losses carry no weight. For example, 2 wins and 1 draw add 2*WIN_PTS +
    /// DRAW_PTS. The score is rebuilt from the totals on each call.
    /// </summary>
    public int CalculateTotalPoints()
    {
        int scoreTimePoints = 0;
        foreach (MatchScoreTimes mst in tournamentStats.matchScoreTimes)
            scoreTimePoints += mst.calculateScoreTimePoints();

        int points = tournamentStats.wins * eTournamentStats.WIN_PTS +
                     tournamentStats.draws * eTournamentStats.DRAW_PTS +
                     tournamentStats.goalsScored * eTournamentStats.GS_PTS +
                     tournamentStats.goalsConceded * eTournamentStats.GC_PTS +
                     tournamentStats.shotsOnGoal * eTournamentStats.SOG_PTS +
                     tournamentStats.tackles * eTournamentStats.TKL_PTS +
                     tournamentStats.hattricks * eTournamentStats.HTK_PTS +
                     tournamentStats.captricks * eTournamentStats.CPT_PTS +
                     tournamentStats.saves * eTournamentStats.SAV_PTS +
                     tournamentStats.shotsOnGoalScored * eTournamentStats.SOGS_PTS +
                     scoreTimePoints;

        return points;
    }

    /// <summary>
    /// The entry is not a MonoBehaviour, so the submit coroutine runs on the profile manager
    /// singleton, with the total and the stats as JSON text.
    /// </summary>
    public void SubmitScore()
    {
        Singleton<AlvaTecProfileManager>.Instance.StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.TournamentSubmit(tournamentId, id, CalculateTotalPoints(), tournamentStats.ToJSON().print(false)));
    }

    public JSONObject ToJSON()
    {
        JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);

        jsonObject.AddField("_id", id);
        jsonObject.AddField("tournamentId", tournamentId);
        jsonObject.AddField("count", count);
        jsonObject.AddField("passType", passType);
        jsonObject.AddField("isOpen", isOpen);
        jsonObject.AddField("inPlay", inPlay);
        // opened and close use DateTime.ToString's default format for the current culture, the
        // same settings that FromJSON's TryParse reads with.
        jsonObject.AddField("opened", opened.ToString());
        if(close != default(DateTime))
        {
            jsonObject.AddField("close", close.ToString());
        }
        jsonObject.AddField("nextMatch", nextMatch);
        JSONObject opponentsJson = new JSONObject(JSONObject.Type.ARRAY);

        // opponentsList must be non-null here; FromJSON sets it to an empty list when opponents is
        // absent.
        foreach (string opponent in opponentsList)
        {
            opponentsJson.Add(opponent);
        }
        jsonObject.AddField("opponents", opponentsJson);
        jsonObject.AddField("tournamentStats", tournamentStats.ToJSON());
        jsonObject.AddField("dirty", dirty);

        return jsonObject;
    }

    public static eTournamentEntry FromJSON(JSONObject jsonObject)
    {
        eTournamentEntry eTournamentEntry = new eTournamentEntry();

        // Only _id, tournamentId, count, passType, isOpen and opened are read unconditionally. The
        // rest fall back to false, 0, an empty list or fresh stats when absent, and an unparsable
        // date becomes DateTime.MinValue.
        eTournamentEntry.id = jsonObject["_id"].str;
        eTournamentEntry.tournamentId = jsonObject["tournamentId"].str;
        eTournamentEntry.count = (int)jsonObject["count"].f;
        eTournamentEntry.passType = jsonObject["passType"].str;
        if (jsonObject.HasField("inPlay"))
        {
            eTournamentEntry.inPlay = jsonObject["inPlay"].b;
        }
        eTournamentEntry.isOpen = jsonObject["isOpen"].b;

        DateTime opened = new DateTime();
        DateTime.TryParse(jsonObject["opened"].str, out opened);
        eTournamentEntry.opened = opened;

        if (jsonObject.HasField("close"))
        {
            DateTime close = new DateTime();
            DateTime.TryParse(jsonObject["close"].str, out close);
            eTournamentEntry.close = close;
        }

        if (jsonObject.HasField("nextMatch"))
        {
            eTournamentEntry.nextMatch = (int)jsonObject["nextMatch"].f;
        }

        if (jsonObject.HasField("dirty"))
        {
            eTournamentEntry.dirty = jsonObject["dirty"].b;
        }

        eTournamentEntry.opponentsList = new List<string>();
        if (jsonObject.HasField("opponents"))
        {
            List<JSONObject> opponents = jsonObject["opponents"].list;

            foreach (JSONObject opponent in opponents)
            {
                eTournamentEntry.opponentsList.Add(opponent.str);
            }
        }

        eTournamentEntry.tournamentStats = new eTournamentStats();
        if (jsonObject.HasField("tournamentStats"))
        {
            eTournamentEntry.tournamentStats = eTournamentStats.FromJSON(jsonObject["tournamentStats"]);
        }

        return eTournamentEntry;
    }
}
