/*
 * Plays the post-match screen as one chain of tweens, timed invocations and coroutines. The scores
 * panel slides in, the team names and scores zoom in and the winner's crest appears. Then a points
 * table is built, and coin, XP and golden boot rewards count up in turn. Most steps start the next
 * through iTween oncomplete callbacks or Invoke, both looked up by method name, so renaming any of
 * these methods silently breaks the chain. After coins and then XP are granted, the chain waits
 * for CoinsUpdateCompletedEvent and then XPUpdateCompletedEvent; GBUpdateCompletedEvent leads to
 * FinishMatchOver, which runs the handling for each kind of competition and shows the continue
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;

/// <summary>
/// Unity adds an AudioSource automatically when this component is attached to an object that has
/// none.
/// </summary>
[RequireComponent(typeof (AudioSource))]
public class MatchOverPanelControl : MonoBehaviour
{
    /// <summary>
    /// These references are looked up in OnEnable only while gameController is still null, so they
    /// are found on the first enable and kept for later ones.
    /// </summary>
    private GameController gameController;
    private GameManager gameManager;
    private TournamentManager tm;
    private eTournamentManager etm;
    private LeagueManager lm;
    private Camera mainCamera;

    /// <summary>
    /// A friendly win or draw shows one of these lines; Random.Range with int bounds excludes the
    /// upper bound, so any index from 0 to Length - 1 can come up.
    /// </summary>
    public static string[] friendly_postive_comments = new string[]
    {
        "Nice game, seems you guys are improving every day...",
        "Keep this up and you'll be world champions in no time...",
        "Don't worry, our boys will come back for you after we chop small training...",
        "Shee because we come meet you for house, no worry we go jam for league..."
    };

    /// <summary>
    /// Picked the same way as the positive lines, for a friendly loss.
    /// </summary>
    public static string[] friendly_negative_comments = new string[]
    {
        "Make una go call your senior team come...",
        "Keep trying, the young shall grow... eventually",
        "Una suppose dey relegation sha. No bi football una dey play oh!",
        "Na small remain, una for dey score una self...",
    };
    public AudioClip woosh;
    public AudioClip coin;
    public AudioClip hit;
    public AudioClip heavy_hit;
    public AudioClip rollover;
	public AudioClip xp;
    public RectTransform matchSummaryTable;
    public GameObject matchSummaryRowTemplate;

    public RectTransform scoresPanel;
    public RectTransform matchSummaryPanel;
    public Text totalPts;
    public Text xpPts;
    public Text goldenBootsPts;
    public Image goldenBoot;
    public GameObject CoinSFX;
    public GameObject XpSFX;
    public GameObject typewriterSFX;

    /// <summary>
    /// Rewards waiting in the current sequence. Each is set to zero once granted, and a zero value
    /// makes its stage jump straight to FinishMatchOver.
    /// </summary>
    private int totalPoints;
    private int xpPoints;
    private int goldenBootPoints;

    public Text homeTeam;
    private RectTransform homeTeamRect;
    public Text awayTeam;
    private RectTransform awayTeamRect;
    public Text homeTeamScore;
    public Text awayTeamScore;
    public Image homeWinCrest;
    public Image awayWinCrest;
    public Text message;
    public Text subText;
	/// <summary>
	/// Tournament score label; hidden on every enable and shown only by UpdateTournamentScore.
	/// </summary>
	public Text Score;

	public RectTransform continuePanel;

    /// <summary>
    /// Used as one-based: every lookup reads lm.leagues[leagueIndex - 1].
    /// </summary>
    private int leagueIndex;
    /// <summary>
    /// Taken from the game controller in initGameOver; the win, lose and draw flags are written
    /// through this reference.
    /// </summary>
    private MatchStats matchStats;

    private MyTeam myTeam;

    public LeaderboardController lbc;

    void OnEnable()
    {
        PlayWoosh();
        Singleton<AudioManager>.Instance.PlayMusic((int)MUSIC.THEME);
        // All managers and the camera are components of the object tagged GameManager; only
        // GameController sits on its own tagged object.
        if (gameController == null)
        {
            var gameManagerObject = GameObject.FindWithTag(Tags.GameManager);
            var gameControllerObject = GameObject.FindWithTag(Tags.GameController);

            gameController = gameControllerObject.GetComponent<GameController>();
            lm = gameManagerObject.GetComponent<LeagueManager>();
            tm = gameManagerObject.GetComponent<TournamentManager>();
            etm = gameManagerObject.GetComponent<eTournamentManager>();
            gameManager = gameManagerObject.GetComponent<GameManager>();
            mainCamera = gameManagerObject.GetComponent<Camera>();

            homeTeamRect = homeTeam.GetComponent<RectTransform>();
            awayTeamRect = awayTeam.GetComponent<RectTransform>();

            myTeam = Singleton<MyTeam>.Instance;
        }

        initGameOver();

        // Listeners are added after initGameOver starts the animation chain; the grants that come
        // before these events happen seconds later, at the end of that chain.
        Events.instance.AddListener<CoinsUpdateCompletedEvent>(OnCoinsUpdateCompleted);
        Events.instance.AddListener<XPUpdateCompletedEvent>(OnXPUpdateCompleted);
        Events.instance.AddListener<GBUpdateCompletedEvent>(OnGBUpdateCompleted);
		// Stays hidden unless an e-sports result calls UpdateTournamentScore.
		Score.gameObject.transform.localScale = Vector3.zero;
    }

    void OnDisable()
    {
        Events.instance.RemoveListener<CoinsUpdateCompletedEvent>(OnCoinsUpdateCompleted);
        Events.instance.RemoveListener<XPUpdateCompletedEvent>(OnXPUpdateCompleted);
        Events.instance.RemoveListener<GBUpdateCompletedEvent>(OnGBUpdateCompleted);

        // Unloads the match scene as the panel closes, then returns the UI to its start state for
        // the next enable.
        gameController.UnloadGameScene();

        ResetPanel();
    }

    /// <summary>
    /// Puts each animated element back at the value its tween starts from: scores panel at x -345,
    /// summary panel at x 600, team names at x -240, and zoomed or popped elements at scale zero.
    /// Texts are emptied because DoTypeWriterEffect appends to whatever is already there.
    /// </summary>
    void ResetPanel()
    {
        subText.text = string.Empty;
        message.text = string.Empty;
        totalPts.text = string.Empty;
        xpPts.text = string.Empty;
        goldenBootsPts.text = string.Empty;

        continuePanel.localScale = Vector3.zero;
        goldenBoot.transform.localScale = Vector3.zero;
        goldenBootsPts.transform.localScale = Vector3.zero;
        scoresPanel.anchoredPosition = new Vector2(-345, scoresPanel.anchoredPosition.y);
        matchSummaryPanel.anchoredPosition = new Vector2(600f, matchSummaryPanel.anchoredPosition.y);

        ClearMatchSummaryTable();

        homeTeamRect.anchoredPosition = new Vector2(-240f, homeTeamRect.anchoredPosition.y);
        awayTeamRect.anchoredPosition = new Vector2(-240f, awayTeamRect.anchoredPosition.y);
        homeTeamScore.transform.localScale = Vector3.zero;
        awayTeamScore.transform.localScale = Vector3.zero;

        homeWinCrest.transform.localScale = Vector3.zero;
        awayWinCrest.transform.localScale = Vector3.zero;

    }

    /// <summary>
    /// Records the result from the player's side: when the player is away, a score of home 1, away
    /// 2 counts as a win. One of win, lose or draw is set to 1 here, and ShowWinningCrest and the
    /// summary rows read these flags.
    /// </summary>
    public void initGameOver()
    {
        leagueIndex = lm.getCurrentLeagueIndex(false);
        matchStats = gameController.matchStats;
        homeTeamScore.text = gameController.score_home.ToString();
        awayTeamScore.text = gameController.score_away.ToString();
        if(gameController.playerIsHome)
        {
            homeTeam.text = gameController._playerTeamName;
            awayTeam.text = gameController._aiTeamName;

            if (gameController.score_home > gameController.score_away)
            {
                matchStats.win = 1;
            }
            else if (gameController.score_home < gameController.score_away)
            {
                matchStats.lose = 1;
            }
            else
            {
                matchStats.draw = 1;
            }
        }
        else
        {
            homeTeam.text = gameController._aiTeamName;
            awayTeam.text = gameController._playerTeamName;

            if (gameController.score_away > gameController.score_home)
            {
                matchStats.win = 1;
            }
            else if (gameController.score_away < gameController.score_home)
            {
                matchStats.lose = 1;
            }
            else
            {
                matchStats.draw = 1;
            }
        }

        // The woosh is timed to the one-second delay on the scores-panel tween below.
        Invoke("PlayWoosh", 1f);

        // Slides the scores panel from x -345 to 345 through MoveScoresPanel, then hands on to
        // AnimateTeamNames; both callbacks are found by name on this object.
        iTween.ValueTo(scoresPanel.gameObject, iTween.Hash("from", new Vector2(-345, scoresPanel.anchoredPosition.y), "to", new Vector2(345, scoresPanel.anchoredPosition.y), "delay", 1f, "time", 1, "onupdatetarget", gameObject, "onupdate", "MoveScoresPanel", "oncomplete", "AnimateTeamNames", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Called by name through Invoke in several places, so the name must match those strings.
    /// </summary>
    void PlayWoosh()
    {
        Singleton<AudioManager>.Instance.playSFX(gameObject, woosh);
    }

    void PlayRollover()
    {
        Singleton<AudioManager>.Instance.playSFX(gameObject, rollover);
    }
    void PlayHit()
    {
        Singleton<AudioManager>.Instance.playSFX(gameObject, hit);
    }

    void PlayHeavyHit()
    {
        Singleton<AudioManager>.Instance.playSFX(gameObject, heavy_hit);
    }


    #region Friendly Match Over Handling
    /// <summary>
    /// Positive when the player's side scored at least as many goals as the other, negative
    /// otherwise; nothing is saved for a friendly. Exceptions are logged and swallowed, so
    /// FinishMatchOver still goes on to show the continue panel.
    /// </summary>
    void handleFriendlyMatchOver()
    {
        try
        {
            if (gameController.playerIsHome)
            {
                // A draw takes the positive-comment branch, at home or away.
                if (gameController.score_home >= gameController.score_away)
                {
                    int randIndex = Random.Range(0, friendly_postive_comments.Length);
                    StartCoroutine(DoTypeWriterEffect(subText,
                        friendly_postive_comments[randIndex], 5f, 0.05f));
                }
                else if (gameController.score_home < gameController.score_away)
                {
                    int randIndex = Random.Range(0, friendly_negative_comments.Length);
                    StartCoroutine (DoTypeWriterEffect (subText,
                        friendly_negative_comments[randIndex], 5f, 0.05f));
                }
            }
            else
            {
                if (gameController.score_away >= gameController.score_home)
                {
                    int randIndex = Random.Range(0, friendly_postive_comments.Length);
                    StartCoroutine(DoTypeWriterEffect(subText,
                        friendly_postive_comments[randIndex], 5f, 0.05f));
                }
                else if (gameController.score_away < gameController.score_home)
                {
                    int randIndex = Random.Range(0, friendly_negative_comments.Length);
                    StartCoroutine(DoTypeWriterEffect(subText,
                        friendly_negative_comments[randIndex], 5f, 0.05f));
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error handling exhibition match-over: " + ex.ToString());
        }
    }
    #endregion

    #region Tournament Match Over Handling
    /// <summary>
    /// Only a win advances: MoveToNextContender receives the player's goals first and the
    /// opponent's second, whichever side the player was on. A loss or a draw calls EndTournament.
    /// The winner text uses the name labels set in initGameOver, so homeTeam.text holds the
    /// player's name when the player is home.
    /// </summary>
    void handleTournamentMatchOver()
    {
        try
        {
            if (gameController.playerIsHome)
            {
                if (gameController.score_home > gameController.score_away)
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        homeTeam.text + " Wins!!! Move on to the next challenger", 5f, 0.05f));

                    tm.MoveToNextContender(gameController.score_home, gameController.score_away);
                }
                else if (gameController.score_home < gameController.score_away)
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        awayTeam.text + " Wins!!! You need to try harder", 5f, 0.05f));

                    tm.EndTournament();
                }
                else
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        "It's a draw!!! you need a win to get to the next round", 5f, 0.05f));

                    tm.EndTournament();
                }
            }
            else
            {
                if (gameController.score_away > gameController.score_home)
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        awayTeam.text + " Wins!!! Move on to the next challenger", 5f, 0.05f));

                    tm.MoveToNextContender(gameController.score_away, gameController.score_home);
                }
                else if (gameController.score_away < gameController.score_home)
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        homeTeam.text + " Wins!!! You need to try harder", 5f, 0.05f));

                    tm.EndTournament();
                }
                else
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                        "It's a draw!!! you need a win to get to the next round", 5f, 0.05f));

                    tm.EndTournament();
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error handling tournament match-over: " + ex.ToString());
        }
    }
    #endregion

    #region League Match Over Handling
    void handleLeagueMatchOver()
    {
        try
        {
            // The week count is read before SaveMatchResults runs. The leaderboard toggle list is
            // indexed with the same one-based leagueIndex as the leagues list, and the score
            // submit runs as a coroutine on the profile manager singleton.
            StartCoroutine(DoTypeWriterEffect(subText, "Week " + lm.leagues[leagueIndex - 1].weekCount +
            " match completed!!!, Let's go see how you're doing on the league tables...", 5f, 0.05f));
            lm.SaveMatchResults(gameController.score_home, gameController.score_away, gameController.playerIsHome);
            StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.SubmitLeagueScore(lbc.leaderboardToggles[leagueIndex - 1].leaderboardId, lm.CalculateLeagueScore()));
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error handling league match-over: " + ex.ToString());
        }
    }

    #endregion

    #region E-Sports Match Over Handling
    /// <summary>
    /// Decides the outcome from score_home against score_away alone, without checking playerIsHome.
    /// Stats are recorded, MatchEnded is called and the score label is refreshed before the outcome
    /// branch, so nextMatch below is read after those calls.
    /// </summary>
    void handleESportsMatchOver()
    {
        try
        {
            etm.UpdateTournamentStats(matchStats);
            etm.MatchEnded();
            UpdateTournamentScore();
            if (gameController.score_home > gameController.score_away)
            {
                // When nextMatch has reached the number of opponents, the win is reported as
                // finishing the tournament; MoveToNextContender is still called in both cases.
                if (etm.currTournamentEntry.nextMatch >= etm.currTournamentEntry.opponentsList.Count)
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                    homeTeam.text + "Congratulations you've successfully completed the tournament!!!", 5f, 0.05f));

                }
                else
                {
                    StartCoroutine(DoTypeWriterEffect(subText,
                    homeTeam.text + " Wins!!! Move on to the next challenger", 5f, 0.05f));
                }

                etm.MoveToNextContender(gameController.score_home, gameController.score_away);
            }
            else if (gameController.score_home < gameController.score_away)
            {
                StartCoroutine(DoTypeWriterEffect(subText,
                    awayTeam.text + " Wins!!! You need to try harder", 5f, 0.05f));

                etm.EndTournament();
            }
            else
            {
                StartCoroutine(DoTypeWriterEffect(subText,
                    "It's a draw!!! you need a win to get to the next round", 5f, 0.05f));

                etm.EndTournament();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error handling etournament match-over: " + ex.ToString());
        }
    }

    /// <summary>
    /// Does nothing when no tournament entry is current.
    /// </summary>
    void UpdateTournamentScore()
    {
        // If match is part of E-sports tournament, refresh tournament score
        if (etm.currTournamentEntry != null)
        {
            // "{0:n0}" formats with group separators and no decimals, so 12345 shows as 12,345
            // under a culture that groups with commas; scaling to one reveals the label hidden in
            // OnEnable.
            Score.text = "Your Score: " + string.Format("{0:n0}", etm.currTournamentEntry.CalculateTotalPoints());
            Score.gameObject.transform.localScale = Vector3.one; // show score after match played
        }
    }

    #endregion

    /// <summary>
    /// Reached from ShowMatchSummary's oncomplete. Builds six rows (win, draw, goals, shots on
    /// goal, tackles, saves); each is valued by populateRow with the current league's points value
    /// and adds its pointsScore to totalPoints. Rows flip in from a 90-degree X rotation over 3
    /// seconds, each starting 0.5 seconds after the last, with a rollover sound as each starts.
    /// Then the team stats take the total, XP and golden boot values are computed, and the coin
    /// count-up begins.
    /// </summary>
    void GenerateMatchSummary()
    {
        ClearMatchSummaryTable();

        GameObject summaryRowObject = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow = summaryRowObject.GetComponent<MatchSummaryRow>();
        summaryRow.populateRow("Win", matchStats.win, lm.leagues[leagueIndex - 1].WIN_PTS);
        // Added to, not assigned; DoPointsCountUP sets totalPoints back to zero after granting the
        // coins.
        totalPoints += summaryRow.pointsScore;
        summaryRowObject.transform.SetParent(matchSummaryTable, false);
        PlayRollover();
        iTween.RotateFrom(summaryRowObject, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        GameObject summaryRowObject2 = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow2 = summaryRowObject2.GetComponent<MatchSummaryRow>();
        summaryRow2.populateRow("Draw", matchStats.draw, lm.leagues[leagueIndex - 1].DRAW_PTS);
        totalPoints += summaryRow2.pointsScore;
        summaryRowObject2.transform.SetParent(matchSummaryTable, false);
        Invoke("PlayRollover", 0.5f);
        iTween.RotateFrom(summaryRowObject2, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "delay", 0.5, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        GameObject summaryRowObject3 = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow3 = summaryRowObject3.GetComponent<MatchSummaryRow>();
        summaryRow3.populateRow("Goals", matchStats.goalsScored, lm.leagues[leagueIndex - 1].GOAL_MULT_PTS);
        totalPoints += summaryRow3.pointsScore;
        summaryRowObject3.transform.SetParent(matchSummaryTable, false);
        Invoke("PlayRollover", 1f);
        iTween.RotateFrom(summaryRowObject3, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "delay", 1, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        GameObject summaryRowObject4 = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow4 = summaryRowObject4.GetComponent<MatchSummaryRow>();
        summaryRow4.populateRow("Shots On Goal", matchStats.shotsOnGoal, lm.leagues[leagueIndex - 1].SHOTS_ON_GOAL_MULT_PTS);
        totalPoints += summaryRow4.pointsScore;
        summaryRowObject4.transform.SetParent(matchSummaryTable, false);
        Invoke("PlayRollover", 1.5f);
        iTween.RotateFrom(summaryRowObject4, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "delay", 1.5, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        GameObject summaryRowObject5 = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow5 = summaryRowObject5.GetComponent<MatchSummaryRow>();
        summaryRow5.populateRow("Tackles", matchStats.tackles, lm.leagues[leagueIndex - 1].TACKLES_MULT_PTS);
        totalPoints += summaryRow5.pointsScore;
        summaryRowObject5.transform.SetParent(matchSummaryTable, false);
        Invoke("PlayRollover", 2f);
        iTween.RotateFrom(summaryRowObject5, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "delay", 2, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        GameObject summaryRowObject6 = (GameObject) Instantiate(matchSummaryRowTemplate);
        MatchSummaryRow summaryRow6 = summaryRowObject6.GetComponent<MatchSummaryRow>();
        summaryRow6.populateRow("Saves", matchStats.saves, lm.leagues[leagueIndex - 1].SAVES_MULT_PTS);
        totalPoints += summaryRow6.pointsScore;
        summaryRowObject6.transform.SetParent(matchSummaryTable, false);
        Invoke("PlayRollover", 2.5f);
        iTween.RotateFrom(summaryRowObject6, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 3, "delay", 2.5, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));

        // Receives the full table total before any coins are granted.
        Singleton<MyTeam>.Instance.UpdateTeamStats(matchStats, totalPoints);

        CalculateMatchPoints();

        StartCoroutine(DoPointsCountUP(totalPts, totalPoints));
    }

    /// <summary>
    /// Only one bonus applies, in the order hattrick, captrick, then a goal difference of two or
    /// more. A later check runs only while the value is still zero, so a bonus set to zero in the
    /// league also falls through. Example: a captrick, no hattrick and a 4-1 score give
    /// CAPTRICK_XP_PTS, not GOAL_DIFF_XP_PTS.
    /// </summary>
    void CalculateMatchPoints()
    {
        xpPoints = (matchStats.hattricks > 0 ? 1 : 0) * lm.leagues[leagueIndex - 1].HATTRICK_XP_PTS;
        if (xpPoints == 0)
        {
            xpPoints = (matchStats.captricks > 0 ? 1 : 0) * lm.leagues[leagueIndex - 1].CAPTRICK_XP_PTS;
        }
        if (xpPoints == 0)
        {
            xpPoints = ((matchStats.goalsScored - matchStats.goalConceded) >= 2 ? 1 : 0) * lm.leagues[leagueIndex - 1].GOAL_DIFF_XP_PTS;
        }

        // Win or draw XP is added on top of the bonus; only one flag is 1, so at most one term
        // counts. For a 3-1 win with no hattrick or captrick, xpPoints = GOAL_DIFF_XP_PTS +
        // WIN_XP.
        xpPoints += matchStats.win * lm.leagues[leagueIndex - 1].WIN_XP + matchStats.draw * lm.leagues[leagueIndex - 1].DRAW_XP;

        // Same order of checks, but with no win or draw part, so a plain win by fewer than two
        // goals gives zero and the golden boot stage jumps to FinishMatchOver.
        goldenBootPoints = (matchStats.hattricks > 0 ? 1 : 0) * lm.leagues[leagueIndex - 1].HATTRICK_BG_PTS;
        if (goldenBootPoints == 0)
        {
            goldenBootPoints = (matchStats.captricks > 0 ? 1 : 0) * lm.leagues[leagueIndex - 1].CAPTRICK_BG_PTS;
        }
        if (goldenBootPoints == 0)
        {
            goldenBootPoints = ((matchStats.goalsScored - matchStats.goalConceded) >= 2 ? 1 : 0) * lm.leagues[leagueIndex - 1].GOAL_DIFF_BG_PTS;
        }
    }

    /// <summary>
    /// Walks the children from last to first so each GetChild index stays valid while objects are
    /// destroyed.
    /// </summary>
    void ClearMatchSummaryTable()
    {
        int childs = matchSummaryTable.childCount;

        for (int i = childs - 1; i >= 0; i--)
        {
            Destroy(matchSummaryTable.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// iTween onupdate callback for the scores-panel slide; receives the interpolated Vector2 each
    /// frame.
    /// </summary>
    void MoveScoresPanel(Vector2 position)
    {
        Debug.Log("Hello from move scores panel");
        scoresPanel.anchoredPosition = position;
    }

    /// <summary>
    /// iTween onupdate callback for the summary-panel slide started in ShowMatchSummary.
    /// </summary>
    void MoveSummaryPanel(Vector2 position)
    {
        matchSummaryPanel.anchoredPosition = position;
    }

    /// <summary>
    /// iTween onupdate callbacks for the two team-name slides in AnimateTeamNames.
    /// </summary>
    void MoveHomeTeamName(Vector2 position)
    {
        Debug.Log("Hello from move home team name");
        homeTeamRect.anchoredPosition = position;
    }
    void MoveAwayTeamName(Vector2 position)
    {
        Debug.Log("Hello from move away team name");
        awayTeamRect.anchoredPosition = position;
    }

    /// <summary>
    /// Slides the home name from x -240 to 282 in half a second, then the away name over the next
    /// half second. Only the second tween chains on to ZoomInHomeTeamScore, so the scores appear
    /// once both names are in place.
    /// </summary>
    void AnimateTeamNames()
    {
        Debug.Log("Hello from animate team names");

        PlayWoosh();
        iTween.ValueTo(homeTeam.gameObject, iTween.Hash("from", new Vector2(-240f, homeTeamRect.anchoredPosition.y), "to", new Vector2(282f, homeTeamRect.anchoredPosition.y), "time", 0.5f, "onupdatetarget", gameObject, "onupdate", "MoveHomeTeamName"));

        Invoke("PlayWoosh", 0.5f);
        iTween.ValueTo(awayTeam.gameObject, iTween.Hash("from", new Vector2(-240f, awayTeamRect.anchoredPosition.y), "to", new Vector2(282f, awayTeamRect.anchoredPosition.y),
            "delay", 0.5, "time", 0.5f, "onupdatetarget", gameObject, "onupdate", "MoveAwayTeamName", "oncomplete", "ZoomInHomeTeamScore", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Each score pops from ten times its size down to normal in 0.5 seconds. The home score's
    /// completion starts the away score, whose completion starts ShowWinningCrest.
    /// </summary>
    void ZoomInHomeTeamScore()
    {
        Debug.Log("Hello from zoom in home team score");
        homeTeamScore.transform.localScale = Vector3.one * 10;
        Singleton<AudioManager>.Instance.playSFX(gameObject, hit);

        iTween.ScaleTo(homeTeamScore.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "oncomplete", "ZoomInAwayTeamScore", "oncompletetarget", gameObject));
    }

    void ZoomInAwayTeamScore()
    {
        Debug.Log("Hello from zoom in away team score");
        awayTeamScore.transform.localScale = Vector3.one * 10;
        Singleton<AudioManager>.Instance.playSFX(gameObject, hit);
        
        iTween.ScaleTo(awayTeamScore.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "oncomplete", "ShowWinningCrest", "oncompletetarget", gameObject));
    }


    /// <summary>
    /// Pops the crest of the side that won, so an away player's win shows the away crest. After a
    /// win or loss, ShowMatchSummary runs when the crest tween completes (0.25 s delay plus 0.5 s
    /// scale). A draw has no crest and calls ShowMatchSummary after 0.25 s.
    /// </summary>
    void ShowWinningCrest()
    {
        Debug.Log("Hello from show winning crest");

        if (gameController.playerIsHome)
        {
            if (matchStats.win == 1)
            {
                homeWinCrest.transform.localScale = Vector3.one * 10;
                Singleton<AudioManager>.Instance.playSFX(gameObject, hit);
                iTween.ScaleTo(homeWinCrest.gameObject, iTween.Hash("scale", Vector3.one, "delay", 0.25f, "time", 0.5f, "oncomplete", "ShowMatchSummary", "oncompletetarget", gameObject));
                // Only a win by a player at home shakes the camera; the away win branch has no
                // shake.
                iTween.ShakePosition(mainCamera.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.8f));
                StartCoroutine(DoTypeWriterEffect(message, "You Win!!!", 0.25f, 0.05f));
            }
            else if (matchStats.lose == 1)
            {
                Singleton<AudioManager>.Instance.playSFX(gameObject, hit);

                awayWinCrest.transform.localScale = Vector3.one * 10;
                iTween.ScaleTo(awayWinCrest.gameObject, iTween.Hash("scale", Vector3.one, "delay", 0.25f, "time", 0.5f, "oncomplete", "ShowMatchSummary", "oncompletetarget", gameObject));
                StartCoroutine(DoTypeWriterEffect(message, "You Lose!!!", 0.25f, 0.05f));
            }
            else if (matchStats.draw == 1)
            {
                StartCoroutine(DoTypeWriterEffect(message, "It's a draw...", 0.25f, 0.05f));
                Invoke("ShowMatchSummary", 0.25f);
            }
        }
        else
        {
            if (matchStats.win == 1)
            {
                awayWinCrest.transform.localScale = Vector3.one * 10;
                iTween.ScaleTo(awayWinCrest.gameObject, iTween.Hash("scale", Vector3.one, "delay", 0.25f, "time", 0.5f, "oncomplete", "ShowMatchSummary", "oncompletetarget", gameObject));
                StartCoroutine(DoTypeWriterEffect(message, "You Win!!!", 0.25f, 0.05f));
            }
            else if (matchStats.lose == 1)
            {
                homeWinCrest.transform.localScale = Vector3.one * 10;
                iTween.ScaleTo(homeWinCrest.gameObject, iTween.Hash("scale", Vector3.one, "delay", 0.25f, "time", 0.5f, "oncomplete", "ShowMatchSummary", "oncompletetarget", gameObject));
                StartCoroutine(DoTypeWriterEffect(message, "You Lose!!!", 0.25f, 0.05f));
            }
            else if (matchStats.draw == 1)
            {
                StartCoroutine(DoTypeWriterEffect(message, "It's a draw...", 0.25f, 0.05f));
                Invoke("ShowMatchSummary", 0.25f);
            }

        }
    }

    /// <summary>
    /// Slides the summary panel from x 600 to -596 after a one-second delay, timed with the woosh,
    /// then builds the table in GenerateMatchSummary.
    /// </summary>
    void ShowMatchSummary()
    {
        Debug.Log("Showing Match Summary...");
        Invoke("PlayWoosh", 1f);

        iTween.ValueTo(matchSummaryPanel.gameObject, iTween.Hash("from", new Vector2(600f, matchSummaryPanel.anchoredPosition.y), "to", new Vector2(-596f, matchSummaryPanel.anchoredPosition.y), "delay", 1, "time", 1, "onupdatetarget", gameObject, "onupdate", "MoveSummaryPanel", "oncomplete", "GenerateMatchSummary", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Waits 3 seconds, counts up while spawning a coin sound per step, then grants the coins
    /// through StoreInventory.GiveItem. The chain goes on only when CoinsUpdateCompletedEvent
    /// arrives. With zero points, the XP and golden boot stages are skipped and FinishMatchOver
    /// runs at once.
    /// </summary>
    IEnumerator DoPointsCountUP(Text textui, int count)
    {
        if (totalPoints > 0)
        {
            // The counter advances in steps of twice the league index. For index 3 and 20 points
            // it shows 0, 6, 12, 18, then the count itself.
            int step = lm.getCurrentLeagueIndex(false) * 2;

            yield return new WaitForSeconds(3f);
            for (int i = 0; i <= count; i += step)
            {
                textui.text = i.ToString();

                GameObject go = ObjectPoolExtensions.Spawn(CoinSFX, transform.position, transform.rotation);

                yield return new WaitForSeconds(0.01f);
            }
            // The stepped loop usually stops short of count, so the exact total is written last.
            textui.text = count.ToString();

            Debug.Log("Inside DoPointsCountUp... Adding XP to team");
            StoreInventory.GiveItem("currency_coin", totalPoints);
            // Zeroed so the next GenerateMatchSummary starts its sum from nothing.
            totalPoints = 0;
        }
        else
        {
            FinishMatchOver();
        }

    }

    /// <summary>
    /// Same pattern as the coins, with a 0.2 s lead-in and 0.1 s per step; for league index 2 and
    /// 10 XP it shows 0, 4, 8, then 10. AddXP credits the team's current league, and the chain
    /// waits for XPUpdateCompletedEvent. Zero XP skips the golden boot stage and goes to
    /// FinishMatchOver.
    /// </summary>
    IEnumerator DoXPCountUP(Text textui, int count)
    {
        if (xpPoints > 0)
        {
            int step = lm.getCurrentLeagueIndex(false) * 2;

            Debug.LogError("Inside DoXPCountUp...");

            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i <= count; i += step)
            {
                textui.text = i.ToString();

                GameObject go = ObjectPoolExtensions.Spawn(XpSFX, transform.position, transform.rotation);

                yield return new WaitForSeconds(0.1f);
            }
            textui.text = count.ToString();

            Debug.LogError("Inside DoXPCountUp... Adding XP to team");
            myTeam.AddXP(xpPoints, myTeam.currentLeague);
            xpPoints = 0;
        }
        else
        {
            FinishMatchOver();
        }
    }

    /// <summary>
    /// Not a coroutine. The boot icon scales up from zero, where ResetPanel left it, over 0.5 s.
    /// The label then pops from ten times its size to normal after a 0.5 s delay, with a hit sound
    /// at the same moment. Boots are granted at once, before the animation ends, and the chain goes
    /// on in OnGBUpdateCompleted.
    /// </summary>
    void DoGoldenBootCountUP(Text textui, string text)
    {
        if (goldenBootPoints > 0)
        {
            textui.text = text;
            textui.transform.localScale = Vector3.one * 10;

            iTween.ScaleTo(goldenBoot.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f));
            Invoke("PlayHit", 0.5f);


            iTween.ScaleTo(textui.gameObject, iTween.Hash("scale", Vector3.one, "delay", 0.5, "time", 0.5f));

            StoreInventory.GiveItem("currency_boot", goldenBootPoints);
            goldenBootPoints = 0;
        }
        else
        {
            FinishMatchOver();
        }
    }


    /// <summary>
    /// Appends one character every deltaTime after the first delay, so the target text must start
    /// empty. A typing sound spawns on every other character, so the 10 characters of "You Win!!!"
    /// play 5 sounds.
    /// </summary>
    IEnumerator DoTypeWriterEffect(Text textui, string text, float delay = 0.25f, float deltaTime = 0.05f)
    {
        yield return new WaitForSeconds(delay);

        int count = 0;
        foreach(char a in text)
        {
            textui.text += a;
            if (count % 2 == 0)
            {
                GameObject go = ObjectPoolExtensions.Spawn(typewriterSFX, transform.position, transform.rotation);
            }
            count++;
            yield return new WaitForSeconds(deltaTime);
        }
    }

    void OnCoinsUpdateCompleted(CoinsUpdateCompletedEvent cuce)
    {
        Debug.Log("OnCoinsUpdateCompleted event received");
        PlayHeavyHit();

        // The XP count-up starts only after the coin grant reports completion through this event.
        StartCoroutine(DoXPCountUP(xpPts, xpPoints));
    }

    void OnXPUpdateCompleted(XPUpdateCompletedEvent xce)
    {
        Debug.Log("OnXpUpdateCompleted event received");

        // The label is built from goldenBootPoints before DoGoldenBootCountUP sets it to zero.
        DoGoldenBootCountUP(goldenBootsPts, "x " + goldenBootPoints.ToString());
    }

    void OnGBUpdateCompleted(GBUpdateCompletedEvent xce)
    {
        Debug.Log("OnGBUpdateCompleted event received");

        FinishMatchOver();
    }

    /// <summary>
    /// Reached from OnGBUpdateCompleted, or early from any reward stage whose value is zero. Kinds
    /// of competition not named in the switch go straight to the continue panel.
    /// </summary>
    void FinishMatchOver()
    {
        # region Handle specific competitions
        switch (gameController.kindCompetition)
        {
            case eKindCompetition.FRIENDLY:
                {
                    handleFriendlyMatchOver();
                    break;
                }
            case eKindCompetition.TOURNAMENT:
                {
                    handleTournamentMatchOver();
                    break;
                }
            case eKindCompetition.LEAGUE:
                {
                    handleLeagueMatchOver();
                    break;
                }
            case eKindCompetition.ESPORTS:
                {
                    handleESportsMatchOver();
                    break;
                }
        }
        #endregion

        // The continue panel pops from ten times its size to normal; its completion calls
        // ShowInterstitial by name.
        continuePanel.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(continuePanel.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "oncomplete", "ShowInterstitial", "oncompletetarget", gameObject));
        Invoke("PlayHeavyHit", 0.5f);

        // Must follow the handlers above, which read score_home, score_away and playerIsHome.
        // Their typewriter messages are already built as strings, so resetting now does not change
        // text still being typed.
        gameController.ResetGame();
    }

    /// <summary>
    /// Completion target of the continue-panel tween; its body is empty, so the chain ends here.
    /// </summary>
    void ShowInterstitial()
    {
    }
}
