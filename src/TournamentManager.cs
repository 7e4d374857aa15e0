using UnityEngine;

/// <summary>
/// The offline cup of the team's league.
/// </summary>
public class TournamentManager : MonoBehaviour
{
	public Tournament tournament = new Tournament();

	public void RegisterNewTournament()
	{
	}

	public void MoveToNextContender(int playerScore, int opponentScore)
	{
	}

	public void EndTournament()
	{
	}
}

public class Tournament
{
	public bool isStarted;

	public bool isFirstRoundOfMatchesOver()
	{
		return false;
	}
}
