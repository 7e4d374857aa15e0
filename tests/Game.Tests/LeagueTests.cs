/*
 * Tests the league screens and seasons: the select buttons, the week's fixtures and table, playing
 * and saving a week, unlocking the next league and renaming the team. SaveMatchResults on
 * LeagueManager records the player's week as home score, away score and whether the player was at
 * home, and the league's other fixtures are played with it. FinishSeason repeats it until the
 * league ends. leagues is indexed from 0 for level 1, and each level's saved data sits under the
 * PlayerPrefs key "leagueData" plus the level. OnTop tells which page of a panel is showing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LeagueTests
	{
		static LeagueManager Leagues { get { return Play.Find<LeagueManager>("GameManager"); } }

		/// <summary>The rest of the open league's season, each week saved as the match-over saves it; the player wins or loses every match 3-0.</summary>
		static void FinishSeason(League league, bool win)
		{
			while (league.state != League.State.Ended)
			{
				// The player is at home until the first round is over and away after, and scores
				// go home first. A win is therefore 3-0 at home and 0-3 away, and a loss is 0-3 at
				// home and 3-0 away.
				bool home = !league.isFirstRoundOfMatchesOver();
				Leagues.SaveMatchResults(home == win ? 3 : 0, home == win ? 0 : 3, home);
			}
		}

		/// <summary>
		/// A page counts as showing when it is the child at sibling index 2 under its parent.
		/// </summary>
		static bool OnTop(string page) { return HostGame.Find(page).transform.GetSiblingIndex() == 2; }

		[Fact]
		public void TheSelectButtonsShowEachLeaguesStateAndALeagueAboveTheTeamsOpensNothing()
		{
			using (var play = new Play())
			{
				string shown = play.Do("click League", "wait 1", "show");
				// Only Local is open to a new team; the others show Out of Bounds.
				Assert.Contains("Local: (Start)\n  State: (Out of Bounds)\n  Continental: (Out of Bounds)\n  International: (Out of Bounds)", shown);
				shown = play.Do("click State", "wait 1", "show");
				// Clicking a league above the team's opens only a pop-up over the select panel.
				Assert.StartsWith("open: LeagueSelectPanel, PopUpDialog\n", shown);
				Assert.Contains("You are not yet qualified to play in this league!!!", shown);

				play.Do("click PopUpDialog/Button1", "click Local", "wait 1");
				// One saved week moves the Local button from Start to Week 2.
				Leagues.SaveMatchResults(2, 1, true);
				Assert.Contains("Local: (Week 2)", play.Do("click LeaguePanel/Back", "wait 1", "show LeagueSelectPanel"));
			}
		}

		[Fact]
		public void ThePanelShowsTheWeekTheFixturesWithThePlayersFirstAndTheTableByPointsThenGoalDifference()
		{
			UnityEngine.Random.InitState(4);
			using (var play = new Play())
			{
				var league = Leagues.leagues[0];
				string shown = play.Do("click League", "wait 1", "click Local", "wait 1", "show LeaguePanel");
				Assert.True(OnTop("Fixtures"));
				Assert.Contains("Week: \"Week 1\"", shown);
				// The player's fixture comes first, at home against the first team of
				// roundRobinRow2, which is also stored under the "AI" key for the match.
				Assert.Contains("Home: \"Home Team\"\n          Away: \"" + league.roundRobinRow2[0] + "\"", shown);
				Assert.Equal(league.roundRobinRow2[0], PlayerPrefs.GetString("AI"));

				// A 0-3 home loss and a 1-1 draw give P 2, W 0, D 1, L 1, GD (0-3)+(1-1) = -3 and
				// 1 point.
				Leagues.SaveMatchResults(0, 3, true);
				Leagues.SaveMatchResults(1, 1, true);
				shown = play.Do("click TableTab", "wait 1", "show LeaguePanel");
				Assert.True(OnTop("LeagueTable"));
				Assert.Contains("Week: \"Week 3\"", shown);
				Assert.Contains("Team: \"Home Team\"\n          P: \"2\"\n          W: \"0\"\n          D: \"1\"\n          L: \"1\"\n          GD: \"-3\"\n          Pts: \"1\"", shown);
				var rows = HostGame.Find("LeagueTable/Rows").GetComponentsInChildren<LeagueRow>()
					.Select(r => new { pts = int.Parse(r.totalPoints.text), gd = int.Parse(r.goalDifference.text) }).ToList();
				// Rows must be ordered by points, and by goal difference where points are equal.
				for (int i = 1; i < rows.Count; i++)
					Assert.True(rows[i - 1].pts > rows[i].pts || rows[i - 1].pts == rows[i].pts && rows[i - 1].gd >= rows[i].gd);
				// A row filled again for a team without a game shows its zeros, not the figures before.
				HostGame.Find("LeagueTable/Rows").GetComponentsInChildren<LeagueRow>().First(r => r.teamName.text == "Home Team").populateRow(1, new LeagueStat("Home Team"));
				Assert.Contains("Team: \"Home Team\"\n          P: \"0\"\n          W: \"0\"\n          D: \"0\"\n          L: \"0\"\n          GD: \"0\"\n          Pts: \"0\"", play.Do("show LeaguePanel"));

				// The return fixtures: the player's opponent is at home.
				for (int i = 0; i < 3; i++) Leagues.SaveMatchResults(1, 0, true);
				// Three more weeks make five, which with six teams ends the first round, so the
				// player's next fixture is away.
				shown = play.Do("click FixturesTab", "wait 1", "show Fixtures");
				Assert.True(OnTop("Fixtures"));
				Assert.Contains("Home: \"" + league.roundRobinRow2[0] + "\"\n      Away: \"Home Team\"", shown);

				// Back from the leaderboard after a league match leads to the table.
				var sm = Play.Find<ScreenManager>("GameManager");
				// Opening the leaderboard while the match-over panel is open makes its Back lead
				// to the league panel with the table on top.
				sm.OpenPanel(sm.matchOverAnimator);
				sm.ShowLeaderboards();
				Assert.StartsWith("open: LeaguePanel\n", play.Do("wait 1", "click LeaderboardPanel/Back", "wait 1", "show"));
				Assert.True(OnTop("LeagueTable"));
			}
		}

		[Fact]
		public void PlayingTheWeeksFixtureSavesItSimulatesTheOthersAndMovesTheWeekOn()
		{
			UnityEngine.Random.InitState(7);
			using (var play = new Play())
			{
				var league = Leagues.leagues[0];
				string opponent = league.roundRobinRow2[0], next = league.roundRobinRow2[1];
				string intro = play.Do("click League", "wait 1", "click Local", "wait 1", "click LeaguePanel/Play", "wait 1", "show MatchIntroPanel");
				Assert.Contains("MatchType: \"League\"\n  HomeTeam: \"Home Team\"\n  AwayTeam: \"" + opponent + "\"", intro);
				play.Do("click Play", "wait 4");
				MatchTests.PlayToFullTime(play);
				play.Do("wait 30");
				// The full-time score is read from the match-over labels to compare with the saved
				// result.
				int home = int.Parse(Play.Find<UnityEngine.UI.Text>("HomeScore").text), away = int.Parse(Play.Find<UnityEngine.UI.Text>("AwayScore").text);

				// With six teams a week has three fixtures: the player's, saved first, and two
				// others.
				Assert.Equal(2, league.weekCount);
				Assert.Equal(3, league.matchResults.Count);
				var mine = league.matchResults[0];
				Assert.Equal(new object[] { "Home Team", home, opponent, away }, new object[] { mine.homeTeam, mine.homeScore, mine.awayTeam, mine.awayScore });
				// After the week the rows rotate: roundRobinRow1 starts with Home Team and then
				// last week's opponent, and the next opponent moves to the front of
				// roundRobinRow2.
				Assert.Equal(new[] { "Home Team", opponent }, league.roundRobinRow1.Take(2));
				Assert.Equal(next, league.roundRobinRow2[0]);

				string shown = play.Do("click Done", "wait 2", "show");
				Assert.StartsWith("open: LeaguePanel\n", shown);
				Assert.True(OnTop("LeagueTable"));
				Assert.Contains("Week: \"Week 2\"", shown);

				play.game.Restart();
				Assert.Contains("Local: (Week 2)", play.Do("click League", "wait 1", "show LeagueSelectPanel"));
				shown = play.Do("click Local", "wait 1", "show LeagueTable");
				// After a restart the table is reloaded from saved data, with all six teams having
				// played one match.
				Assert.Equal(6, Regex.Matches(shown, "P: \"1\"").Count);
				Assert.Contains("Home: \"Home Team\"\n      Away: \"" + next + "\"", play.Do("show Fixtures"));
			}
		}

		[Fact]
		public void ASeasonInTheTopFourOfLocalWithFullXPUnlocksTheStateLeague()
		{
			using (var play = new Play())
			{
				var team = Singleton<MyTeam>.Instance;
				play.Do("click League", "wait 1", "click Local", "wait 1");
				// XP is set to 200 before a season of wins; its end must unlock the state leagues
				// and raise the league and difficulty.
				team.XP = 200;
				FinishSeason(Leagues.leagues[0], true);
				string shown = play.Do("wait 1", "show");
				Assert.StartsWith("open: LeaguePanel, LeagueUnlockDialog, PopUpDialog\n", shown);
				Assert.Contains("Title: \"Local Top Four\"", shown);
				Assert.Contains("You have unlocked the state leagues.", shown);
				Assert.Equal(2, team.currentLeague);
				Assert.Equal(GameManager.LevelOfDifficulty.STATE, Play.Find<GameManager>("GameManager").difficulty);

				shown = play.Do("click LeagueUnlockDialog/OK", "click PopUpDialog/Button1", "wait 1", "click FixturesTab", "show");
				Assert.StartsWith("open: LeaguePanel\n", shown);
				// The ended Local season shows no fixtures and its Play button is not
				// interactable. State now plays, shown by the empty reply.
				Assert.Contains("NoFixtures: \"The season is over: no fixtures this week.\"", shown);
				Assert.Contains("Local: (Completed Season)\n  State: (Start)\n  Continental: (Out of Bounds)", play.Do("click LeaguePanel/Back", "wait 1", "show"));
				Assert.Equal("LeaguePanel/Play is not interactable\n", play.Do("click Local", "wait 1", "click LeaguePanel/Play"));
				Assert.Equal("", play.Do("click LeaguePanel/Back", "wait 1", "click State", "wait 1", "click LeaguePanel/Play"));

				// The new difficulty is saved and survives a restart.
				play.game.Restart();
				Assert.Equal(GameManager.LevelOfDifficulty.STATE, Play.Find<GameManager>("GameManager").difficulty);
			}
		}

		[Fact]
		public void LastPlaceWinsNoTrophyAndWinningTheInternationalLeagueCompletesTheGame()
		{
			using (var play = new Play())
			{
				var team = Singleton<MyTeam>.Instance;
				play.Do("click League", "wait 1", "click Local", "wait 1");
				FinishSeason(Leagues.leagues[0], false);
				// Finishing last after losing every match gives no trophy and opens no unlock
				// dialog.
				Assert.Empty(team.trophys);
				Assert.StartsWith("open: LeaguePanel\n", play.Do("wait 1", "show"));

				// The team is placed in league 4 with high XP and an earlier cup trophy before
				// winning the International league.
				team.currentLeague = 4;
				team.XP = 25000;
				team.SaveTeamData();
				team.AddTrophy(new Trophy("International Cup", TROPYTYPE.TOURNAMENT, 4, 0.5f));
				play.Do("click LeaguePanel/Back", "wait 1", "click International", "wait 1");
				FinishSeason(Leagues.leagues[3], true);
				string shown = play.Do("wait 1", "show LeagueUnlockDialog");
				Assert.Contains("are the ultimate champion", shown);
				// gameCompleted is set only after the dialog's OK, and it is saved, so it holds
				// after a restart.
				Assert.False(team.gameCompleted);
				play.Do("click LeagueUnlockDialog/OK", "wait 1");
				play.game.Restart();
				Assert.True(Singleton<MyTeam>.Instance.gameCompleted);
			}
		}

		[Fact]
		public void RenamingTheTeamRenamesItInEveryLeaguesTableAndFixtures()
		{
			using (var play = new Play())
			{
				Play.GoPro();
				play.Do("click League", "wait 1", "click Local", "wait 1");
				Leagues.SaveMatchResults(2, 0, true);
				play.Do("click LeaguePanel/Back", "wait 1", "click LeagueSelectPanel/Back", "wait 1");
				play.Do("click Team", "wait 1", "click EditTeamName", "type TeamNameInput red lions", "click TeamPanel/Back", "wait 1");
				string shown = play.Do("click League", "wait 1", "click Local", "wait 1", "show LeaguePanel");
				Assert.DoesNotContain("Home Team", shown);
				// The typed name is shown with capital initials and replaces Home Team in the
				// table and fixtures.
				Assert.Contains("Team: \"Red Lions\"\n          P: \"1\"\n          W: \"1\"", shown);
				Assert.Contains("Home: \"Red Lions\"", shown);
				// The name is also written into the saved data of levels 2 to 4, which have not
				// been played.
				for (int level = 2; level <= 4; level++)
					Assert.Contains("Red Lions", PlayerPrefs.GetString("leagueData" + level));

				// A name typed with two spaces between its words still plays.
				play.Do("click LeaguePanel/Back", "wait 1", "click LeagueSelectPanel/Back", "wait 1");
				play.Do("click Team", "wait 1", "click EditTeamName", "type TeamNameInput red  lions", "click TeamPanel/Back", "wait 1");
				// The exhibition must still reach the PLAYING state with the double-spaced name.
				play.Do("click Exhibition", "wait 1", "click Play", "wait 4");
				Assert.Equal(InGameState.PLAYING, Play.Find<GameManager>("GameManager").state);
			}
		}
	}
}
