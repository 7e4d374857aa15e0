// Plain stand-in for the game's server, its global leaderboards: one board for each league (local,
// state, continental, international) that keeps every league score submitted with its time, and
// answers a page of a time window with the asking player's rank and the count. Other players hold
// scores so that a board has rows: two pages of them on the Local board today, one more since
// Monday and one more since the 1st.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public class BoardScore
	{
		public User User;
		public string LeaderboardId;
		public int Score;
		public DateTime Time;
	}

	static readonly string[] leaderboardIds = { "local", "state", "continental", "international" };
	readonly List<BoardScore> boardScores = new List<BoardScore>();

	void AddLeaderboardRoutes()
	{
		routes["POST leaderboards/submit"] = SubmitLeagueScore;
		routes["GET leaderboards"] = Leaderboard;

		DateTime today = DateTime.Today;
		string[] names = { "Ngozi Okafor", "Emeka Nwosu", "Ada Obi", "Funke Adeyemi", "Segun Ojo", "Tunde Bello", "Amaka Uche", "Ibrahim Musa", "Kunle Ajayi", "Zainab Bala", "Chidi Eze", "Obinna Kalu" };
		int[] points = { 42, 37, 33, 30, 26, 21, 18, 15, 11, 8, 6, 3 };
		for (int i = 0; i < names.Length; i++)
		{
			User user = users.Values.FirstOrDefault(u => u.Name == names[i]) ?? AddUser(names[i].Split(' ')[0].ToLower(), names[i], 0, 0);
			boardScores.Add(new BoardScore { User = user, LeaderboardId = "local", Score = points[i], Time = today.AddHours(1) });
		}
		// Monday's and the 1st's: always in this week's and this month's windows.
		int sinceMonday = ((int)today.DayOfWeek + 6) % 7;
		boardScores.Add(new BoardScore { User = AddUser("bisi", "Bisi Cole", 0, 0), LeaderboardId = "local", Score = 2, Time = today.AddDays(-sinceMonday) });
		boardScores.Add(new BoardScore { User = AddUser("musa", "Musa Danjuma", 0, 0), LeaderboardId = "local", Score = 1, Time = today.AddDays(1 - today.Day) });
		boardScores.Add(new BoardScore { User = users["chidi"], LeaderboardId = "state", Score = 24, Time = today.AddHours(1) });
		boardScores.Add(new BoardScore { User = users["ada"], LeaderboardId = "state", Score = 17, Time = today.AddHours(1) });
	}

	/// <summary>Keeps the player's league score on that league's board, with the time it came.</summary>
	JsonObject SubmitLeagueScore(Request request)
	{
		var user = request.User;
		if (user == null) return Failed("Please sign in to submit a score");
		string leaderboardId = (string)request.Body["leaderboardId"];
		if (!leaderboardIds.Contains(leaderboardId)) return Failed("There is no such leaderboard");
		boardScores.Add(new BoardScore { User = user, LeaderboardId = leaderboardId, Score = (int)request.Body["score"], Time = DateTime.Now });
		return Success();
	}

	/// <summary>
	/// Each player's best score between start and end, highest first (the earlier first on a tie):
	/// the rows from offset, at most limit of them, as [name, score]; the asking player's rank (0
	/// without a score there) and the count of players.
	/// </summary>
	JsonObject Leaderboard(Request request)
	{
		string leaderboardId = request.Query["leaderboardId"];
		if (!leaderboardIds.Contains(leaderboardId)) return Failed("There is no such leaderboard");
		DateTime start = DateTime.ParseExact(request.Query["start"], "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
		DateTime end = DateTime.ParseExact(request.Query["end"], "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
		int offset = int.Parse(request.Query["offset"]), limit = int.Parse(request.Query["limit"]);
		var rows = boardScores.Where(s => s.LeaderboardId == leaderboardId && s.Time >= start && s.Time < end.AddSeconds(1))
			.GroupBy(s => s.User).Select(g => g.OrderByDescending(s => s.Score).ThenBy(s => s.Time).First())
			.OrderByDescending(s => s.Score).ThenBy(s => s.Time).ToList();
		var leaderboard = new JsonArray();
		foreach (var row in rows.Skip(offset).Take(limit)) leaderboard.Add(new JsonArray(row.User.Name, row.Score.ToString()));
		var reply = Success();
		reply["rank"] = rows.FindIndex(s => s.User == request.User) + 1;
		reply["count"] = rows.Count;
		reply["leaderboard"] = leaderboard;
		return reply;
	}
}
