using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The online tournaments and the player's entries in them. The entries and the current
/// tournament are saved under "eTournamentEntries", so a score the server has not yet accepted
/// (a dirty entry) is sent again after a restart.
/// </summary>
public class eTournamentManager : MonoBehaviour
{
	public eTournament currTournament;
	public eTournamentEntry currTournamentEntry;
	public List<eTournament> tournaments = new List<eTournament>();
	public List<eTournamentEntry> entries = new List<eTournamentEntry>();
	public DateTime tournamentDataTimeStamp = DateTime.MinValue;
	public string fetchTournamentsErrorMsg = string.Empty;

	private string currTournamentId = string.Empty;

	void Awake()
	{
		LoadEntries();
	}

	public void FetchTournamentsList()
	{
		StartCoroutine(FetchTournaments());
	}

	IEnumerator FetchTournaments()
	{
		WWW www = Singleton<AlvaTecProfileManager>.Instance.Request("tournaments", null);
		yield return www;

		JSONObject response = AlvaTecProfileManager.Reply(www);
		if (response["status"].str == "success")
		{
			tournaments = new List<eTournament>();
			foreach (JSONObject tournamentJson in response["tournaments"].list)
			{
				tournaments.Add(eTournament.FromJSON(tournamentJson));
			}
			if (currTournament == null)
			{
				currTournament = tournaments.Find((eTournament t) => { return t.id == currTournamentId; });
			}
			tournamentDataTimeStamp = DateTime.Now;
			fetchTournamentsErrorMsg = string.Empty;
		}
		else
		{
			fetchTournamentsErrorMsg = response["message"].str;
		}
		Events.instance.Raise(new eTournamentsListReceivedEvent { json = response });
	}

	/// <summary>
	/// Keeps the entry the server made on joining and makes it the one being played.
	/// </summary>
	public void AddEntry(JSONObject entryJson, eTournament tournament)
	{
		eTournamentEntry entry = eTournamentEntry.FromJSON(entryJson);
		if (entry.opponentsList.Count == 0)
		{
			entry.GenerateOpponentsList(tournament);
		}
		entries.RemoveAll((eTournamentEntry e) => { return e.tournamentId == entry.tournamentId; });
		entries.Add(entry);
		currTournament = tournament;
		currTournamentEntry = entry;
		SaveEntries();
	}

	public void MatchStarted()
	{
		currTournamentEntry.inPlay = true;
		SaveEntries();
	}

	/// <summary>
	/// The match's opponent is behind the player whatever the result, so the next match moves on.
	/// </summary>
	public void MatchEnded()
	{
		currTournamentEntry.inPlay = false;
		currTournamentEntry.nextMatch += 1;
		SaveEntries();
	}

	public void UpdateTournamentStats(MatchStats matchStats)
	{
		currTournamentEntry.UpdateTournamentStats(matchStats);
		currTournamentEntry.dirty = true;
		SaveEntries();
		currTournamentEntry.SubmitScore();
	}

	/// <summary>
	/// After a win. Beating the last opponent finishes the run.
	/// </summary>
	public void MoveToNextContender(int playerScore, int opponentScore)
	{
		if (currTournamentEntry.nextMatch >= currTournamentEntry.opponentsList.Count)
		{
			EndTournament();
		}
	}

	/// <summary>
	/// Ends the run. An all day pass ("season") starts again from the first opponent; any other
	/// pass is used up, and its entry goes once the server has its score.
	/// </summary>
	public void EndTournament()
	{
		if (currTournamentEntry.passType == "season")
		{
			currTournamentEntry.nextMatch = 0;
		}
		else
		{
			currTournamentEntry.isOpen = false;
			currTournamentEntry.close = DateTime.Now;
			currTournamentEntry = null;
		}
		SaveEntries();
	}

	/// <summary>
	/// The server has the entry's score: it is clean again, and a used-up entry is dropped.
	/// </summary>
	public void ScoreAccepted(string entryId)
	{
		eTournamentEntry entry = entries.Find((eTournamentEntry e) => { return e.id == entryId; });
		if (entry != null)
		{
			entry.dirty = false;
			if (!entry.isOpen)
			{
				entries.Remove(entry);
			}
			SaveEntries();
		}
	}

	void SaveEntries()
	{
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		if (currTournament != null)
		{
			currTournamentId = currTournament.id;
		}
		data.AddField("currTournament", currTournamentId);
		JSONObject entriesJson = new JSONObject(JSONObject.Type.ARRAY);
		foreach (eTournamentEntry entry in entries)
		{
			entriesJson.Add(entry.ToJSON());
		}
		data.AddField("entries", entriesJson);
		PlayerPrefs.SetString("eTournamentEntries", data.print(false));
	}

	void LoadEntries()
	{
		JSONObject data = new JSONObject(PlayerPrefs.GetString("eTournamentEntries"));
		if (data.HasField("entries"))
		{
			currTournamentId = data["currTournament"].str;
			foreach (JSONObject entryJson in data["entries"].list)
			{
				entries.Add(eTournamentEntry.FromJSON(entryJson));
			}
		}
	}
}
