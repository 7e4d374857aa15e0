/*
 * Checks the global leaderboards reached from the start panel's Leaderboards button, which needs
 * Pro and a sign-in. Tests open a server and a game, use OpenBoard to pass the Pro and sign-in
 * steps, then read ranks and rows from the board's text dump. They cover the choice of board by
 * the team's league and by Daily, Weekly or Monthly, paging through rows, a league result reaching
 * the board, and fetching again after the server was unreachable.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The global leaderboards (Pro), each test against its own server stand-in started in-process.</summary>
	public class LeaderboardTests
	{
		/// <summary>Pro, then the button's sign-in as the Facebook user given, then the board.</summary>
		static string OpenBoard(Play play, string facebookId = null, string name = null)
		{
			Play.GoPro();
			// With Pro, the first click only signs in as the given user and leaves the start panel
			// open; a second click opens the board.
			play.AsFacebookUser(facebookId, name, "click Leaderboards", "wait 1");
			return play.Do("click Leaderboards", "wait 1", "show");
		}

		[Fact]
		public void WithoutProTheButtonOffersGoProWithProItSignsInFirstThenOpensOnTheTeamsLeague()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				Assert.Contains("Title: \"Go Pro!!!\"", play.Do("click Leaderboards", "show PopUpDialog"));
				Assert.StartsWith("open: StartPanel\n", play.Do("click PopUpDialog/Button1", "wait 1", "show"));

				Play.GoPro();
				Singleton<MyTeam>.Instance.currentLeague = 2;
				Assert.StartsWith("open: StartPanel\n", play.Do("click Leaderboards", "wait 1", "show"));
				Assert.Equal("Local Player", UserProfile.GetUserName());
				string board = play.Do("click Leaderboards", "wait 1", "show");
				Assert.StartsWith("open: LeaderboardPanel\n", board);
				// The team is in league 2, so the board opens on the State toggle with Daily
				// selected.
				Assert.Contains("State: [x] State", board);
				Assert.Contains("Daily: [x] Daily", board);
				Assert.Contains("Rank: \"1\"\n      Name: \"Chidi Eze\"\n      Score: \"24\"", board);
			}
		}

		[Fact]
		public void TheBoardShowsRowsAndRankTheTogglesFetchTheirBoardAndThePagesTurn()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				string board = OpenBoard(play, "ada", "Ada Obi");
				Assert.Contains("YourRank: \"3rd\"", board);
				Assert.Contains("Rank: \"1\"\n      Name: \"Ngozi Okafor\"\n      Score: \"42\"", board);
				// A page holds ranks 1 to 10, and Next shows ranks 11 and 12.
				Assert.Contains("Rank: \"10\"\n      Name: \"Zainab Bala\"", board);
				string next = play.Do("click Next", "wait 1", "show Rows");
				Assert.Contains("Rank: \"11\"\n    Name: \"Chidi Eze\"\n    Score: \"6\"\n    Rank: \"12\"\n    Name: \"Obinna Kalu\"", next);
				// Rank 13 must not appear on the daily second page, but this check is skipped on
				// Mondays and on the first of the month.
				if (DateTime.Today.DayOfWeek != DayOfWeek.Monday && DateTime.Today.Day != 1) Assert.DoesNotContain("Rank: \"13\"", next);
				// Next on the last page changes nothing.
				Assert.Equal(next, play.Do("click Next", "wait 1", "show Rows"));
				Assert.Contains("Name: \"Ngozi Okafor\"", play.Do("click Prev", "wait 1", "show Rows"));

				Assert.Contains("Name: \"Bisi Cole\"", play.Do("click Weekly", "click Next", "wait 1", "show Rows"));
				Assert.Contains("Name: \"Musa Danjuma\"", play.Do("click Monthly", "click Next", "wait 1", "show Rows"));
				// Each toggle fetches its own board; the State board ranks this user second with
				// 17.
				board = play.Do("click LeaderboardPanel/State", "wait 1", "show LeaderboardPanel");
				Assert.Contains("YourRank: \"2nd\"", board);
				Assert.Contains("Rank: \"2\"\n      Name: \"Ada Obi\"\n      Score: \"17\"", board);
			}
		}

		[Fact]
		public void ALeagueMatchPlayedPutsTheLeagueScoreOnThatLeaguesBoard()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				Singleton<MyTeam>.Instance.currentLeague = 2;
				Singleton<MyTeam>.Instance.SaveTeamData();
				// A team saved in league 2 with no league match yet has no rank, shown as "0th".
				Assert.Contains("YourRank: \"0th\"", OpenBoard(play));
				play.Do("click LeaderboardPanel/Back", "wait 1");

				UnityEngine.Random.InitState(5);
				play.Do("click League", "wait 1", "click State", "wait 1", "click LeaguePanel/Play", "wait 1", "click MatchIntroPanel/Play", "wait 4");
				MatchTests.PlayToFullTime(play);
				play.Do("wait 30", "click Done", "wait 2", "click LeaguePanel/Back", "wait 1", "click LeagueSelectPanel/Back", "wait 1");

				// The week's first fixture is at home: the result the league kept.
				var kept = Play.Find<LeagueManager>("GameManager").leagues[1].matchResults[0];
				int scored = kept.homeScore, conceded = kept.awayScore;
				// The board score is 3 for a win, 2 for a draw and 0 for a loss, plus goal
				// difference. So 2-1 gives 3 + 1 = 4, 1-1 gives 2, and 0-2 gives 0 - 2 = -2.
				int score = (scored > conceded ? 3 : scored == conceded ? 2 : 0) + scored - conceded;
				string board = play.Do("click Leaderboards", "wait 1", "show LeaderboardPanel");
				Assert.Contains("Name: \"Local Player\"\n      Score: \"" + score + "\"", board);
				Assert.DoesNotContain("YourRank: \"0th\"", board);
			}
		}

		[Fact]
		public void WithoutTheServerTheBoardStaysEmptyAndTheNextOpeningFetchesItAgain()
		{
			using (var play = new Play())
			{
				// The server is started inside the game's using, so the stop below comes after the
				// game has fetched once.
				var server = Play.Server();
				Play.GoPro();
				play.Do("click Leaderboards", "wait 1");
				server.Stop();
				string board = play.Do("click Leaderboards", "wait 1", "show LeaderboardPanel");
				Assert.Contains("YourRank: \"\"", board);
				Assert.DoesNotContain("Name:", board);
				// A new server on the same port serves the board again, and reopening the panel
				// fetches it instead of keeping the empty result.
				using (GameServer.Start(new Uri(server.Url).Port))
					Assert.Contains("Name: \"Ngozi Okafor\"", play.Do("click LeaderboardPanel/Back", "wait 1", "click Leaderboards", "wait 1", "show LeaderboardPanel"));
			}
		}
	}
}
