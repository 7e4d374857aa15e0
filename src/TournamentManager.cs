using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offline cup of the team's league: the player meets its AI teams one after another, moves on
/// with each win and is out on a loss or a draw; beating the last one wins the cup's trophy. It
/// also fills the cup panel.
/// </summary>
public class TournamentManager : MonoBehaviour
{
	public Tournament tournament;

	// The cup panel's next contender, its progress and its Play button.
	public Text contenderText;
	public Text progressText;
	public Button playButton;

	private ScreenManager sm;
	private LeagueManager lm;

	void Awake()
	{
		// Never null: the loading panel reads it in league matches too.
		tournament = new Tournament();
	}

	void Start()
	{
		sm = GetComponent<ScreenManager>();
		lm = GetComponent<LeagueManager>();
		ShowNextContender();
	}

	public void RegisterNewTournament()
	{
		tournament.Register(Singleton<MyTeam>.Instance.currentLeague);
		ShowNextContender();
	}

	/// <summary>
	/// The cup panel's Play: the next contender becomes the AI team again, as another match may
	/// have changed it, and the match intro opens.
	/// </summary>
	public void PlayNextMatch()
	{
		ShowNextContender();
		sm.ShowMatchIntro();
	}

	/// <summary>
	/// Called by the match-over panel after a win, with the player's score first.
	/// </summary>
	public void MoveToNextContender(int playerScore, int opponentScore)
	{
		MyTeam myTeam = Singleton<MyTeam>.Instance;

		tournament.matchResults.Add(new MatchResult(myTeam.teamName, playerScore,
			tournament.contenders[tournament.nextContender], opponentScore));
		tournament.nextContender++;

		// Beating the last contender wins the cup.
		if (tournament.nextContender == tournament.contenders.Count)
		{
			tournament.isStarted = false;
			myTeam.AddTrophy(new Trophy(lm.leagues[tournament.leagueLevel - 1].name + " Cup", TROPYTYPE.TOURNAMENT,
				tournament.leagueLevel, 0.5f));
		}

		tournament.SaveTournamentData();
		ShowNextContender();
	}

	/// <summary>
	/// The cup is over; the next PlayTournament registers a new one.
	/// </summary>
	public void EndTournament()
	{
		tournament.isStarted = false;
		tournament.SaveTournamentData();
		ShowNextContender();
	}

	/// <summary>
	/// Puts the next contender in "AI", which the match intro and the loading panel read, and shows
	/// it with the cup's progress on the cup panel; a cup that is over shows how it ended.
	/// </summary>
	void ShowNextContender()
	{
		if (tournament.isStarted)
		{
			string contender = tournament.contenders[tournament.nextContender];
			PlayerPrefs.SetString("AI", contender);
			contenderText.text = contender;
			progressText.text = "Match " + (tournament.nextContender + 1) + " of " + tournament.contenders.Count;
		}
		else
		{
			contenderText.text = string.Empty;
			progressText.text = tournament.contenders.Count > 0 && tournament.nextContender == tournament.contenders.Count
				? "Cup won!" : "Out of the cup";
		}

		playButton.interactable = tournament.isStarted;
	}
}
