// Plain stand-in for the game's server, its online tournaments: two tournaments relative to today
// (a daily one and one over a range of days), entries that take their fee from the wallet or are
// refused, the submitted scores, and each tournament's ranking for a day. A few other players hold
// scores so that a ranking has rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public class Tournament
	{
		public string Id, Name, Description, Type;
		public int EntryLevel, TicketsFee, CreditsFee, SeasonFee, Prize, StartTime, EndTime, OpponentCount;
		public DateTime Start, End;
	}

	public class Entry
	{
		public string Id, TournamentId, PassType;
		public User User;
		public int Count;
		public DateTime Opened;
	}

	public class Score
	{
		public User User;
		public string TournamentId, Stats;
		public int Points;
		public DateTime Day;
	}

	readonly List<Tournament> tournaments = new List<Tournament>();
	readonly List<Entry> entries = new List<Entry>();
	readonly List<Score> scores = new List<Score>();

	void AddTournamentRoutes()
	{
		routes["GET tournaments"] = ListTournaments;
		routes["POST tournaments/join"] = Join;
		routes["POST tournaments/submit"] = Submit;
		routes["GET tournaments/leaderboard"] = Ranking;

		DateTime today = DateTime.Today;
		tournaments.Add(new Tournament
		{
			Id = "daily-cup", Name = "Daily Street Cup", Description = "Beat three Local sides in a row, every day.", Type = "daily",
			EntryLevel = 1, TicketsFee = 2, CreditsFee = 50, SeasonFee = 120, Prize = 10000, Start = today.AddDays(-30), OpponentCount = 3,
		});
		tournaments.Add(new Tournament
		{
			Id = "state-masters", Name = "State Masters", Description = "Five State sides, open for six days.", Type = "range",
			EntryLevel = 2, TicketsFee = 5, CreditsFee = 200, SeasonFee = 500, Prize = 50000, Start = today.AddDays(-2), End = today.AddDays(3), EndTime = 20, OpponentCount = 5,
		});

		User ada = AddUser("ada", "Ada Obi", 500, 0), tunde = AddUser("tunde", "Tunde Bello", 20, 1), chidi = AddUser("chidi", "Chidi Eze", 0, 0);
		scores.Add(new Score { User = ada, TournamentId = "daily-cup", Points = 5400, Day = today });
		scores.Add(new Score { User = tunde, TournamentId = "daily-cup", Points = 3150, Day = today });
		scores.Add(new Score { User = chidi, TournamentId = "daily-cup", Points = 2500, Day = today });
		scores.Add(new Score { User = tunde, TournamentId = "daily-cup", Points = 4200, Day = today.AddDays(-1) });
		scores.Add(new Score { User = ada, TournamentId = "daily-cup", Points = 3900, Day = today.AddDays(-1) });
		scores.Add(new Score { User = chidi, TournamentId = "state-masters", Points = 7300, Day = today });
	}

	JsonObject ListTournaments(Request request)
	{
		var list = new JsonArray();
		foreach (var t in tournaments)
		{
			var json = new JsonObject
			{
				["_id"] = t.Id, ["name"] = t.Name, ["description"] = t.Description, ["minAppVersion"] = "1.0.0", ["picture"] = "",
				["entryLevel"] = t.EntryLevel,
				["entryFee"] = new JsonObject { ["tickets"] = t.TicketsFee, ["credits"] = t.CreditsFee, ["season"] = t.SeasonFee },
				["prize_currency"] = "N", ["prize"] = t.Prize, ["type"] = t.Type,
				["start"] = t.Start.ToString("s"), ["startTime"] = t.StartTime, ["endTime"] = t.EndTime, ["opponentCount"] = t.OpponentCount,
			};
			if (t.Type == "range") json["end"] = t.End.ToString("s");
			list.Add(json);
		}
		var reply = Success();
		reply["tournaments"] = list;
		return reply;
	}

	/// <summary>Takes the pass's fee: credits for "one-time" and "season" (all day), tickets for "free"; refuses when the wallet is short.</summary>
	JsonObject Join(Request request)
	{
		var user = request.User;
		if (user == null) return Failed("Please sign in to join a tournament");
		string tournamentId = (string)request.Body["tournamentId"], passType = (string)request.Body["passType"];
		var tournament = tournaments.Find(t => t.Id == tournamentId);
		if (tournament == null) return Failed("There is no such tournament");
		if (passType == "free")
		{
			if (user.Tickets < tournament.TicketsFee) return Failed("You don't have enough tickets to join this tournament, invite your friends to get free tickets");
			user.Tickets -= tournament.TicketsFee;
		}
		else if (passType == "one-time" || passType == "season")
		{
			int fee = passType == "season" ? tournament.SeasonFee : tournament.CreditsFee;
			if (user.Credits < fee) return Failed("You don't have enough alvatec credits to join this tournament");
			user.Credits -= fee;
		}
		else return Failed("There is no such pass");

		var entry = new Entry
		{
			Id = "entry-" + (entries.Count + 1), TournamentId = tournamentId, PassType = passType, User = user, Opened = DateTime.Now,
			Count = entries.Count(e => e.User == user && e.TournamentId == tournamentId) + 1,
		};
		entries.Add(entry);
		var reply = Success();
		reply["entry"] = new JsonObject
		{
			["_id"] = entry.Id, ["tournamentId"] = entry.TournamentId, ["count"] = entry.Count, ["passType"] = entry.PassType,
			["isOpen"] = true, ["opened"] = entry.Opened.ToString("s"),
		};
		reply["wallet"] = Wallet(user);
		return reply;
	}

	/// <summary>Keeps an entry's total for today; only the player's own entries score.</summary>
	JsonObject Submit(Request request)
	{
		var user = request.User;
		if (user == null) return Failed("Please sign in to submit a score");
		string tournamentId = (string)request.Body["tournamentId"], entryId = (string)request.Body["entryId"];
		if (!entries.Exists(e => e.Id == entryId && e.User == user && e.TournamentId == tournamentId)) return Failed("There is no such entry");
		scores.Add(new Score
		{
			User = user, TournamentId = tournamentId, Points = (int)request.Body["points"], Stats = (string)request.Body["stats"], Day = DateTime.Today,
		});
		return Success();
	}

	/// <summary>The day's ranking: each player's best score submitted that day, highest first.</summary>
	JsonObject Ranking(Request request)
	{
		string tournamentId = request.Query["tournamentId"];
		if (!tournaments.Exists(t => t.Id == tournamentId)) return Failed("There is no such tournament");
		DateTime day = DateTime.ParseExact(request.Query["date"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
		var rows = scores.Where(s => s.TournamentId == tournamentId && s.Day == day)
			.GroupBy(s => s.User).Select(g => new { user = g.Key, points = g.Max(s => s.Points) })
			.OrderByDescending(r => r.points).ToList();
		var leaderboard = new JsonArray();
		for (int i = 0; i < rows.Count; i++)
			leaderboard.Add(new JsonObject { ["name"] = rows[i].user.Name, ["rank"] = i + 1, ["score"] = rows[i].points });
		var reply = Success();
		reply["leaderboard"] = leaderboard;
		return reply;
	}
}
