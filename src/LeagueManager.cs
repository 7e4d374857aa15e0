/*
 * Runs the four league seasons for the player's team. Awake builds one League per level 1 to 4,
 * and nowPlayingLeague, a 1-based level shared by most methods, chooses which one is used. After
 * the player's match, SaveMatchResults records it and simulates every other pairing of the week
 * from player stats read from XML resources. It then advances the week state, rotates the
 * round-robin rows and saves; on the final week it ranks the table and may award a trophy instead.
 * getCurrentLeague and getCurrentLeagueIndex pick the level from MyTeam, PlayerPrefs or the
 * eSports tournament and write it back into nowPlayingLeague, so calling them changes which league
 * later code touches. Team renames are pushed into every league's lists and results, which are
 * then saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;

public class LeagueManager : MonoBehaviour
{
    /// <summary>
    /// Divisor that turns a team's summed player stats into its score; lowering it raises every
    /// team score relative to the draw weight.
    /// </summary>
    public static float TEAM_STATS_MAX = 20f;

    #region Variables

    /// <summary>
    /// Index is league level minus 1; Awake adds levels 1 to 4 in order, and OnTeamNameUpdated
    /// relies on that order to pick save keys.
    /// </summary>
    [HideInInspector]
    public List<League> leagues;

    /// <summary>
    /// 1-based league level shared by most methods here; SaveMatchResults, getCurrentLeague and
    /// getCurrentLeagueIndex all overwrite it.
    /// </summary>
    private int nowPlayingLeague;
    /// <summary>
    /// Cached in Awake and read by the scoring, ranking and trophy methods.
    /// </summary>
    private MyTeam myTeam;

    #endregion Variables

    #region Unity Functions

    private void Awake()
    {
        leagues = new List<League>();

        // Arguments follow the League constructor's order. XP_LIMIT grows fivefold per level, from
        // 200 up to 25000. Building each League already loads or creates its saved season.
        leagues.Add(new League(1, "Local", 25, 5, 15, 2, 5, 1, 1, 1, 1, 5, 0, 2, 0, 1, 200));
        leagues.Add(new League(2, "State", 100, 20, 60, 8, 20, 4, 4, 4, 6, 20, 4, 8, 2, 4, 1000));
        leagues.Add(new League(3, "Continental", 300, 60, 180, 24, 60, 12, 12, 12, 18, 60, 12, 24, 6, 12, 5000));
        leagues.Add(new League(4, "International", 600, 120, 360, 48, 120, 24, 24, 24, 36, 120, 24, 48, 12, 24, 25000));

        myTeam = Singleton<MyTeam>.Instance;
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled manager receives no rename events.
        Events.instance.AddListener<TeamNameUpdatedEvent>(OnTeamNameUpdated);
    }

    private void OnDisable()
    {
        Events.instance.RemoveListener<TeamNameUpdatedEvent>(OnTeamNameUpdated);
    }

    #endregion Unity Functions

    #region Functions to Save InFGame Match Results

    /// <summary>
    /// Called by the match-over popup after finishing a match, must save the match result to the League object and the player prefs
    /// </summary>
    public void SaveMatchResults(int _homeScore, int _awayScore, bool playerIsHome)
    {
        #region Save the match results to the leagues

        // Here the level always comes from PlayerPrefs, defaulting to 1, whatever the competition
        // kind.
        nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);

        if (playerIsHome)
        {
            // The player's team sits at roundRobinRow1[0], so playerIsHome only decides which side
            // of the week's first pair is listed first.
            MatchResult match = new MatchResult(leagues[nowPlayingLeague - 1].roundRobinRow1[0], _homeScore,
                leagues[nowPlayingLeague - 1].roundRobinRow2[0], _awayScore);
            leagues[nowPlayingLeague - 1].matchResults.Add(match);

            // The same flag goes on so the simulated pairs use the same home side as the player's
            // match.
            GenerateResultsForTheWeek(true);
        }
        else
        {
            MatchResult match = new MatchResult(leagues[nowPlayingLeague - 1].roundRobinRow2[0], _homeScore,
                leagues[nowPlayingLeague - 1].roundRobinRow1[0], _awayScore);
            leagues[nowPlayingLeague - 1].matchResults.Add(match);

            GenerateResultsForTheWeek(false);
        }

        #endregion Save the match results to the leagues

        // With 10 teams, week 1 sets FirstRound, and weeks 2-9 match no branch and simply advance.
        // Week 10 (at least the team count) sets SecondRound, and weeks 11-17 advance again
        // because the state check skips the second branch. Week 18, equal to 2*(10-1), ends the
        // season.
        if (leagues[nowPlayingLeague - 1].weekCount == 1)
        {
            leagues[nowPlayingLeague - 1].state = League.State.FirstRound;
        }
        else if (leagues[nowPlayingLeague - 1].weekCount >= leagues[nowPlayingLeague - 1].teamsList.Count && leagues[nowPlayingLeague - 1].state != League.State.SecondRound)
        {
            leagues[nowPlayingLeague - 1].state = League.State.SecondRound;
        }
        else if (leagues[nowPlayingLeague - 1].weekCount >= ((leagues[nowPlayingLeague - 1].teamsList.Count - 1) * 2))
        {
            leagues[nowPlayingLeague - 1].state = League.State.Ended;
            // Saved before ranking, so the final results are stored even though the week is not
            // advanced.
            leagues[nowPlayingLeague - 1].SaveLeagueData(nowPlayingLeague);

            int winnerPos = CalculateLeaguePosition();
            AwardLeagueTrophy(winnerPos);

            // Returns before the increment and rotation, so an ended season keeps its last week
            // number and pairings.
            return;
        }

        // The week advances and the rows rotate before the save, so the stored data already holds
        // next week's pairings.
        leagues[nowPlayingLeague - 1].weekCount++;
        UpdateMatchFixtures();

        leagues[nowPlayingLeague - 1].SaveLeagueData(nowPlayingLeague);
    }

    /// <summary>
    /// Passed as the OK action of every dialog shown by AwardLeagueTrophy.
    /// </summary>
    private void DoNothing()
    {

    }

    /// <summary>
    /// A position of 0, which CalculateLeaguePosition returns when the player's team is missing,
    /// fails every check below, so nothing is awarded. The qualifying place tightens with level:
    /// top 4, top 3, top 2, then first only.
    /// </summary>
    public void AwardLeagueTrophy(int position)
    {
        UnityAction action = new UnityAction(DoNothing);
        PopUpDialog dialog = Singleton<PopUpDialog>.Instance;

        switch (nowPlayingLeague)
        {
            case 1:
                if (position > 0 && position <= 4)
                {
                    myTeam.AddTrophy(new Trophy("Local Top Four", TROPYTYPE.LEAGUE, nowPlayingLeague, 1.0f));

                    // The trophy is already added; XP below the local limit only changes the
                    // message to ask for more matches.
                    if (myTeam.XP < leagues[nowPlayingLeague - 1].XP_LIMIT)
                    {
                        dialog.ShowDialog("Local Top Four", "You are now ready for a real challenge. First play a few more matches to fill up your XP meter to the top left",
                            "OK", action);
                    }
                    else
                    {
                        dialog.ShowDialog("Local Top Four", "You are now ready for a real challenge.", "OK", action);
                    }
                }
                break;
            case 2:
                if (position > 0 && position <= 3)
                {
                    myTeam.AddTrophy(new Trophy("State Top Three", TROPYTYPE.LEAGUE, nowPlayingLeague, 0.5f));

                    // These checks read trophyIndex after AddTrophy. When it is above 0.5 none of
                    // the three holds, and the trophy is added with no dialog.
                    if (myTeam.XP < leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex < 0.5f)
                        dialog.ShowDialog("State Top Three", "Continental glory awaits. Show them your stuff..., but first you have to finish top 3 in the leagues and gain some more XP before you unlock the continential league",
                            "OK", action);
                    else if (myTeam.XP < leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex == 0.5f)
                        dialog.ShowDialog("State Top Three", "Continental glory awaits. Show them your stuff..., but first you have to gain some more XP before you unlock the continential league",
                            "OK", action);
                    else if (myTeam.XP >= leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex == 0.5f)
                        dialog.ShowDialog("State Top Three", "Continental glory awaits. Show them your stuff...",
                            "OK", action);
                }
                break;
            case 3:
                if (position > 0 && position <= 2)
                {
                    myTeam.AddTrophy(new Trophy("Continental Top Two", TROPYTYPE.LEAGUE, nowPlayingLeague, 0.5f));

                    // Shown on every qualifying finish, and one of the conditional dialogs below
                    // may follow it.
                    dialog.ShowDialog("Continental Top Two", "The race for ultimate glory is about to begin, do you have what it takes?", "OK", action);

                    if (myTeam.XP < leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex < 0.5f)
                        dialog.ShowDialog("Continental Champions", "The race for ultimate glory is about to begin, do you have what it takes?. Finish in the top 3 in the continental leagues and gain some more XP to move up",
                        "OK", action);
                    else if (myTeam.XP < leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex == 0.5f)
                        dialog.ShowDialog("Continental Champions", "The race for ultimate glory is about to begin, do you have what it takes? Gain some more XP to move up",
                        "OK", action);
                    else if (myTeam.XP >= leagues[nowPlayingLeague - 1].XP_LIMIT && myTeam.trophyIndex == 0.5f)
                        dialog.ShowDialog("Continental Champions", "The race for ultimate glory is about to begin, do you have what it takes?",
                        "OK", action);
                }
                break;
            case 4:
                if (position == 1)
                {
                    myTeam.AddTrophy(new Trophy("International Top Team", TROPYTYPE.LEAGUE, nowPlayingLeague, 0.5f));

                    // The message appears only while trophyIndex, read after AddTrophy, is still
                    // below 0.5.
                    if (myTeam.trophyIndex < 0.5f)
                    {
                        dialog.ShowDialog("International Champions", "This is it!!! The glory is finally within your grasp",
                            "OK", action);
                    }
                }
                break;
            default:
                break;
        }
    }

    private void GenerateResultsForTheWeek(bool home)
    {
        // Starts at 1 because pair 0 is the player's own match, which SaveMatchResults has already
        // recorded.
        for (int i = 1; i < leagues[nowPlayingLeague - 1].roundRobinRow1.Count; i++)
        {
            string team1 = leagues[nowPlayingLeague - 1].roundRobinRow1[i];
            string team2 = leagues[nowPlayingLeague - 1].roundRobinRow2[i];
            if (home)
            {
                // When the player is at home, row 1 teams host; otherwise row 2 teams host.
                SimulateMatch(team1, team2);
            }
            else
            {
                SimulateMatch(team2, team1);
            }
        }
    }

    /// <summary>
    /// This version of the simulation finds out the stat averages of each team and then with those values it calculates the probibility of each team winning or drawing based on the ratio with the two teams combined strength.
    /// Earlier the probibilities were calculated based on strength of the paired team players, but this assumed that even if the team is not very strong, if one or two players were below average, then the opponents probibility of winning would increase - which wasn't fair at all for the smaller teams
    /// </summary>
    private void SimulateMatch(string _team1, string _team2)
    {
        // This call also rewrites nowPlayingLeague, so the league that receives the result at the
        // end is the one it selects.
        string currLeague = getCurrentLeague();

        // Each team's XML is loaded from Resources under Teams/<league name>/<team name>.
        TextAsset xmlTextAsset1 = Resources.Load("Teams/" + currLeague + "/" + _team1) as TextAsset;
        TextAsset xmlTextAsset2 = Resources.Load("Teams/" + currLeague + "/" + _team2) as TextAsset;

        Debug.Log("Team1 name: " + _team1);
        Debug.Log("Team2 name: " + _team2);

        XmlDocument team1Players = new XmlDocument();
        // With no resolver set, external references inside the XML are not fetched.
        team1Players.XmlResolver = null;
        team1Players.Load(new StringReader(xmlTextAsset1.text));

        XmlDocument team2Players = new XmlDocument();
        team2Players.XmlResolver = null;
        team2Players.Load(new StringReader(xmlTextAsset2.text));

        // Players are the children of the "players" node under the document's second child node.
        XmlNodeList list1 = team1Players.ChildNodes.Item(1).SelectSingleNode("players").ChildNodes;
        XmlNodeList list2 = team2Players.ChildNodes.Item(1).SelectSingleNode("players").ChildNodes;

        float team1Stats = 0f;
        float team2Stats = 0f;

        // The loop runs over team 1's player count and reads team 2 at the same indices, so team 2
        // needs at least as many players.
        for (int i = 0; i < list1.Count; i++)
        {
            float speedP1 = float.Parse(list1.Item(i).Attributes["speed"].Value);
            float staminaP1 = float.Parse(list1.Item(i).Attributes["stamina"].Value);
            float attackP1 = float.Parse(list1.Item(i).Attributes["attack"].Value);
            float defenseP1 = float.Parse(list1.Item(i).Attributes["defense"].Value);

            team1Stats += speedP1 + staminaP1 + attackP1 + defenseP1;

            float speedP2 = float.Parse(list2.Item(i).Attributes["speed"].Value);
            float staminaP2 = float.Parse(list2.Item(i).Attributes["stamina"].Value);
            float attackP2 = float.Parse(list2.Item(i).Attributes["attack"].Value);
            float defenseP2 = float.Parse(list2.Item(i).Attributes["defense"].Value);

            team2Stats += speedP2 + staminaP2 + attackP2 + defenseP2;
        }

        // Each player adds speed, stamina, attack and defense; summed stats of 200 and 180 give
        // scores of 10 and 9.
        float team1Score = team1Stats / TEAM_STATS_MAX;
        float team2Score = team2Stats / TEAM_STATS_MAX;

        // For two values calcSD equals |a-b|/√2, so scores 10 and 9 give (1 - 0.707) * 0.5 ≈
        // 0.146. Equal scores give 0.5, and the weight turns negative once the scores differ by
        // more than about 1.41.
        float sdFactorAdvantage = (1f - calcSD(team1Score, team2Score)) * 0.5f;

        Vector3 outcomeProbibilities = new Vector3(team1Score, team2Score, sdFactorAdvantage);

        // Normalising to probibility between 0 to 1
        outcomeProbibilities = outcomeProbibilities / (team1Score + team2Score + sdFactorAdvantage);

        // Random.value lies in [0,1]. The cumulative checks below give team 1 the first slice,
        // team 2 the next slice and the draw whatever is left.
        float randBetProbAdvantage = Random.value;

        Vector2 scoreline = Vector2.zero;
        MatchResult matchResult;

        if (randBetProbAdvantage <= outcomeProbibilities.x)
        {
            // The winner's own weight sizes the goal range: 0.522 gives an upper range of 6.
            scoreline = SimulateScoreline(outcomeProbibilities.x, false);

            //Team 1 wins: it gets the maximum, and one goal more when the scoreline is level
            if (Mathf.FloorToInt(scoreline.x) != Mathf.FloorToInt(scoreline.y))
            {
                // Both coordinates are non-negative, so the int cast floors them: (3.7, 1.2)
                // becomes 3-1.
                matchResult = new MatchResult(_team1, (int)Mathf.Max(scoreline.x, scoreline.y),
                    _team2, (int)Mathf.Min(scoreline.x, scoreline.y));
            }
            else
            {
                // (2.4, 2.9) floors to 2 and 2, so team 1 is given 3 against 2.
                matchResult = new MatchResult(_team1, (int)Mathf.Max(scoreline.x, scoreline.y) + 1,
                    _team2, (int)Mathf.Min(scoreline.x, scoreline.y));
            }
        }
        else if (randBetProbAdvantage <= outcomeProbibilities.x + outcomeProbibilities.y)
        {
            scoreline = SimulateScoreline(outcomeProbibilities.y, false);

            //Team 2 wins here
            if (Mathf.FloorToInt(scoreline.x) != Mathf.FloorToInt(scoreline.y))
            {
                // Mirror of the team 1 case: team 2 takes the larger score, plus the extra goal
                // when the floors are level.
                matchResult = new MatchResult(_team1, (int)Mathf.Min(scoreline.x, scoreline.y),
                    _team2, (int)Mathf.Max(scoreline.x, scoreline.y));
            }
            else
            {
                matchResult = new MatchResult(_team1, (int)Mathf.Min(scoreline.x, scoreline.y),
                    _team2, (int)Mathf.Max(scoreline.x, scoreline.y) + 1);
            }
        }
        else
        {
            // The draw weight is usually small: 0.008 gives an upper range of 1 and therefore 0-0.
            scoreline = SimulateScoreline(outcomeProbibilities.z, true);
            matchResult = new MatchResult(_team1, (int)Mathf.Min(scoreline.x, scoreline.y),
                    _team2, (int)Mathf.Min(scoreline.x, scoreline.y));
        }

        leagues[nowPlayingLeague - 1].matchResults.Add(matchResult);
    }

    /// <summary>
    /// For a win it returns a random point inside a circle of radius upperRange, folded into the
    /// positive quadrant, so each coordinate stays below upperRange. For a draw it returns two
    /// equal whole scores.
    /// </summary>
    private Vector2 SimulateScoreline(float winningProb, bool draw)
    {
        int upperRange = Mathf.CeilToInt(winningProb * 10);

        if (!draw)
        {
            // Weights above 0 and up to 0.1 give 1 and are raised to 2; a weight of 0 gives 0 and
            // is raised to 1.
            if (upperRange <= 1)
                upperRange++;

            Vector2 scoreline = Random.insideUnitCircle * upperRange;
            return new Vector2(Mathf.Abs(scoreline.x), Mathf.Abs(scoreline.y));
        }
        else
        {
            // Mathf.Min caps a simulated draw at 3 goals each.
            int sameScore = Mathf.Min(Random.Range(0, upperRange), 3);
            // The int Range excludes its max, so an upper range of 4 allows 0 to 3 goals each.
            return new Vector2(sameScore, sameScore);
        }
    }

    /// <summary>
    /// Square root of the summed squared deviations from the mean, not divided by the count; 10 and
    /// 9 give √0.5 ≈ 0.707.
    /// </summary>
    private float calcSD(float num1, float num2)
    {
        float mean = (num1 + num2) * 0.5f;
        float sd = Mathf.Pow((num1 - mean), 2) + Mathf.Pow((num2 - mean), 2);

        return Mathf.Sqrt(sd);
    }

    /// <summary>
    /// Circle-method rotation. With row 1 [P,A,B] and row 2 [C,D,E], row 1 becomes [P,C,A] and row
    /// 2 becomes [D,E,B]. The pairings move from P-C, A-D, B-E to P-D, C-E, A-B.
    /// </summary>
    private void UpdateMatchFixtures()
    {
        string lastElRow1 = leagues[nowPlayingLeague - 1].roundRobinRow1[leagues[nowPlayingLeague - 1].roundRobinRow1.Count - 1];
        string firstElRow2 = leagues[nowPlayingLeague - 1].roundRobinRow2[0];

        // Remove drops the first entry equal to the name, so team names must be distinct within
        // each row.
        leagues[nowPlayingLeague - 1].roundRobinRow1.Remove(lastElRow1);
        leagues[nowPlayingLeague - 1].roundRobinRow2.Remove(firstElRow2);

        // Inserting at index 1 keeps row1[0], the player's team, fixed for the whole season.
        leagues[nowPlayingLeague - 1].roundRobinRow1.Insert(1, firstElRow2);
        leagues[nowPlayingLeague - 1].roundRobinRow2.Insert(leagues[nowPlayingLeague - 1].roundRobinRow2.Count, lastElRow1);
    }

    #endregion InFGame Save League Data

    #region Functions to Load Fixtures and Data

    /// <summary>
    /// Maps the chosen 1-based level to the league name that SimulateMatch uses as its Resources
    /// folder; it also stores the level in nowPlayingLeague.
    /// </summary>
    public string getCurrentLeague()
    {
        MyTeam myTeam = Singleton<MyTeam>.Instance;
        nowPlayingLeague = myTeam.currentLeague;

        // Kept for any level outside 1 to 4, which matches no case below.
        string lastPlayedLvl = "Local";

        string compKind = PlayerPrefs.GetString("KindCompetition");

        if (compKind == "League")
        {
            nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
        }
        else if (compKind == "eSports")
        {
            // The eSports path reads the entry level of the current tournament from the
            // eTournamentManager on the GameManager-tagged object.
            GameObject go = GameObject.FindWithTag(Tags.GameManager);
            eTournamentManager tourManager = go.GetComponent<eTournamentManager>();
            nowPlayingLeague = tourManager.currTournament.entryLevel;
        }

        switch (nowPlayingLeague)
        {
            case 1:
                lastPlayedLvl = "Local";
                break;

            case 2:
                lastPlayedLvl = "State";
                break;

            case 3:
                lastPlayedLvl = "Continental";
                break;

            case 4:
                lastPlayedLvl = "International";
                break;

            default:
                break;
        }

        return lastPlayedLvl;
    }

    /// <summary>
    /// Returns the 1-based level chosen by the same rules as getCurrentLeague and writes it into
    /// nowPlayingLeague.
    /// </summary>
    public int getCurrentLeagueIndex(bool actual = false)
    {
        MyTeam myTeam = Singleton<MyTeam>.Instance;
        nowPlayingLeague = myTeam.currentLeague;

        string compKind = PlayerPrefs.GetString("KindCompetition");

        // With actual set, League mode skips the PlayerPrefs level and keeps MyTeam.currentLeague.
        if (compKind == "League" && ! actual)
        {
            nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
        }
        else if (compKind == "eSports")
        {
            GameObject go = GameObject.FindWithTag(Tags.GameManager);
            eTournamentManager tourManager = go.GetComponent<eTournamentManager>();
            if (tourManager != null && tourManager.currTournament != null)
            {
                nowPlayingLeague = tourManager.currTournament.entryLevel;
            }
            else
            {
                // Level 3 is used when the tournament manager or its current tournament is
                // missing.
                nowPlayingLeague = 3;
            }
        }

        return nowPlayingLeague;
    }

    private void OnTeamNameUpdated(TeamNameUpdatedEvent teamNameUpdated)
    {
        // i is the 1-based save key, which matches each league because Awake adds levels 1 to 4 in
        // order.
        int i = 1;

        foreach (League league in leagues)
        {
            // FindIndex replaces only the first entry that matches.
            if (league.teamsList.Contains(teamNameUpdated.oldTeamName))
            {
                int index = league.teamsList.FindIndex(x => x == teamNameUpdated.oldTeamName);
                league.teamsList[index] = teamNameUpdated.newTeamName;
            }

            // only row 1 contains player team

            if (league.roundRobinRow1.Contains(teamNameUpdated.oldTeamName))
            {
                int index = league.roundRobinRow1.FindIndex(x => x == teamNameUpdated.oldTeamName);
                league.roundRobinRow1[index] = teamNameUpdated.newTeamName;
            }

            // Home and away names are both rewritten, in simulated results as well as the player's
            // own.
            if (league.matchResults.FindAll(x => x.homeTeam == teamNameUpdated.oldTeamName).Count > 0)
            {
                List<MatchResult> results = league.matchResults.FindAll(x => x.homeTeam == teamNameUpdated.oldTeamName);

                foreach (MatchResult result in results)
                {
                    result.homeTeam = teamNameUpdated.newTeamName;
                }
            }

            if (league.matchResults.FindAll(x => x.awayTeam == teamNameUpdated.oldTeamName).Count > 0)
            {
                List<MatchResult> results = league.matchResults.FindAll(x => x.awayTeam == teamNameUpdated.oldTeamName);

                foreach (MatchResult result in results)
                {
                    result.awayTeam = teamNameUpdated.newTeamName;
                }
            }

            // Every league is saved, whether or not anything in it changed.
            league.SaveLeagueData(i);
            i++;
        }
    }

    #endregion

    #region Functions to Calculate Team's current position in a league

    /// <summary>
    /// Tallies the player's team in the league at nowPlayingLeague, using whatever level was last
    /// written there. The return weights draws at 2 and adds goal difference, unlike totalPoints' 3
    /// and 1: 5 wins, 2 draws and +4 give 15 + 4 + 4 = 23.
    /// </summary>
    public int CalculateLeagueScore()
    {
        LeagueStat myStat = new LeagueStat(myTeam.teamName);

        // With no results every tally stays zero and 0 is returned.
        if (leagues[nowPlayingLeague - 1].matchResults.Count > 0)
        {
            List<MatchResult> homeResults = leagues[nowPlayingLeague - 1].matchResults.FindAll(x => x.homeTeam == myTeam.teamName);
            List<MatchResult> awayResults = leagues[nowPlayingLeague - 1].matchResults.FindAll(x => x.awayTeam == myTeam.teamName);

            foreach (MatchResult result in homeResults)
            {
                myStat.gamesPlayed++;

                if (result.homeScore > result.awayScore)
                {
                    myStat.wins++;
                    myStat.totalPoints += 3;
                }
                else if (result.homeScore < result.awayScore)
                {
                    myStat.losses++;
                }
                else
                {
                    myStat.draws++;
                    myStat.totalPoints += 1;
                }

                myStat.goalsScored += result.homeScore;
                myStat.goalsConceded += result.awayScore;
                myStat.goalDifference += (result.homeScore - result.awayScore);
            }

            foreach (MatchResult result in awayResults)
            {
                myStat.gamesPlayed++;

                if (result.awayScore > result.homeScore)
                {
                    myStat.wins++;
                    myStat.totalPoints += 3;
                }
                else if (result.awayScore < result.homeScore)
                {
                    myStat.losses++;
                }
                else
                {
                    myStat.draws++;
                    myStat.totalPoints += 1;
                }

                myStat.goalsScored += result.awayScore;
                myStat.goalsConceded += result.homeScore;
                myStat.goalDifference += (result.awayScore - result.homeScore);
            }
        }

        return ((myStat.wins * 3) + (myStat.draws * 2) + myStat.goalDifference);
    }

    /// <summary>
    /// Builds a LeagueStat for every team in teamsList with the same tallies used by
    /// CalculateLeagueScore. It returns the player's 1-based place, or 0 when the player's name is
    /// not in the list.
    /// </summary>
    private int CalculateLeaguePosition()
    {
        List<LeagueStat> leagueStats = new List<LeagueStat>();

        foreach (string team in leagues[nowPlayingLeague - 1].teamsList)
        {
            LeagueStat myStat = new LeagueStat(team);

            if (leagues[nowPlayingLeague - 1].matchResults.Count > 0)
            {
                List<MatchResult> homeResults = leagues[nowPlayingLeague - 1].matchResults.FindAll(x => x.homeTeam == team);
                List<MatchResult> awayResults = leagues[nowPlayingLeague - 1].matchResults.FindAll(x => x.awayTeam == team);

                foreach (MatchResult result in homeResults)
                {
                    myStat.gamesPlayed++;

                    // A win earns 3 table points, a draw 1 and a loss none.
                    if (result.homeScore > result.awayScore)
                    {
                        myStat.wins++;
                        myStat.totalPoints += 3;
                    }
                    else if (result.homeScore < result.awayScore)
                    {
                        myStat.losses++;
                    }
                    else
                    {
                        myStat.draws++;
                        myStat.totalPoints += 1;
                    }

                    myStat.goalsScored += result.homeScore;
                    myStat.goalsConceded += result.awayScore;
                    myStat.goalDifference += (result.homeScore - result.awayScore);
                }

                foreach (MatchResult result in awayResults)
                {
                    myStat.gamesPlayed++;

                    if (result.awayScore > result.homeScore)
                    {
                        myStat.wins++;
                        myStat.totalPoints += 3;
                    }
                    else if (result.awayScore < result.homeScore)
                    {
                        myStat.losses++;
                    }
                    else
                    {
                        myStat.draws++;
                        myStat.totalPoints += 1;
                    }

                    myStat.goalsScored += result.awayScore;
                    myStat.goalsConceded += result.homeScore;
                    myStat.goalDifference += (result.awayScore - result.homeScore);
                }
            }

            leagueStats.Add(myStat);
        }

        // The order comes from LeagueStat's own comparison; AwardLeagueTrophy treats place 1 as
        // the best.
        leagueStats.Sort();

        int position = leagueStats.FindIndex(x => x.name == myTeam.teamName) + 1;

        return position;
    }

    #endregion Functions to Calculate Team's current position in a league
}
