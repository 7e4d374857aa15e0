/*
 * Plays the lead-in to the player's next tournament match. On enable it rebuilds the opponent list
 * in reverse order with staggered flip-in animations and rollover sounds, and stores the next
 * opponent's name in PlayerPrefs under "AI". After one second it slides the player panel to that
 * opponent's row and then zooms in the versus symbol. OnDisable sets the versus symbol's scale to
 * zero, so it stays hidden until the next zoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class eTournamentPaneControl : MonoBehaviour
{
    public Text teamName;
    public RectTransform playerPanel, versusSymbol, opponents;
    public int scrollDelay = 2;
    eTournamentManager etm;
    Camera mainCamera;
    public GameObject listItemTemplate;
    public AudioClip hit;
    public AudioClip rollover;

    void OnDisable()
    {
        versusSymbol.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        Debug.Log("eTournament Pane Enabled");
        ClearOpponentsTable();
        GameObject gameManagerObject = GameObject.FindWithTag(Tags.GameManager);
        etm = gameManagerObject.GetComponent<eTournamentManager>();
        teamName.text = Singleton<MyTeam>.Instance.teamName;

        // The list is copied before Reverse so the entry's own opponentsList keeps its order.
        System.Collections.Generic.List<string> opponentsList = new System.Collections.Generic.List<string>(etm.currTournamentEntry.opponentsList);
        opponentsList.Reverse();
        int row = 0;
        GameObject opponent = null;
        foreach (string team in opponentsList)
        {
            opponent = Instantiate(listItemTemplate);
            opponent.GetComponent<Text>().text = team;
            opponent.transform.SetParent(opponents.transform, false);
            // Row n flips in after n*0.2 seconds, and its rollover sound is scheduled for the same
            // moment.
            iTween.RotateFrom(opponent, iTween.Hash("rotation", new Vector3(90, 0, 0), "easetype", iTween.EaseType.easeOutBack, "time", 5f, "delay", row * 0.2f, "ignoretimescale", false));
            Invoke("PlayRollover", row * 0.2f);
            row++;
        }

        // nextMatch indexes the unreversed list, so this stores the name of the upcoming opponent.
        PlayerPrefs.SetString("AI", etm.currTournamentEntry.opponentsList[etm.currTournamentEntry.nextMatch]);

        // Start the zoom and tween
        Invoke("ScrollToNextOpponent", 1f);
    }

    void ClearOpponentsTable()
    {
        int totalRows = opponents.childCount;

        for (int i = totalRows - 1; i >= 0; i--)
        {
            Destroy(opponents.GetChild(i).gameObject);
        }
    }

    void ScrollToNextOpponent()
    {
        // Because the rows were added in reverse, the child index is count - nextMatch - 1. For
        // example, with 4 opponents and nextMatch 1 this picks child 2, which shows
        // opponentsList[1].
        RectTransform nextOpponent = (RectTransform)opponents.transform.GetChild(opponents.transform.childCount - etm.currTournamentEntry.nextMatch - 1);

        // Tweens the panel to the row's y plus 40 over 2 seconds. iTween calls MovePlayerPanel and
        // ZoomInVersus by name, so those methods must stay public under these names.
        iTween.ValueTo(playerPanel.gameObject,
                    iTween.Hash("from", playerPanel.anchoredPosition,
                    "to", new Vector2(playerPanel.anchoredPosition.x, (nextOpponent.anchoredPosition.y + 40)),
                    "time", 2f,
                    "onupdatetarget", this.gameObject,
                    "onupdate", "MovePlayerPanel",
                    "oncomplete", "ZoomInVersus",
                    "oncompletetarget", this.gameObject));
    }

    public void ZoomInVersus()
    {
        // The symbol starts at ten times its size and shrinks to normal in 0.5 seconds while the
        // hit sound plays.
        versusSymbol.localScale = Vector3.one * 10;
        Singleton<AudioManager>.Instance.playSFX(this.gameObject, hit);
        iTween.ScaleTo(versusSymbol.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f));
    }

    public void MovePlayerPanel(Vector2 position)
    {
        playerPanel.anchoredPosition = position;
    }

    private void PlayRollover()
    {
        Singleton<AudioManager>.Instance.playSFX(this.gameObject, rollover);
    }

    void playClip(AudioClip audioClip)
    {
        // Swaps the clip only when it differs and then restarts playback; nothing happens without
        // an AudioSource.
        AudioSource narrationSpeaker = this.GetComponent<AudioSource>();

        if (narrationSpeaker != null)
        {
            if (narrationSpeaker.clip != audioClip)
            {
                narrationSpeaker.clip = audioClip;
            }
            narrationSpeaker.Play();
        }
    }
}
