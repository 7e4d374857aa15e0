using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The client of the game's server. Each request is a coroutine that sends its request when it is
/// started, not when it is made, and raises its reply event. The server's base address is the
/// GAME_SERVER_URL setting, by default this machine.
/// </summary>
public class AlvaTecProfileManager : Singleton<AlvaTecProfileManager>
{
	private const string defaultServerUrl = "http://127.0.0.1:8765/";
	private const string noConnectionMessage = "Unable to reach the server, please check your internet connection and try again...";

	public static string serverUrl
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return string.IsNullOrEmpty(url) ? defaultServerUrl : url.TrimEnd('/') + "/";
		}
	}

	void Awake()
	{
		UserProfile.LoadData();
	}

	/// <summary>
	/// A GET without a body, else a POST of the body as JSON; both carry the session token.
	/// </summary>
	public WWW Request(string path, JSONObject body)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Authorization"] = "Bearer " + UserProfile.GetToken();
		byte[] postData = null;
		if (body != null)
		{
			headers["Content-Type"] = "application/json";
			postData = Encoding.UTF8.GetBytes(body.print(false));
		}
		return new WWW(serverUrl + path, postData, headers);
	}

	/// <summary>
	/// The server's reply; without one, a failure with a message that says so.
	/// </summary>
	public static JSONObject Reply(WWW www)
	{
		JSONObject response = new JSONObject(www.text);
		if (!response.HasField("status"))
		{
			Debug.LogError("Server request " + www.url + " failed: " + www.error);
			response = new JSONObject(JSONObject.Type.OBJECT);
			response.AddField("status", "failed");
			response.AddField("message", noConnectionMessage);
		}
		return response;
	}

	public void DoAfterFBLogin(Facebook.Unity.ILoginResult result)
	{
		StartCoroutine(SignIn(result));
	}

	IEnumerator SignIn(Facebook.Unity.ILoginResult result)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("facebookId", result.AccessToken.UserId);
		body.AddField("accessToken", result.AccessToken.TokenString);
		body.AddField("name", Convert.ToString(result.ResultDictionary["name"]));
		WWW www = Request("login", body);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			UserProfile.SetAccount(response["token"].str, response["user"]);
		}
		else
		{
			Debug.LogError("Sign-in refused: " + response["message"].str);
		}
	}

	/// <summary>
	/// One page of a league's board over a time window; only a reply with its rows is raised.
	/// </summary>
	public IEnumerator FetchLeaderboard(int offset, int limit, string startTime, string endTime, string leaderboardId, string range)
	{
		WWW www = Request("leaderboards?leaderboardId=" + Uri.EscapeDataString(leaderboardId) + "&start=" + Uri.EscapeDataString(startTime) + "&end=" + Uri.EscapeDataString(endTime) + "&offset=" + offset + "&limit=" + limit, null);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			Events.instance.Raise(new LBUpdateReceivedEvent { leaderboardId = leaderboardId, range = range, offset = offset, limit = limit, response = response });
		}
		else
		{
			Debug.LogError("Leaderboard not received: " + response["message"].str);
		}
	}

	/// <summary>
	/// The player's league score to that league's board; once the server has it, the boards shown
	/// are fetched again.
	/// </summary>
	public IEnumerator SubmitLeagueScore(string leaderboardId, int score)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("leaderboardId", leaderboardId);
		body.AddField("score", score);
		WWW www = Request("leaderboards/submit", body);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			LeaderboardController.isDirty = true;
		}
		else
		{
			Debug.LogError("League score not accepted: " + response["message"].str);
		}
	}

	public IEnumerator TournamentLeaderboard(DateTime date, string tournamentId)
	{
		WWW www = Request("tournaments/leaderboard?tournamentId=" + Uri.EscapeDataString(tournamentId) + "&date=" + date.ToString("yyyy-MM-dd"), null);
		yield return www;

		Events.instance.Raise(new TLBUpdateReceivedEvent { tournamentId = tournamentId, date = date, response = Reply(www) });
	}

	/// <summary>
	/// The server takes the pass's fee or refuses; on success the wallet it answers with is kept.
	/// </summary>
	public IEnumerator JoinTournament(string passType, string tournamentId)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("tournamentId", tournamentId);
		body.AddField("passType", passType);
		WWW www = Request("tournaments/join", body);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			UserProfile.SetWallet(response["wallet"]);
		}
		Events.instance.Raise(new JoinTournamentCompletedEvent { tournamentId = tournamentId, response = response });
	}

	public IEnumerator TournamentSubmit(string tournamentId, string entryId, int totalPoints, string statsJson)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("tournamentId", tournamentId);
		body.AddField("entryId", entryId);
		body.AddField("points", totalPoints);
		body.AddField("stats", statsJson);
		WWW www = Request("tournaments/submit", body);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			GameObject.FindWithTag(Tags.GameManager).GetComponent<eTournamentManager>().ScoreAccepted(entryId);
			Events.instance.Raise(new eTournamentScoreSubmittedEvent { tournamentId = tournamentId });
		}
		else
		{
			Debug.LogError("Score not accepted: " + response["message"].str);
		}
	}

	/// <summary>
	/// The server keeps the player's Paga link, the token Paga gave for the sign-in's code.
	/// </summary>
	public IEnumerator SavePagaAccessToken(string accessToken)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("accessToken", accessToken);
		WWW www = Request("paga/link", body);
		yield return www;

		Events.instance.Raise(new PagaLinkCompletedEvent { json = Reply(www) });
	}

	/// <summary>
	/// The server charges the linked Paga account; the item is the game's to give on success.
	/// </summary>
	public IEnumerator MakePurchaseWithPaga(int amount, string productCode, string currency, string refCode)
	{
		JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
		body.AddField("amount", amount);
		body.AddField("productCode", productCode);
		body.AddField("currency", currency);
		if (refCode != null)
		{
			body.AddField("refCode", refCode);
		}
		WWW www = Request("paga/pay", body);
		yield return www;

		Events.instance.Raise(new PayWithPagaCompletedEvent { json = Reply(www) });
	}

	/// <summary>
	/// A one-time token that opens Paga's page to fund the linked account.
	/// </summary>
	public IEnumerator GetOneTimeToken()
	{
		WWW www = Request("paga/one-time-token", null);
		yield return www;

		Events.instance.Raise(new PagaOneTimeTokenReceivedEvent { json = Reply(www) });
	}

	/// <summary>
	/// The wallet as the server holds it.
	/// </summary>
	public IEnumerator UpdateWalletBalance()
	{
		WWW www = Request("wallet", null);
		yield return www;

		JSONObject response = Reply(www);
		if (response["status"].str == "success")
		{
			UserProfile.SetWallet(response["wallet"]);
		}
		else
		{
			Debug.LogError("Wallet not updated: " + response["message"].str);
		}
	}
}
