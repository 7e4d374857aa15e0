using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The client of the game's server.
/// </summary>
public class AlvaTecProfileManager : Singleton<AlvaTecProfileManager>
{
	public void DoAfterFBLogin(Facebook.Unity.ILoginResult result)
	{
	}

	public IEnumerator FetchLeaderboard(int offset, int limit, string startTime, string endTime, string leaderboardId, string range)
	{
		yield break;
	}

	public IEnumerator TournamentLeaderboard(DateTime date, string tournamentId)
	{
		yield break;
	}

	public IEnumerator JoinTournament(string passType, string tournamentId)
	{
		yield break;
	}

	public IEnumerator TournamentSubmit(string tournamentId, string entryId, int totalPoints, string statsJson)
	{
		yield break;
	}

	public IEnumerator SavePagaAccessToken(string accessToken)
	{
		yield break;
	}

	public IEnumerator MakePurchaseWithPaga(int amount, string productCode, string currency, string refCode)
	{
		yield break;
	}

	public IEnumerator GetOneTimeToken()
	{
		yield break;
	}

	public IEnumerator UpdateWalletBalance()
	{
		yield break;
	}
}
