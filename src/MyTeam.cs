/*
 * Keeps the player's team profile, stores it as one JSON string in PlayerPrefs, and moves the team
 * through leagues 1 to 4. Awake builds the stats object, then loads the saved team, or builds a
 * default five-player team when no saved name exists. Start finds the components that
 * UnlockNextLevel needs and schedules a rebuild of trophyIndex, which is never saved. AddTrophy
 * and AddXP change progress and save. AddTrophy also runs the unlock check, which promotes the
 * team once trophyIndex reaches 1 and XP reaches the league's limit.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class MyTeam : Singleton<MyTeam> {
    /// <summary>
    /// Order matters here. On load, each player's list position is passed on to its trainings, and
    /// GetESportsTeamStrength reads only the first player.
    /// </summary>
    public List<TeamPlayer> players;
    public List<TeamColor> colours;
    /// <summary>
    /// UnlockNextLevel clears this list on each promotion. The points of trophies whose leagueLevel
    /// matches are summed into trophyIndex.
    /// </summary>
    public List<Trophy> trophys;
    /// <summary>
    /// These three references are set in Start from the GameManager-tagged object. UnlockNextLevel
    /// uses them, so it must not run before Start.
    /// </summary>
    private GameManager gameManager;
    private LeagueManager lm;
    private TournamentManager tm;
    /// <summary>
    /// This flag is not saved, so the XP-needed message appears at most once per run of the game.
    /// </summary>
    private bool levelUnlockMsgShown;

    public string teamName {
        get;
        set;
    }

    public string shortTeamName {
        get {
            return GetShortName ();
        }
    }

    public int XP {
        get;
        set;
    }

    /// <summary>
    /// This value is not saved. CalculateTrophyIndex rebuilds it after start-up and AddTrophy
    /// recomputes it. A value of 1 or more is the trophy half of the unlock condition.
    /// </summary>
    public float trophyIndex {
        get;
        set;
    }

    public bool gameCompleted {
        get;
        set;
    }

    /// <summary>
    /// League level, from 1 to 4. League tables are indexed with currentLeague - 1, so a value of 0
    /// would be out of range.
    /// </summary>
    public int currentLeague {
        get;
        set;
    }

    public string iconPath {
        get;
        set;
    }

    public TeamStats teamStats {
        get;
        private set;
    }

    void Awake() {
        // Stats need to be loaded first to check if this is first time run
        teamStats = new TeamStats();
        LoadTeamData();
    }

    void Start(){
        // Calculate trophy inxes after start up
        Invoke("CalculateTrophyIndex", 0.5f);

        // Initialize references
        var gm = GameObject.FindWithTag (Tags.GameManager);
        gameManager = gm.GetComponent<GameManager>();
        lm = gm.GetComponent<LeagueManager> ();
        tm = gm.GetComponent<TournamentManager> ();
    }

    /// <summary>
    /// Adds the points of each trophy in the current league onto trophyIndex without resetting it
    /// first, so it relies on trophyIndex still being 0 after load. For example, trophies worth 0.5
    /// and 1 end at 1.5.
    /// </summary>
    void CalculateTrophyIndex(){
        int matches = 0;
        var currentLeagueTrophies = trophys.FindAll(x => x.leagueLevel == currentLeague);
        foreach(var trophy in currentLeagueTrophies){
            ++matches;
            trophyIndex += trophy.points;
        }

        Debug.LogError("TrophyIndex: "+trophyIndex + ", count: "+matches);
    }

    /// <summary>
    /// Sums attack, defense, speed and stamina over all players. The default team of five players
    /// at 0.1 each gives 5 × 0.4 = 2.0.
    /// </summary>
    public float CalculateTeamStrength()
    {
        float teamStrength = 0;

        foreach (var player in players)
        {
            teamStrength += player.attack + player.defense + player.speed + player.stamina;
        }

        return teamStrength;
    }

	/// <summary>
	/// Takes the first player's upgrade value for the tournament level as every player's per-stat
	/// value, then scales it by team size. Level 2 gives 0.5, so five players give (0.5 × 4 − 0.5)
	/// × 5 = 7.5. A level outside 1 to 4 gives 0 and a negative result, and an empty team throws on
	/// players[0].
	/// </summary>
	public float GetESportsTeamStrength(int tournamentLevel)
	{
		var strength = players [0].GetUpgradeForLevel (tournamentLevel);
		var totalStrength = (strength*4f - 0.5f) * players.Count;

		return totalStrength;
	}

    public void AddTrophy(Trophy trophy){
        // A trophy already in the list, as judged by Contains, is ignored: nothing is saved and no
        // event is raised.
        if (!trophys.Contains (trophy)) {
            trophys.Add (trophy);

            // trophyIndex becomes the points of every trophy in that league, as at a restart.
            trophyIndex = 0;
            // Sums over the added trophy's league rather than currentLeague.
            var currentLeagueTrophies = trophys.FindAll(x => x.leagueLevel == trophy.leagueLevel);
            foreach (var crntLTrophy in currentLeagueTrophies){
                trophyIndex += crntLTrophy.points;
            }

            // Check for level unlock condition
            CheckForLevelUnlockCondition();

            // This save comes after the unlock check, because a promotion inside the check resets
            // XP, trophyIndex and trophies and saves on its own. After a promotion, the event
            // below carries a trophyIndex of 0.
            SaveTeamData ();
            Events.instance.Raise (new TrophyIndexUpdatedEvent (trophyIndex));
        }
    }

    /// <summary>
    /// Does nothing while trophyIndex is below 1. With enough trophies, XP at or above the current
    /// league's XP_LIMIT promotes leagues 1 to 3, or shows the completion dialog in league 4 until
    /// gameCompleted is set. Too little XP shows the XP-needed message once per run.
    /// </summary>
    public void CheckForLevelUnlockCondition(){
        LeagueManager lm = GameObject.FindWithTag (Tags.GameManager).GetComponent<LeagueManager> ();

        Debug.LogError ("Unlock TrophyIndex: " + trophyIndex);
        if (trophyIndex >= 1) {
            if (XP >= lm.leagues [currentLeague - 1].XP_LIMIT) {
                Debug.LogError ("Unlock XP Sufficient: " + XP +", XP LIMIT: "+ lm.leagues [currentLeague - 1].XP_LIMIT);

                if (currentLeague < 4) {
                    Debug.LogError ("Unlocking Next Level");
                    UnlockNextLevel ();
                } else if (currentLeague == 4 && !gameCompleted) {
                    ShowGameCompletedMessage ();
                }
            } else if (!levelUnlockMsgShown) {
                Debug.LogError ("Unlock Show XP Needed Message, XP: "+XP);
                levelUnlockMsgShown = true;
                ShowXPNeededMessage ();
            }
        }
    }

    /// <summary>
    /// The currentLeague parameter hides the property, so the cap comes from the league the caller
    /// passes. A gain is added, then capped at that league's XP_LIMIT: with a limit of 100, XP 90
    /// plus 20 gives 100. Zero or a loss is added, then floored at 0: XP 10 minus 30 gives 0. The
    /// event carries newXP as passed, not the amount actually applied.
    /// </summary>
    public void AddXP(int newXP, int currentLeague){
        LeagueManager lm = GameObject.FindWithTag (Tags.GameManager).GetComponent<LeagueManager> ();

        if (newXP > 0) {
            XP += newXP;
            XP = XP > lm.leagues [currentLeague - 1].XP_LIMIT ? lm.leagues [currentLeague - 1].XP_LIMIT : XP;
        } else {
            XP += newXP;
            XP = XP < 0 ? 0 : XP;
        }
        Events.instance.Raise (new XPUpdatedEvent (newXP));
        SaveTeamData ();
    }

    /// <summary>
    /// Writes every team field except trophyIndex, including the three lists, under the "teamData"
    /// key, then has TeamStats write its own key.
    /// </summary>
    public void SaveTeamData(){
        var jsonObj = new JSONObject (JSONObject.Type.OBJECT);

        jsonObj.AddField ("teamName", teamName);
        jsonObj.AddField ("xp", XP);
        jsonObj.AddField ("gameCompleted", gameCompleted);
        jsonObj.AddField("currentLeague", currentLeague);
        jsonObj.AddField ("iconPath", iconPath);
       
        var playersJSON = new JSONObject (JSONObject.Type.ARRAY);
        foreach(var player in players){
            playersJSON.Add(player.ToJSON());
        }

        var coloursJSON = new JSONObject(JSONObject.Type.ARRAY);
        foreach(var colour in colours){
            coloursJSON.Add(colour.ToJSON());
        }

        var trophisJSON = new JSONObject(JSONObject.Type.ARRAY);
        foreach(var trophy in trophys) {
            trophisJSON.Add(trophy.ToJSON());
        }

        jsonObj.AddField ("players", playersJSON);
        jsonObj.AddField ("colours", coloursJSON);
        jsonObj.AddField ("trophys", trophisJSON);

        Debug.Log ("Saving team data: " + jsonObj.print (false));
        PlayerPrefs.SetString ("teamData", jsonObj.print (false));

        teamStats.SaveTeamStats ();
    }

    public void LoadTeamData(){
        // The team counts as saved only when the parsed data has a teamName field; otherwise the
        // defaults below are built.
        var data = new JSONObject (PlayerPrefs.GetString ("teamData"), false);
        Debug.Log ("Loading team Data: " + data.print (false));

        if (data.HasField ("teamName")) {
            teamName = data ["teamName"].str;
            XP = (int)data ["xp"].n;
            gameCompleted = data ["gameCompleted"].b;
            currentLeague = (int)data ["currentLeague"].n;
            iconPath = data["iconPath"].str;

            players = new List<TeamPlayer> ();
            int playerIndex = 0;
            // The running index is each player's position, and it is handed to TeamPlayer.FromJSON
            // for that player's trainings.
            foreach (var player in data["players"].list) {
                players.Add (TeamPlayer.FromJSON (playerIndex, player));
                ++playerIndex;
            }

            colours = new List<TeamColor> ();
            foreach (var colour in data["colours"].list) {
                colours.Add (TeamColor.FromJSON (colour));
            }

            trophys = new List<Trophy> ();
            Debug.LogError ("Trophys: " + data ["trophys"].list);
            foreach (var trophy in data["trophys"].list) {
                trophys.Add (Trophy.FromJSON (trophy));
                Debug.LogError ("Trophy Index: " + trophy ["points"].f);
            }

            // The TeamStats constructor in Awake has already loaded the stats, so this reload
            // reads the same stored values again.
            teamStats.LoadTeamStats ();
        }
        else {
            // These first-run defaults are kept in memory only; nothing is stored until a later
            // call to SaveTeamData.
            teamName = "Home Team";
            XP = 0;

            players = new List<TeamPlayer> ();
            currentLeague = 1;
            trophyIndex = 0;
            gameCompleted = false;
            iconPath = string.Empty;

            // Five players with every stat at 0.1. Their order fixes the index that each player
            // gets on later loads.
            players.Add(new TeamPlayer () { name = "Last Man", stamina = 0.1f, attack = 0.1f, speed = 0.1f, 
                defense = 0.1f, type = "Last-Man" });
            players.Add(new TeamPlayer () { name = "Defender", stamina = 0.1f, attack = 0.1f, speed = 0.1f, 
                defense = 0.1f, type = "Defender" });
            players.Add(new TeamPlayer () { name = "Mid Fielder 1", stamina = 0.1f, attack = 0.1f, speed = 0.1f, 
                defense = 0.1f, type = "Mid-Fielder 1" });
            players.Add(new TeamPlayer () { name = "Mid Fielder 2", stamina = 0.1f, attack = 0.1f, speed = 0.1f, 
                defense = 0.1f, type = "Mid-Fielder 2" });
            players.Add(new TeamPlayer () { name = "Striker", stamina = 0.1f, attack = 0.1f, speed = 0.1f, 
                defense = 0.1f, type = "Striker" });

            colours = new List<TeamColor> ();
            colours.Add(new TeamColor ("Socks", Color.white));
            colours.Add(new TeamColor ("Skin", new Color(127f/255f, 87f/255f, 13f/255f)));
            colours.Add(new TeamColor ("Default", new Color(127f/255f, 87f/255f, 13f/255f)));
            colours.Add(new TeamColor ("Pants", new Color(36f/255f, 50f/255f, 64f/255f)));
            colours.Add(new TeamColor ("TShirt1", new Color(146f/255f, 199f/255f, 1f)));
            colours.Add(new TeamColor ("TShirt2", new Color(146f/255f, 199f/255f, 1f)));
            colours.Add(new TeamColor ("Boots", Color.red));
            colours.Add(new TeamColor ("Hair", Color.black));

            trophys = new List<Trophy>();
        }
    }

    /// <summary>
    /// Adds one match to the running totals. gamesPlayed rises by one, and win, lose and draw are
    /// added as counts. Only the stats are saved here, not the team data.
    /// </summary>
    public void UpdateTeamStats(MatchStats matchStats, int totalPoints){
        teamStats.totalPoints += totalPoints;
        teamStats.gamesPlayed ++;
        teamStats.wins += matchStats.win;
        teamStats.losses += matchStats.lose;
        teamStats.draws += matchStats.draw;
        teamStats.goalsScored += matchStats.goalsScored;
        teamStats.shotsOnGoal += matchStats.shotsOnGoal;
        teamStats.tackles += matchStats.tackles;
        teamStats.hattricks += matchStats.hattricks;
        teamStats.saves += matchStats.saves;

        teamStats.SaveTeamStats ();
    }

    /// <summary>
    /// Needs the references that Start sets. In leagues 1, 2 and 3, the team moves up one level and
    /// then, in this order, sets the game difficulty, resets XP, trophyIndex and trophies, saves,
    /// ends the running tournament and shows a dialog whose OK does nothing. In league 4, or at any
    /// other value, nothing happens.
    /// </summary>
    public void UnlockNextLevel(){
        var dialog = LeagueUnlockDialog.Instance;
        var index = lm.getCurrentLeagueIndex (false);

        switch (currentLeague) {
        case 1:
                currentLeague = 2;
                gameManager.SetGameDifficulty (currentLeague);
                XP = 0;
                trophyIndex = 0;
                trophys.Clear ();
                SaveTeamData ();

                tm.EndTournament ();

                dialog.ShowDialog ("Congratulations!!!",
                    "You have unlocked the state leagues. You need to win both tournament and finish in the third place in the league to unlock the next league.",
                    "OK", 
                    new Color(255f/255f, 178f/255f, 98f/255f),
                    DoNothing
                );
            break;
        case 2:
                currentLeague = 3;
                gameManager.SetGameDifficulty (currentLeague);
                XP = 0;
                trophyIndex = 0;
                trophys.Clear ();
                SaveTeamData ();

                tm.EndTournament ();

                dialog.ShowDialog ("Congratulations!!!",
                    "You have unlocked the continental leagues. You need to win both tournament and finish in the second place in the league to unlock the next league.",
                    "OK", 
                    Color.white,
                    DoNothing
                );
            break;
        case 3:
                currentLeague = 4;
                gameManager.SetGameDifficulty (currentLeague);
                XP = 0;
                trophyIndex = 0;
                trophys.Clear ();
                SaveTeamData ();

                tm.EndTournament ();

                dialog.ShowDialog ("Congratulations!!!",
                    "You have unlocked the international leagues. You need to win both tournament and finish in the 1st place in the league to win the ultimate trophy.",
                    "OK", 
                    new Color(1f, 1f, 0f),
                    DoNothing
                );
            break;
        }
    }

    /// <summary>
    /// Three-letter upper-case code. One word takes its first, middle and last letters ("HOME"
    /// gives "HOE"). Two words take the first and last letters of word one and the first of word
    /// two ("HOME TEAM" gives "HET"). More words take three initials. Extra spaces make no words;
    /// an empty name throws.
    /// </summary>
    private string GetShortName() {
        string sName;
        var words = teamName.ToUpper().Split (new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length) {
        case 1:
            var chars = words [0].ToCharArray ();
            // A one-letter word repeats that letter: "X" gives "XXX".
            sName = chars [0].ToString () + chars [(chars.Length - 1) / 2].ToString () + chars [chars.Length - 1].ToString ();
            break;
        case 2:
                var chars1 = words [0].ToCharArray ();
                var chars2 = words [1].ToCharArray ();
                // A one-letter first word is doubled: "A TEAM" gives "AAT".
                sName = chars1 [0].ToString () + chars1 [chars1.Length - 1].ToString () + chars2 [0].ToString ();
            break;
        default:
                var chr1 = words [0].ToCharArray ();
                var chr2 = words [1].ToCharArray ();
                var chr3 = words [2].ToCharArray ();
                // Words after the third are ignored: "THE BIG RED TEAM" gives "TBR".
                sName = chr1 [0].ToString () + chr2 [0].ToString () + chr3 [0].ToString ();
            break;
        }

        return sName;
    }

    private void DoNothing() {
    }

    /// <summary>
    /// gameCompleted is set and saved only in the OK callback. Until the player confirms, each
    /// unlock check in league 4 can show this dialog again.
    /// </summary>
    public void ShowGameCompletedMessage(){
        var dialog = LeagueUnlockDialog.Instance;
        dialog.ShowFinalDialog ("Congratulations!!!", 
            teamName + " are the ultimate champion street soccer champions.\n it's been a long road, but you finally did it...", 
            "OK", 
            () => {
                gameCompleted = true;
                SaveTeamData ();
            });
    }

    /// <summary>
    /// Uses the general pop-up rather than the league unlock dialog, and OK runs an empty callback.
    /// </summary>
    public void ShowXPNeededMessage(){
        var dialog = PopUpDialog.Instance;
        dialog.ShowDialog ("XP Needed!!!", 
            "Congratulations! You've won a trophy, but uou need some more experience to unlock the next league.\n Play a few more matches and upgrade your team if you can...",
            "OK",
            () => {
                // Nothing to do on OK click
            }
        );
    }
}
