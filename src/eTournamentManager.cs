using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The online tournaments and the player's entries in them.
/// </summary>
public class eTournamentManager : MonoBehaviour
{
	public eTournament currTournament;
	public eTournamentEntry currTournamentEntry;
	public List<eTournament> tournaments = new List<eTournament>();
	public List<eTournamentEntry> entries = new List<eTournamentEntry>();
	public DateTime tournamentDataTimeStamp = DateTime.MinValue;
	public string fetchTournamentsErrorMsg = string.Empty;

	public void FetchTournamentsList()
	{
	}

	public void AddEntry(JSONObject entryJson, eTournament tournament)
	{
	}

	public void MatchStarted()
	{
	}

	public void MatchEnded()
	{
	}

	public void UpdateTournamentStats(MatchStats matchStats)
	{
	}

	public void MoveToNextContender(int playerScore, int opponentScore)
	{
	}

	public void EndTournament()
	{
	}
}
