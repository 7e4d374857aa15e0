// Plain stand-in for the game's server, its accounts: players signed in by their Facebook id, each
// with a referral code and a wallet of credits and tickets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public class User
	{
		public string Name, Email = "", RefCode, Token;
		public int Credits, Tickets;
	}

	/// <summary>What a new player's wallet starts with.</summary>
	const int NewUserTickets = 3, NewUserCredits = 0;

	/// <summary>By Facebook id.</summary>
	readonly Dictionary<string, User> users = new Dictionary<string, User>();
	readonly Random random = new Random();

	void AddAccountRoutes()
	{
		routes["POST login"] = SignIn;
	}

	User AddUser(string facebookId, string name, int credits, int tickets)
	{
		const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		string refCode = new string(Enumerable.Range(0, 6).Select(i => letters[random.Next(letters.Length)]).ToArray());
		var user = new User { Name = name, RefCode = refCode, Credits = credits, Tickets = tickets };
		users[facebookId] = user;
		return user;
	}

	User UserOf(string authorization)
	{
		string token = (authorization ?? "").Replace("Bearer", "").Trim();
		return token.Length == 0 ? null : users.Values.FirstOrDefault(u => u.Token == token);
	}

	/// <summary>Signs in (a first sign-in opens the account) and answers with a new session token and the account.</summary>
	JsonObject SignIn(Request request)
	{
		string facebookId = (string)request.Body["facebookId"];
		if (string.IsNullOrEmpty(facebookId)) return Failed("Please sign in with Facebook");
		User user;
		if (!users.TryGetValue(facebookId, out user)) user = AddUser(facebookId, "", NewUserCredits, NewUserTickets);
		user.Name = (string)request.Body["name"] ?? user.Name;
		user.Token = Guid.NewGuid().ToString("N");
		var reply = Success();
		reply["token"] = user.Token;
		reply["user"] = new JsonObject
		{
			["name"] = user.Name, ["email"] = user.Email, ["refCode"] = user.RefCode, ["credits"] = user.Credits, ["tickets"] = user.Tickets,
		};
		return reply;
	}

	static JsonObject Wallet(User user)
	{
		return new JsonObject { ["credits"] = user.Credits, ["tickets"] = user.Tickets };
	}
}
