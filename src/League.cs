/*
 * Keeps one league's season: the team order, two round-robin rows that pair teams each week, the
 * results so far, a week counter and state, and the point and XP constants the league is built
 * with. The constructor first restores the season from PlayerPrefs under "leagueData" plus the
 * level. When nothing is stored it builds a new shuffled season and saves it. Only after that does
 * it set the constants, which SaveLeagueData never writes. SaveLeagueData and LoadLeagueData
 * mirror each other field by field, so a field added to one must be added to the other. Reset
 * rebuilds a fresh season the same way a first load does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class League
{
    /// <summary>
    /// Saved as its int value, so reordering these members changes what stored seasons mean.
    /// </summary>
    public enum State { Started, FirstRound, SecondRound, Ended };

    public State state;
    public string name;
    /// <summary>
    /// After a fresh build the player's team is at index 0, followed by the opponents from
    /// GameManager.teams in shuffled order.
    /// </summary>
    public List<string> teamsList;
    /// <summary>
    /// Each week roundRobinRow1[i] plays roundRobinRow2[i]; index 0 of row 1 holds the player's
    /// team, and LeagueManager's rotation keeps it there.
    /// </summary>
    public List<string> roundRobinRow1;
    public List<string> roundRobinRow2;
    public List<MatchResult> matchResults;


    /// <summary>
    /// 1-based week of the season; with n teams LeagueManager ends the season at week 2*(n-1).
    /// </summary>
    public int weekCount;

    // Match Result Points
    public int WIN_PTS { get; private set; }
    public int WIN_XP { get; private set; }
    public int DRAW_XP { get; private set; }
    public int DRAW_PTS { get; private set; }

    public int GOAL_MULT_PTS { get; private set; }
    public int SHOTS_ON_GOAL_MULT_PTS { get; private set; }
    public int TACKLES_MULT_PTS { get; private set; }
    public int SAVES_MULT_PTS { get; private set; }

    /// <summary>
    /// player scores a hat trick
    /// </summary>
    public int HATTRICK_BG_PTS { get; private set; }
    public int HATTRICK_XP_PTS { get; private set; }

    public int CAPTRICK_BG_PTS { get; private set; }
    public int CAPTRICK_XP_PTS { get; private set; }

    /// <summary>
    /// Goal Diff
    /// </summary>
    public int GOAL_DIFF_BG_PTS { get; private set; }
    public int GOAL_DIFF_XP_PTS { get; private set; }

    /// <summary>
    /// XP threshold that LeagueManager compares with the team's XP when choosing the trophy
    /// message.
    /// </summary>
    public int XP_LIMIT { get; private set; }

    /// <summary>
    /// Loading runs first and sets only the saved fields, so the constants assigned afterwards
    /// never depend on what was stored.
    /// </summary>
    public League(int leagueLevel, string name, int WIN_PTS, int WIN_XP, int DRAW_PTS, int DRAW_XP, int GOAL_MULT_PTS, int SHOTS_ON_GOAL_MULT_PTS, int TACKLES_MULT_PTS,
        int SAVES_MULT_PTS, int HATTRICK_BG_PTS, int HATTRICK_XP_PTS, int CAPTRICK_BG_PTS, int CAPTRICK_XP_PTS, int GOAL_DIFF_BG_PTS, int GOAL_DIFF_XP_PTS, int XP_LIMIT)
    {
        LoadLeagueData(leagueLevel, name);

        this.WIN_PTS = WIN_PTS;
        this.WIN_XP = WIN_XP;
        this.DRAW_XP = DRAW_XP;
        this.DRAW_PTS = DRAW_PTS;

        this.GOAL_MULT_PTS = GOAL_MULT_PTS;
        this.SHOTS_ON_GOAL_MULT_PTS = SHOTS_ON_GOAL_MULT_PTS;
        this.TACKLES_MULT_PTS = TACKLES_MULT_PTS;
        this.SAVES_MULT_PTS = SAVES_MULT_PTS;

        this.HATTRICK_BG_PTS = HATTRICK_BG_PTS;
        this.HATTRICK_XP_PTS = HATTRICK_XP_PTS;

        this.CAPTRICK_BG_PTS = CAPTRICK_BG_PTS;
        this.CAPTRICK_XP_PTS = CAPTRICK_XP_PTS;

        this.GOAL_DIFF_BG_PTS = GOAL_DIFF_BG_PTS;
        this.GOAL_DIFF_XP_PTS = GOAL_DIFF_XP_PTS;

        this.XP_LIMIT = XP_LIMIT;
    }

    public bool isFirstRoundOfMatchesOver()
    {
        // With 10 teams the first round is weeks 1 to 9, so this turns true from week 10.
        return (weekCount > (teamsList.Count - 1));
    }

    /// <summary>
    /// Save league data to PlayerPrefs.
    /// </summary>
    /// <param name="leagueLevel">local = 1, state = 2, continental = 3, international = 4</param>
    public void SaveLeagueData(int leagueLevel)
    {
        // Written as compact JSON through print(false); the point and XP constants are left out
        // and come from the constructor on every run.
        JSONObject leagueModel = new JSONObject(JSONObject.Type.OBJECT);

        leagueModel.AddField("state", (int)state);
        leagueModel.AddField("weekCount", weekCount);
        leagueModel.AddField("name", name);

        JSONObject teamsListObj = new JSONObject(JSONObject.Type.ARRAY);

        foreach (string t in teamsList)
        {
            teamsListObj.Add(t);
        }

        JSONObject row1 = new JSONObject(JSONObject.Type.ARRAY);

        foreach (string t in roundRobinRow1)
        {
            row1.Add(t);
        }

        JSONObject row2 = new JSONObject(JSONObject.Type.ARRAY);

        foreach (string t in roundRobinRow2)
        {
            row2.Add(t);
        }

        JSONObject matchResultsArray = new JSONObject(JSONObject.Type.ARRAY);

        foreach (MatchResult mr in matchResults)
        {
            // Each result serialises itself, and LoadLeagueData rebuilds it with
            // MatchResult.FromJSON.
            matchResultsArray.Add(mr.ToJSON());
        }

        leagueModel.AddField("teamsList", teamsListObj);

        leagueModel.AddField("row1", row1);
        leagueModel.AddField("row2", row2);
        leagueModel.AddField("matchResults", matchResultsArray);

       PlayerPrefs.SetString("leagueData" + leagueLevel, leagueModel.print(false));
    }

    public void LoadLeagueData(int leagueLevel, string _name)
    {
        JSONObject leagueModel = new JSONObject(PlayerPrefs.GetString("leagueData" + leagueLevel));

        // The weekCount field marks a stored season; stored text without it falls through to a
        // fresh build.
        if (leagueModel.HasField("weekCount"))
        {
            // Numbers come back as floats in .n, hence the casts to int and to State.
            state = (State)(int)leagueModel["state"].n;
            weekCount = (int)leagueModel["weekCount"].n;
            name = leagueModel["name"].str;

            teamsList = new List<string>();

            List<JSONObject> teamsObjs = leagueModel["teamsList"].list;

            foreach(JSONObject t in teamsObjs)
            {
                teamsList.Add(t.str);
            }


            roundRobinRow1 = new List<string>();

            List<JSONObject> row1s = leagueModel["row1"].list;

            foreach (JSONObject t in row1s)
            {
                roundRobinRow1.Add(t.str);
            }


            roundRobinRow2 = new List<string>();

            List<JSONObject> row2s = leagueModel["row2"].list;

            foreach (JSONObject t in row2s)
            {
                roundRobinRow2.Add(t.str);
            }

            matchResults = new List<MatchResult>();

            List<JSONObject> matchResultsObj = leagueModel["matchResults"].list;

            foreach (JSONObject mr in matchResultsObj)
            {
                matchResults.Add(MatchResult.FromJSON(mr));
            }
        }
        else
        {
            state = State.Started;
            weekCount = 1;
            name = _name;

            List<string> teams = new List<string>(GameManager.teams[leagueLevel - 1]);
            // Each team gets a random key from 0 to teams.Count, because the int Range excludes
            // its max; OrderBy keeps teams with equal keys in their original order.
            teams = teams.OrderBy(a => UnityEngine.Random.Range(0, teams.Count + 1)).ToList<string>();

            MyTeam myTeam = Singleton<MyTeam>.Instance;
            // Inserted after the shuffle so the player's team always leads the list and lands in
            // roundRobinRow1[0].
            teams.Insert(0, myTeam.teamName);
            teamsList = teams;
            roundRobinRow1 = new List<string>();
            roundRobinRow2 = new List<string>();
            matchResults = new List<MatchResult>();

            int size = teamsList.Count;

            // The first half fills row 1 and the second half fills row 2. With 10 teams row 1
            // takes indices 0-4 and row 2 takes 5-9, so week 1 pairs 0 with 5, 1 with 6, and so
            // on. With an odd count size / 2 truncates, and the last team is in neither row.
            for (int i = 0; i < size / 2; i++)
            {
                roundRobinRow1.Add(teamsList[i]);
                roundRobinRow2.Add(teamsList[(size / 2) + i]);
            }

           // Saved at once so the next load restores this season instead of shuffling again.
           SaveLeagueData(leagueLevel);
        }
    }

    /// <summary>
    /// Repeats the fresh-season build of LoadLeagueData, but keeps the current name and overwrites
    /// any stored season for this level.
    /// </summary>
    public void Reset(int leagueLevel)
    {
        state = State.Started;
        weekCount = 1;

        List<string> teams = new List<string>(GameManager.teams[leagueLevel - 1]);
        teams = teams.OrderBy(a => UnityEngine.Random.Range(0, teams.Count + 1)).ToList<string>();

        MyTeam myTeam = Singleton<MyTeam>.Instance;
        teams.Insert(0, myTeam.teamName);
        teamsList = teams;
        roundRobinRow1 = new List<string>();
        roundRobinRow2 = new List<string>();
        matchResults = new List<MatchResult>();

        int size = teamsList.Count;

        for (int i = 0; i < size / 2; i++)
        {
            roundRobinRow1.Add(teamsList[i]);
            roundRobinRow2.Add(teamsList[(size / 2) + i]);
        }

        SaveLeagueData(leagueLevel);
    }
}
