/*
 * Shows the tournaments held by eTournamentManager as rows, or a single message row when the list
 * is empty or the fetch failed. On enable it subscribes to score-submitted and list-received
 * events and starts a new fetch if the manager's data is more than 300 seconds old. It builds the
 * table straight away only when this panel sits at sibling index 1. A successful list response
 * rebuilds the table after half a second, and a failure that carries a message replaces the rows
 * with that message. A score submitted for the current tournament rebuilds the table and keeps the
 * scroll snap on the same page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;

public class TournamentDetailsPanelControl : MonoBehaviour
{
    /// <summary>
    /// This is looked up on the first enable and then reused, so the other methods rely on OnEnable
    /// having run first.
    /// </summary>
    eTournamentManager etm;
    public GameObject rowTemplate;
    public RectTransform tournamentsTable;
    public GameObject noTournamentsTemplate;
    public RectTransform defaultPanel;
    public HorizontalScrollSnap tournamentScrollSnap;
    public Animator panelAnimator;
    /// <summary>
    /// Computed once in Start; LoadPanel uses it to set the rankingOpen parameter to false.
    /// </summary>
    int rankingOpenAnimHash;
    string rankingOpenParamName = "rankingOpen";

    // Use this for initialization
    void Start()
    {
        rankingOpenAnimHash = Animator.StringToHash(rankingOpenParamName);
    }

    void OnDisable()
    {
        // Mirrors the subscriptions made in OnEnable, so a disabled panel stops reacting to these
        // events.
        Events.instance.RemoveListener<eTournamentScoreSubmittedEvent>(OnTournamentsScoreSubmitted);
        Events.instance.RemoveListener<eTournamentsListReceivedEvent>(OnTournamentsListReceived);
    }

    void OnEnable()
    {
        Events.instance.AddListener<eTournamentScoreSubmittedEvent>(OnTournamentsScoreSubmitted);
        Events.instance.AddListener<eTournamentsListReceivedEvent>(OnTournamentsListReceived);

        if (etm == null)
        {
            etm = GameObject.FindWithTag(Tags.GameManager).GetComponent<eTournamentManager>();
        }

        // Age of the manager's data: data stamped six minutes ago gives 360 seconds, which is over
        // 300, so a fetch starts and its result arrives through OnTournamentsListReceived.
        System.TimeSpan dateDiff = System.DateTime.Now - etm.tournamentDataTimeStamp;
        if (dateDiff.TotalSeconds > 300)
        {
            etm.FetchTournamentsList();
        }

        // Only the panel at sibling index 1 builds its table on enable; otherwise the table waits
        // for a list response or a score event.
        int currPanelIndex = this.transform.GetSiblingIndex();
        if (currPanelIndex == 1)
        {
            LoadTournaments();
        }
    }

    public void LoadTournaments()
    {
        ClearTournamentsTable();
        List<eTournament> tournaments = etm.tournaments;
        defaultPanel.gameObject.SetActive(false);

        // The branch order sets priority. Any tournaments win over an error message, the error
        // text shows only when the list is empty, and the plain empty template shows only when the
        // list is empty and the error message equals string.Empty.
        if (etm.tournaments.Count > 0)
        {
            foreach (eTournament tournament in tournaments)
            {
                GameObject tournamentPanel = Instantiate(rowTemplate);
                eTournamentPanel tPanelControl = tournamentPanel.GetComponent<eTournamentPanel>();

                // Takes the first entry whose tournamentId matches. With no match, populateRow
                // receives Find's default value.
                eTournamentEntry entry = etm.entries.Find((eTournamentEntry et) => { return et.tournamentId == tournament.id; });

                tPanelControl.populateRow(tournament, entry);
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position.
                tournamentPanel.transform.SetParent(tournamentsTable, false);
            }
        }
        else if (etm.fetchTournamentsErrorMsg != string.Empty)
        {
            GameObject messageTemplate = Instantiate(noTournamentsTemplate);
            eTournamentTemplate messageControl = messageTemplate.GetComponent<eTournamentTemplate>();
            messageControl.setMessage(etm.fetchTournamentsErrorMsg);
            messageTemplate.transform.SetParent(tournamentsTable, false);
        }
        else if (tournaments.Count <= 0)
        {
            GameObject messageTemplate = Instantiate(noTournamentsTemplate);
            messageTemplate.transform.SetParent(tournamentsTable, false);
        }
    }

    private void OnTournamentsScoreSubmitted(eTournamentScoreSubmittedEvent esse)
    {
        if (esse.tournamentId == etm.currTournament.id)
        {
            // The rebuild destroys and recreates every row, so the page index is saved first and
            // written back afterwards.
            int currentPos = tournamentScrollSnap.CurrentPage;
            LoadTournaments();
            tournamentScrollSnap.CurrentPage = currentPos;
        }
        
    }

    void ClearTournamentsTable()
    {
        int totalRows = tournamentsTable.childCount;

        // Removes children from the last one to the first. Destroy takes effect at the end of the
        // frame, so new rows added in the same frame sit beside the old ones until then.
        for (int i = totalRows - 1; i >= 0; i--)
        {
            Destroy(tournamentsTable.GetChild(i).gameObject);
        }
    }

    public void LoadPanel()
    {
        // Closes the ranking view by setting rankingOpen to false.
        panelAnimator.SetBool(rankingOpenAnimHash, false);
    }

    private void OnTournamentsListReceived(eTournamentsListReceivedEvent response)
    {
        JSONObject jsonResponse = response.json;
        // Only the exact status "success" counts; any other value goes to the failure branch.
        if (jsonResponse["status"].str == "success")
        {
            defaultPanel.gameObject.SetActive(false);
            // Invoke calls the method by name, so renaming LoadTournaments would silently stop
            // this call.
            this.Invoke("LoadTournaments", 0.5f); // allow first tournament data to be processed so that we can know if user is registered
        }
        else
        {
            // The message replaces the rows. A failure without a "message" field adds nothing.
            if (jsonResponse.HasField("message"))
            {
                ClearTournamentsTable();
                GameObject messageTemplate = Instantiate(noTournamentsTemplate);
                eTournamentTemplate messageControl = messageTemplate.GetComponent<eTournamentTemplate>();
                messageControl.setMessage(response.json["message"].str);
                messageTemplate.transform.SetParent(tournamentsTable, false);
            }
        }

    }
}
