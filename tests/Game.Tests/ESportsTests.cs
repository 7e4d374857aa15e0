/*
 * Exercises the online tournaments: signing in, the tournament list with prizes and fees, paying
 * to join, bracket matches, the daily ranking and referral sharing. Every test opens a server with
 * Play.Server and a game with Play, and most go through SignIn before clicking into the screens.
 * Matches are mostly not played on the pitch. PlayMatch instead calls eTournamentManager in the
 * order the match-over screen does, so a test can choose the score. Several tests restart the game
 * or stop the server to check what is kept locally and what is fetched again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The online tournaments, each test against its own server stand-in started in-process.</summary>
	public class ESportsTests
	{
		/// <summary>Signs in through the sign-in dialog as the Facebook user given (by default a new player, 3 tickets), then opens the list.</summary>
		static string SignIn(Play play, string facebookId = null, string name = null)
		{
			play.SignIn(facebookId, name);
			return play.Do("click ESports", "wait 1", "show");
		}

		/// <summary>The calls the match-over screen makes for an eSports match.</summary>
		static void PlayMatch(eTournamentManager etm, int scored, int conceded)
		{
			// Builds a fresh MatchStats from the score. win and lose are each 1 or 0, so a draw
			// sets neither, and each goal gets a ScoreTime whose first argument is 10, 20, 30 and
			// so on.
			var stats = new GameObject("MatchStats").AddComponent<MatchStats>();
			stats.win = scored > conceded ? 1 : 0;
			stats.lose = scored < conceded ? 1 : 0;
			stats.goalsScored = scored;
			stats.goalConceded = conceded;
			for (int i = 1; i <= scored; i++) stats.scoreTimes.Add(new ScoreTime(10 * i, 0));
			// The stats reach the entry before MatchEnded, and only then does the run advance on a
			// win or end; a draw ends it like a loss.
			etm.UpdateTournamentStats(stats);
			etm.MatchEnded();
			if (scored > conceded) etm.MoveToNextContender(scored, conceded);
			else etm.EndTournament();
		}

		[Fact]
		public void ESportsAsksToSignInAndSigningInFillsTheProfileAndTheWallet()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				// Before signing in, the ESports button opens the sign-in dialog over the start
				// panel instead of the list.
				Assert.StartsWith("open: StartPanel, FBLoginDialog\n", play.Do("click ESports", "wait 1", "show"));
				play.Do("click Login", "wait 1");
				string hud = play.Do("show StartPanel");
				// A new player starts with 0 credits and 3 tickets in the start panel's wallet.
				Assert.Contains("Credits: \"0\"", hud);
				Assert.Contains("Tickets: \"3\"", hud);
				Assert.Equal("Local Player", UserProfile.GetUserName());

				// After a restart the sign-in is remembered: the wallet still shows 3 tickets and
				// ESports goes straight to the list.
				play.game.Restart();
				Assert.Contains("Tickets: \"3\"", play.Do("show StartPanel"));
				Assert.StartsWith("open: ESportsListPanel\n", play.Do("click ESports", "wait 1", "show"));
			}
		}

		[Fact]
		public void TheListShowsPrizesFeesWindowsAndCountdownsOrTheServersAbsence()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				string list = SignIn(play);
				Assert.Contains("Prize Pool: N 10,000", list);
				// Each pass is listed on its own line, with credit fees and ticket fees shown
				// separately.
				Assert.Contains("EnterFees: \"One-time pass: 50\nAll day pass: 120\"", list);
				Assert.Contains("TicketFees: \"One-time pass: 2\"", list);
				// The daily tournament counts down in hours and minutes and the longer one in
				// days; only the digit layout is checked, since the time moves.
				Assert.Matches("Notice: \"Today's tournament closes in...\"\\s+Countdown: \"\\d\\d:", list);
				Assert.Matches("Notice: \"Tournament closes in...\"\\s+Countdown: \"\\d days ", list);

				// With the server gone, a fresh start shows the connection message and no prize
				// data, so nothing of the earlier list is kept.
				server.Stop();
				play.game.Restart();
				list = play.Do("click ESports", "wait 1", "show");
				Assert.Contains("Unable to reach the server, please check your internet connection", list);
				Assert.DoesNotContain("Prize Pool", list);
			}
		}

		[Fact]
		public void JoiningPaysTheFeeOnTheServerAndOpensTheBracketAndTooLittleIsRefused()
		{
			using (var server = Play.Server())
			{
				using (var play = new Play())
				{
					SignIn(play);
					// Using tickets buys the one-time pass for 2 of the new player's 3 tickets and
					// opens the bracket with its three opponents in order.
					string bracket = play.Do("click UseTickets", "wait 1", "show");
					Assert.StartsWith("open: ESportsPanel\n", bracket);
					Assert.Contains("Opponent: \"Yaba Stars\"\n    Opponent: \"Ikeja Rangers\"\n    Opponent: \"Apapa Pillars\"", bracket);
					string list = play.Do("click ESportsPanel/Back", "wait 1", "show");
					// Back on the list, the wallet shows 3 - 2 = 1 ticket and the joined
					// tournament's button reads Continue.
					Assert.Contains("Tickets: \"1\"", list);
					Assert.Contains("Enter: (Continue)", list);

					// With 1 ticket, a second one-time pass is refused by a pop-up. Going on
					// through Button2 ends in the join-failure dialog, and the count stays at 1.
					Assert.Contains("Title: \"Not Enough Tickets\"", play.Do("click UseTickets", "show PopUpDialog"));
					string refused = play.Do("click PopUpDialog/Button2", "wait 1", "show");
					Assert.Contains("Title: \"Unable to join tournament\"\n  Message: \"You don't have enough tickets", refused);
					Assert.Contains("Tickets: \"1\"", refused);
				}
				using (var play = new Play())
				{
					SignIn(play, "ada", "Ada Obi");
					// This user has 500 credits; the pop-up's first button takes the all-day pass
					// at 120, leaving 500 - 120 = 380.
					play.Do("click Enter", "click PopUpDialog2/Button1", "wait 1");
					Assert.StartsWith("open: ESportsPanel\n", play.Do("show"));
					Assert.Contains("Credits: \"380\"", play.Do("click ESportsPanel/Back", "wait 1", "show"));
					var etm = Play.Find<eTournamentManager>("GameManager");
					// A 0-1 loss ends the run without advancing, so nextMatch stays at the first
					// match.
					PlayMatch(etm, 0, 1);
					Assert.Equal(0, etm.currTournamentEntry.nextMatch);
				}
			}
		}

		[Fact]
		public void ABracketMatchCostsNoEnergyPlaysWithTheEqualisedTeamAndShowsYourScore()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				SignIn(play);
				var team = Singleton<MyTeam>.Instance;
				// The team's league and XP are raised, yet the bracket's home player still gets
				// the fixed attribute values checked below.
				team.currentLeague = 2;
				team.XP = 600;
				UnityEngine.Random.InitState(3);
				play.Do("click UseTickets", "wait 1", "click Play", "wait 1", "click Play", "wait 4");
				var etm = Play.Find<eTournamentManager>("GameManager");
				var entry = etm.currTournamentEntry;
				// Energy stays at the full 5 units, whereas an exhibition takes one.
				Assert.Equal(5, Play.Find<EnergyResourceManager>("GameManager").energy);
				var home = Play.Find<GameController>("GameController").playersHome[0];
				Assert.Equal(new[] { 0f, 0.25f, 0.25f, 0f }, new[] { home.attack, home.defense, home.speedQ, home.staminaQ });

				MatchTests.PlayToFullTimeTackling(play);
				string over = play.Do("wait 30", "show MatchOverPanel");
				// The score line is the entry's CalculateTotalPoints with thousands separators
				// from the n0 format, so 5400 shows as 5,400.
				Assert.Contains("Score: \"Your Score: " + string.Format("{0:n0}", entry.CalculateTotalPoints()) + "\"", over);
				Assert.Equal(1, entry.tournamentStats.gamesPlayed);
				// dirty is already cleared once the match-over sequence has finished, meaning the
				// result was sent.
				Assert.False(entry.dirty);
				// A draw's XP adds to the team's, whatever the tournament's level.
				Assert.Contains("It's a draw", over);
				Assert.True(team.XP > 600);
				// Done leads back to the tournament list, not the main menu.
				Assert.StartsWith("open: ESportsListPanel", play.Do("click Done", "wait 2", "show"));
			}
		}

		[Fact]
		public void AWinMovesOnAndALossEndsTheRunAndEachScoreIsSentUntilTheServerHasIt()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				SignIn(play);
				play.Do("click UseTickets", "wait 1");
				var etm = Play.Find<eTournamentManager>("GameManager");
				var entry = etm.currTournamentEntry;
				// MatchStarted marks the entry in play; the match end and upload in PlayMatch must
				// clear both inPlay and dirty.
				etm.MatchStarted();
				Assert.True(entry.inPlay);
				PlayMatch(etm, 2, 0);
				play.Do("wait 1");
				Assert.Equal(1, entry.nextMatch);
				Assert.False(entry.dirty || entry.inPlay);
				string intro = play.Do("click ESportsPanel/Back", "wait 1", "click Enter", "wait 1", "click Play", "wait 1", "show");
				Assert.Contains("MatchType: \"ESports\"\n  HomeTeam: \"Home Team\"\n  AwayTeam: \"Ikeja Rangers\"", intro);

				var unreachable = GameServer.Start();
				unreachable.Stop();
				// Uploads now go to a server that has just been stopped, so the loss cannot be
				// sent. The run ends, with currTournamentEntry null, but the entry stays dirty.
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", unreachable.Url);
				PlayMatch(etm, 0, 1);
				play.Do("wait 1");
				Assert.Null(etm.currTournamentEntry);
				Assert.True(entry.dirty);

				// With the working server back and the game restarted, the dirty entry is reloaded
				// from saved data. Opening ESports must send it without an exception and then drop
				// it, so the list offers no Continue.
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
				play.game.Restart();
				Assert.True(Play.Find<eTournamentManager>("GameManager").entries.Single().dirty);
				Assert.DoesNotContain("exception", play.Printed("click ESports", "wait 1"));
				string list = play.Do("show TournamentsPage");
				Assert.Empty(Play.Find<eTournamentManager>("GameManager").entries);
				Assert.Contains("Name: \"Daily Street Cup\"", list);
				Assert.DoesNotContain("Continue", list);
			}
		}

		[Fact]
		public void TheRankingShowsTheDaysRowsWithThePlayersOwnHighlightedAndMovesByDay()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				SignIn(play);
				play.Do("click UseTickets", "wait 1");
				PlayMatch(Play.Find<eTournamentManager>("GameManager"), 2, 0);
				// After one 2-0 win, the player's score ranks second in today's rows, directly
				// below the leading row.
				string today = play.Do("wait 1", "click ESportsPanel/Back", "wait 1", "click RankingTab", "wait 1", "show RankingPage");
				Assert.Contains("YourRank: \"2nd\"", today);
				Assert.Contains("Name: \"Ada Obi\"\n      Score: \"5,400\"\n      Rank: \"2\"\n      Name: \"Local Player\"\n      Score: \"3,200\"", today);
				// The player's row is marked by an enabled Outline on its second text field, the
				// name; exactly one such name is expected, the player's.
				var own = UnityEngine.Object.FindObjectsOfType<eLeaderboardRow>().Select(r => r.getTextFields()[1]);
				Assert.Equal(new[] { "Local Player" }, own.Where(t => t.GetComponent<Outline>().enabled).Select(t => t.text));

				string yesterday = play.Do("click PrevDay", "wait 1", "show RankingPage");
				// The previous day shows its date in "d MMMM, yyyy" form and no rank for a player
				// who has no score that day; NextDay goes back to today's rows.
				Assert.Contains("Date: \"" + DateTime.Now.AddDays(-1).ToString("d MMMM, yyyy") + "\"\n  YourRank: \"\"", yesterday);
				Assert.Contains("Rank: \"1\"\n      Name: \"Tunde Bello\"", yesterday);
				Assert.Contains("Name: \"Local Player\"", play.Do("click NextDay", "wait 1", "show RankingPage"));
			}
		}

		[Fact]
		public void TheRankingOnTopWhenTheListFirstOpensLoadsTheDaysRows()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				// The list is fetched before the ESports panel opens, and the ranking control is
				// moved to last sibling so the ranking page is on top at first show. Opening must
				// still load its rows without an exception.
				Play.Find<eTournamentManager>("GameManager").FetchTournamentsList();
				play.Do("wait 1");
				Play.Find<ScreenManager>("GameManager").eSportsControl.transform.SetAsLastSibling();
				Assert.DoesNotContain("exception", play.Printed("click ESports", "wait 1"));
				Assert.Contains("Name: \"Ada Obi\"\n      Score: \"5,400\"", play.Do("show RankingPage"));
			}
		}

		[Fact]
		public void TheWalletsCreditsAndTicketsAreLeftAloneOnceTheGameThatShowedThemHasClosed()
		{
			using (var server = Play.Server())
			{
				Text credits, tickets;
				using (var play = new Play())
				{
					play.SignIn();
					// Keeps the start panel's labels from the first game, which is then closed.
					credits = Play.Find<Text>("StartPanel/Credits");
					tickets = Play.Find<Text>("StartPanel/Tickets");
				}
				using (var play = new Play())
				{
					play.SignIn("ada", "Ada Obi");
					// The second game signs in a user with 500 credits and 0 tickets, while the
					// labels held from the closed game still read 0 and 3.
					Assert.Contains("Credits: \"500\"\n  Tickets: \"0\"", play.Do("show StartPanel"));
					Assert.Equal("0", credits.text);
					Assert.Equal("3", tickets.text);
				}
			}
		}

		[Fact]
		public void InvitingFriendsSharesTheReferralCode()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				SignIn(play);
				// A signed-in profile holds a non-empty referral code, and the shared text must
				// include it in parentheses after "referral code".
				Assert.NotEqual("", UserProfile.GetRefCode());
				string shared = play.Printed("click FreeTickets", "click PopUpDialog/Button1");
				Assert.Matches("share sheet .*\n.*referral code \\( " + UserProfile.GetRefCode() + " \\)", shared);
			}
		}
	}
}
