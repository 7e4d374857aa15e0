using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The offline cup's persisted state: the league it is played in, its AI contenders in the drawn
/// order, the index of the next one and the player's wins so far.
/// </summary>
public class Tournament
{
	public bool isStarted;
	public int leagueLevel;
	public List<string> contenders;
	public int nextContender;
	public List<MatchResult> matchResults;

	public Tournament()
	{
		LoadTournamentData();
	}

	/// <summary>
	/// Past the first half of the draw the cup's matches are played away, as a league's second
	/// round is; a cup that is over has no round going.
	/// </summary>
	public bool isFirstRoundOfMatchesOver()
	{
		return isStarted && nextContender * 2 > contenders.Count;
	}

	/// <summary>
	/// A new cup over the AI teams of the league, in a drawn order.
	/// </summary>
	/// <param name="level">local = 1, state = 2, continental = 3, international = 4</param>
	public void Register(int level)
	{
		isStarted = true;
		leagueLevel = level;
		nextContender = 0;
		contenders = GameManager.teams[level - 1].OrderBy(a => Random.value).ToList<string>();
		matchResults = new List<MatchResult>();

		SaveTournamentData();
	}

	/// <summary>
	/// Save tournament data to PlayerPrefs.
	/// </summary>
	public void SaveTournamentData()
	{
		JSONObject tournamentModel = new JSONObject(JSONObject.Type.OBJECT);

		tournamentModel.AddField("isStarted", isStarted);
		tournamentModel.AddField("leagueLevel", leagueLevel);
		tournamentModel.AddField("nextContender", nextContender);

		JSONObject contendersObj = new JSONObject(JSONObject.Type.ARRAY);

		foreach (string t in contenders)
		{
			contendersObj.Add(t);
		}

		JSONObject matchResultsArray = new JSONObject(JSONObject.Type.ARRAY);

		foreach (MatchResult mr in matchResults)
		{
			matchResultsArray.Add(mr.ToJSON());
		}

		tournamentModel.AddField("contenders", contendersObj);
		tournamentModel.AddField("matchResults", matchResultsArray);

		PlayerPrefs.SetString("tournamentData", tournamentModel.print(false));
	}

	public void LoadTournamentData()
	{
		JSONObject tournamentModel = new JSONObject(PlayerPrefs.GetString("tournamentData"));

		contenders = new List<string>();
		matchResults = new List<MatchResult>();

		// Without a save no cup has been played, and the next PlayTournament registers one.
		if (tournamentModel.HasField("contenders"))
		{
			isStarted = tournamentModel["isStarted"].b;
			leagueLevel = (int)tournamentModel["leagueLevel"].n;
			nextContender = (int)tournamentModel["nextContender"].n;

			foreach (JSONObject t in tournamentModel["contenders"].list)
			{
				contenders.Add(t.str);
			}

			foreach (JSONObject mr in tournamentModel["matchResults"].list)
			{
				matchResults.Add(MatchResult.FromJSON(mr));
			}
		}
	}
}
