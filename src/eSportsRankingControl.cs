/*
 * Shows a tournament's leaderboard for one day, using a cache shared with GameManager and
 * refreshing from the server when needed. LoadPanel resets the date to now, opens the ranking
 * animation and calls FetchTournamentLeaderboard, which either draws from the cache or starts a
 * server coroutine. Server results arrive as TLBUpdateReceivedEvent, are stored in the cache along
 * with the fetch time, and are drawn by PopulateLeaderboard. Today's board goes stale after 300
 * seconds, while a past day is served from the cache once loaded. The date buttons move one day at
 * a time and never go past today.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(AudioSource))]
public class eSportsRankingControl : MonoBehaviour
{
    public GameObject rowTemplate;
    public GameObject rowMessage;
    public RectTransform rankingTable;
    public Text ranking, dateIndicator;
    public HorizontalScrollSnap tournamentScrollSnap;
    /// <summary>
    /// Holds the same dictionary object as GameManager.leaderboardCache, so its entries outlive
    /// this component; keys come from CreateLBKey.
    /// </summary>
    private Dictionary<string, JSONObject> lbcache;
    /// <summary>
    /// Local to this component and records when each key was last fetched. A fresh component has no
    /// timestamps, so today's board is fetched again the first time even if it is already in
    /// lbcache.
    /// </summary>
    private Dictionary<string, DateTime> timeStamps;
    private eTournamentManager etm;
    private int currTournamentIndex;
    /// <summary>
    /// The day currently shown; LoadPanel and the date-stepping methods change it.
    /// </summary>
    private DateTime date;
    public Animator panelAnimator;
    int rankingOpenAnimHash;
    string rankingOpenParamName = "rankingOpen";

    public AudioClip rollover;
    private int _playerCount;

    // Use this for initialization
    void Awake()
    {
        GameManager gm = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
        lbcache = gm.leaderboardCache;
        timeStamps = new Dictionary<string, DateTime>();
        date = System.DateTime.Now;

        rankingOpenAnimHash = Animator.StringToHash(rankingOpenParamName);
    }

    void OnEnable()
    {
        if (etm == null)
        {
            etm = GameObject.FindWithTag(Tags.GameManager).GetComponent<eTournamentManager>();
        }

        // Only the panel at sibling index 1 loads its leaderboard on enable.
        int currPanelIndex = this.transform.GetSiblingIndex();
        if (currPanelIndex == 1)
        {
            LoadPanel();
        }

        Events.instance.AddListener<TLBUpdateReceivedEvent>(OnLBTournamentDataReceived);
    }

    void OnDisable()
    {
        Events.instance.RemoveListener<TLBUpdateReceivedEvent>(OnLBTournamentDataReceived);
    }

    public void LoadPanel()
    {
        date = DateTime.Now;
        ClearRankingTable();
        panelAnimator.SetBool(rankingOpenAnimHash, true);
        FetchTournamentLeaderboard(date);
    }

    void FetchTournamentLeaderboard(DateTime _dateTime, bool forceUpdate = false)
    {
        // The default DateTime means "never fetched", and TryGetValue leaves that value when the
        // key is missing.
        DateTime timeStamp = new DateTime();
        eTournament tournament = etm.currTournament;

        // Without a current tournament, this falls back to the tournament on the scroll snap's
        // current page, which assumes the pages line up with etm.tournaments.
        if (tournament == null && tournamentScrollSnap != null)
        {
            tournament = etm.tournaments[tournamentScrollSnap.CurrentPage];
        }

        // The key is the tournament id, an underscore and the date as yyyy-MM-dd, so every time on
        // the same day maps to one key.
        string lbKey = eSportsRankingControl.CreateLBKey(tournament.id, _dateTime);

        timeStamps.TryGetValue(lbKey, out timeStamp);

        if (timeStamps.ContainsKey(lbKey))
        {
            Debug.Log("Timestamp found...");
        }

        Debug.Log("TimeStamp: " + timeStamp.ToString());

        // get today's leaderboard from the server
        if (_dateTime.Date.CompareTo(DateTime.Today) == 0)
        {
            // Today's board is fetched again when it has never been fetched, when the last fetch
            // is older than 300 seconds, or when forced. For example, a fetch 200 seconds ago
            // serves the cache, while one 301 seconds ago starts a new request.
            if (timeStamp.CompareTo(new DateTime()) == 0 || ((System.DateTime.Now - timeStamp).TotalSeconds > 300 || forceUpdate))
            {
                // The coroutine returns nothing here; its result comes back through
                // OnLBTournamentDataReceived.
                StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.TournamentLeaderboard(_dateTime, tournament.id));                
            }
            else
            {
                // A recent timestamp with no matching cache entry still leads to a server fetch.
                if (lbcache.ContainsKey(lbKey))
                {
                    JSONObject cachedLB = new JSONObject();

                    if (lbcache.TryGetValue(lbKey, out cachedLB))
                    {
                        PopulateLeaderboard(cachedLB, _dateTime);
                    }
                }
                else
                {
                    StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.TournamentLeaderboard(_dateTime, tournament.id));
                }
            }
         
        }
        else
        {
            // for prev days data, get cache or new data from server if it's not in the cache
            if (lbcache.ContainsKey(lbKey))
            {
                JSONObject cachedLB = new JSONObject();

                if (lbcache.TryGetValue(lbKey, out cachedLB))
                {
                    PopulateLeaderboard(cachedLB, _dateTime);
                }
            }
            else
            {
                StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.TournamentLeaderboard(_dateTime, tournament.id));
            }
        } 
        
    }

    void PopulateLeaderboard(JSONObject result, DateTime dateTime)
    {
        Debug.Log(result.print(false));
        // Clearing also blanks the ranking label, which stays empty unless the player's own name
        // appears in the list.
        ClearRankingTable();
        dateIndicator.text = dateTime.ToString("d MMMM, yyyy");
        iTween.RotateFrom(dateIndicator.gameObject, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 2f, "delay", 0.2f, "ignoretimescale", false));
        // Each element needs "name", "rank" and "score" fields.
        List<JSONObject> leaderboard = result["leaderboard"].list;
        // Staggers the flip-in animations: row n starts after (n-1)*0.2 seconds, so the fifth row
        // starts at 0.8 seconds.
        int delay = 1;

        foreach (JSONObject player in leaderboard)
        {
            GameObject gbr = Instantiate(rowTemplate);
            eLeaderboardRow rowControl = gbr.GetComponent<eLeaderboardRow>();
            string playerNameString = player["name"].str;
            // The rank arrives as a float and the cast truncates it.
            int rank = (int)player["rank"].f;
            // The "n0" format adds group separators and rounds away decimals, so 12345.6 becomes
            // "12,346" in an English culture.
            rowControl.populateRow(rank.ToString(), playerNameString, string.Format("{0:n0}", player["score"].f));
            gbr.transform.SetParent(rankingTable, false);
            // Rows are matched by name. If several rows match, each one is highlighted and the
            // ranking label shows the last match's rank.
            if (playerNameString == UserProfile.GetUserName()) // highlight player
            {
                ranking.text = GetRankingString(rank);
                iTween.RotateFrom(ranking.gameObject, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 2f, "delay", 0.2f, "ignoretimescale", false));
                Text[] rowFields = rowControl.getTextFields();
                for (int j = 0; j < rowFields.Length; j++)
                {
                    // Expects an Outline component on each of the three Text fields.
                    rowFields[j].color = new Color32(250, 175, 0, 255);
                    rowFields[j].GetComponent<Outline>().enabled = true;
                }
            }
            iTween.RotateFrom(gbr, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 5f, "delay", (delay - 1) * 0.2f, "ignoretimescale", false));
            delay++;
        }

        // When the leaderboard is empty, the loop adds nothing and a message row takes its place.
        if (leaderboard.Count <= 0)
        {
            GameObject emptyLeaderboardMessage = Instantiate(rowMessage);
            eLeaderboardRowDefault leaderboardControl = emptyLeaderboardMessage.GetComponent<eLeaderboardRowDefault>();
            leaderboardControl.SetMessage("There are no scores on the leadeboard at this time...");
            emptyLeaderboardMessage.transform.SetParent(rankingTable, false);
            iTween.RotateFrom(emptyLeaderboardMessage, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 5f, "delay", 1.2f, "ignoretimescale", false));
        }
    }

    private void OnLBTournamentDataReceived(TLBUpdateReceivedEvent tlbURE)
    {
        string status = tlbURE.response["status"].str;

        if (status == "success")
        {
            Debug.Log("Tournament LB data received...");
            string lbKey = eSportsRankingControl.CreateLBKey(tlbURE.tournamentId, tlbURE.date);

            // Dictionary.Add throws on an existing key, so any older entry and its timestamp are
            // removed first.
            if (lbcache != null && lbcache.ContainsKey(lbKey))
            {
                lbcache.Remove(lbKey);
                timeStamps.Remove(lbKey);
            }

            lbcache.Add(lbKey, tlbURE.response);

            if (timeStamps.ContainsKey(lbKey))
            {
                timeStamps.Remove(lbKey);
            }
            // This is the fetch time that the 300-second check in FetchTournamentLeaderboard
            // compares against.
            timeStamps.Add(lbKey, System.DateTime.Now);
            // Draws using the date carried by the event, not this.date.
            PopulateLeaderboard(tlbURE.response, tlbURE.date);
        }
        else
        {
            // On failure, the table shows the server's "message" text in place of rows, under the
            // requested date.
            ClearRankingTable();
            dateIndicator.text = tlbURE.date.ToString("d MMMM, yyyy");
            iTween.RotateFrom(dateIndicator.gameObject, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 2f, "delay", 0.2f, "ignoretimescale", false));
            GameObject emptyLeaderboardMessage = Instantiate(rowMessage);
            eLeaderboardRowDefault leaderboardControl = emptyLeaderboardMessage.GetComponent<eLeaderboardRowDefault>();
            leaderboardControl.SetMessage(tlbURE.response["message"].str);
            emptyLeaderboardMessage.transform.SetParent(rankingTable, false);
            iTween.RotateFrom(emptyLeaderboardMessage, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", 5f, "delay", 1.2f, "ignoretimescale", false));
        }
    }

    public static string CreateLBKey(string tournamentId, DateTime date)
    {
        return tournamentId + "_" + date.ToString("yyyy-MM-dd");
    }

    void ClearRankingTable()
    {
        // Clearing the table also empties the date and ranking labels.
        dateIndicator.text = string.Empty;
        ranking.text = string.Empty;
        int totalRows = rankingTable.childCount;

        for (int i = totalRows - 1; i >= 0; i--)
        {
            Destroy(rankingTable.GetChild(i).gameObject);
        }
    }

    string GetRankingString(int rankNum)
    {
        // Picks the ordinal suffix from the last two digits, with a tens digit of 1 forcing "th".
        // For example, 21 gives "21st", 112 gives "112th" and 13 gives "13th".
        int firstDigit = (rankNum % 10);
        int secondDigit = (rankNum / 10) % 10;

        string rankingStr = string.Empty;

        switch (firstDigit)
        {
            case 1:
                if (secondDigit == 1)
                {
                    rankingStr = "th";
                }
                else
                {
                    rankingStr = "st";
                }
                break;
            case 2:
                if (secondDigit == 1)
                {
                    rankingStr = "th";
                }
                else
                {
                    rankingStr = "nd";
                }
                break;
            case 3:
                if (secondDigit == 1)
                {
                    rankingStr = "th";
                }
                else
                {
                    rankingStr = "rd";
                }
                break;
            default:
                rankingStr = "th";
                break;
        }
        return rankNum + rankingStr;
    }

    public void FetchNextScores()
    {

    }

    public void FetchPrevScores()
    {

    }

    public void FetchScoresOnNextDate()
    {
        // Rebuilding from year, month and day drops the time of day. When the shown date is
        // already today, the next day is after today, so nothing happens.
        DateTime nextDate = new DateTime(this.date.Year, this.date.Month, this.date.Day);
        nextDate = nextDate.AddDays(1);
        if (nextDate.Date.CompareTo(DateTime.Today) <= 0) // don't go beyond today
        {
            this.date = nextDate;
            FetchTournamentLeaderboard(date, true);
        }
    }

    public void FetchScoresOnPrevDate()
    {
        // There is no lower bound. Forcing only matters for today's board, so past days still come
        // from the cache once loaded.
        DateTime nextDate = new DateTime(this.date.Year, this.date.Month, this.date.Day);
        nextDate = nextDate.AddDays(-1);
        this.date = nextDate;
        FetchTournamentLeaderboard(date, true);
    }

    private void PlayRollover()
    {
        Singleton<AudioManager>.Instance.playSFX(this.gameObject, rollover);
    }
}
