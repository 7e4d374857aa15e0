/*
 * Running match totals for the player's team, stored as one JSON string under the "teamStats"
 * PlayerPrefs key. The constructor loads them at once. MyTeam adds each match's figures and calls
 * SaveTeamStats, and MyTeam's own save also writes the stats.
 */
using UnityEngine;

public class TeamStats
{
    public TeamStats() {
        LoadTeamStats ();
    }

    public int totalPoints {
        get;
        set;
    }

    public int gamesPlayed {
        get;
        set;
    }

    public int wins {
        get;
        set;
    }

    public int losses {
        get;
        set;
    }

    public int draws {
        get;
        set;
    }

    public int goalsScored {
        get;
        set;
    }

    public int shotsOnGoal {
        get;
        set;
    }

    public int tackles {
        get;
        set;
    }

    public int saves {
        get;
        set;
    }

    public int hattricks {
        get;
        set;
    }

    public void SaveTeamStats() {
        var jsonObj = new JSONObject (JSONObject.Type.OBJECT);

        jsonObj.AddField ("totalPoints", totalPoints);
        jsonObj.AddField ("gamesPlayed", gamesPlayed);
        jsonObj.AddField ("wins", wins);
        jsonObj.AddField ("losses", losses);
        jsonObj.AddField ("draws", draws);
        jsonObj.AddField ("goalsScored", goalsScored);
        jsonObj.AddField ("shotsOnGoal", shotsOnGoal);
        jsonObj.AddField ("tackles", tackles);
        jsonObj.AddField ("saves", saves);
        jsonObj.AddField ("hattricks", hattricks);

        PlayerPrefs.SetString ("teamStats", jsonObj.print (false));
    }

    public void LoadTeamStats() {
        var data = new JSONObject (PlayerPrefs.GetString ("teamStats"), false);
        // Without a saved gamesPlayed field nothing is assigned, so every total keeps its current
        // value, which is 0 for a new instance. When the field exists, every total is read and
        // cast from a JSON number to int.
        if (data.HasField ("gamesPlayed")) {
            totalPoints = (int)data ["totalPoints"].n;
            gamesPlayed = (int)data ["gamesPlayed"].n;
            wins = (int)data ["wins"].n;
            losses = (int)data ["losses"].n;
            draws = (int)data ["draws"].n;
            goalsScored = (int)data ["goalsScored"].n;
            shotsOnGoal = (int)data ["shotsOnGoal"].n;
            tackles = (int)data ["tackles"].n;
            saves = (int)data ["saves"].n;
            hattricks = (int)data ["hattricks"].n;
        }
    }
}
