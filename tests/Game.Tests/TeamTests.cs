/*
 * Tests the team screens: player cards browsed with Left, Right and the player toggles, and the
 * saved stats tab. It also tests the pro-only edits of names and colours, and where Back leads
 * from each panel. Changes made through MyTeam or the UI are followed by play.game.Restart to
 * prove they were saved. Play.GoPro is called first wherever an edit needs pro.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TeamTests
	{
		[Fact]
		public void TheCardShowsEachPlayerByLeftRightAndTheToggles()
		{
			using (var play = new Play())
			{
				// Left from the first card, Last Man, reaches players[4], the Striker, toggled as
				// Player5. Its attack of 0.5 appears as the second skill value.
				Singleton<MyTeam>.Instance.players[4].attack = 0.5f;
				string card = play.Do("click Team", "wait 1", "show PlayerPanel");
				Assert.Contains("PlayerNameInput: [Last Man] (locked)\n  EditPlayerName: (Edit)\n  Position: \"Last-Man\"\n  Skills: 0.1 0.1 0.1 0.1", card);
				card = play.Do("click Left", "wait 2", "show PlayerPanel");
				Assert.Contains("[Striker]", card);
				Assert.Contains("Skills: 0.1 0.5 0.1 0.1", card);
				Assert.Contains("Player5: [x]", card);
				Assert.Contains("[Last Man]", play.Do("click Right", "show PlayerPanel"));
				// Clicking a toggle shows that player's card and clears the previous toggle.
				card = play.Do("click Player3", "show PlayerPanel");
				Assert.Contains("Position: \"Mid-Fielder 1\"", card);
				Assert.Contains("Player1: [ ]", card);
			}
		}

		[Fact]
		public void TheStatsTabShowsTheTenSavedStatsThatAMatchRaises()
		{
			using (var play = new Play())
			{
				var match = new GameObject("Match").AddComponent<MatchStats>();
				match.win = 1;
				match.goalsScored = 3;
				// After the restart, the tab must list exactly ten stats, including 1 game played,
				// 1 win and 3 goals scored.
				Singleton<MyTeam>.Instance.UpdateTeamStats(match, 3);
				play.game.Restart();
				string stats = play.Do("click Team", "wait 1", "click StatsTab", "wait 1", "show TeamStatsPanel");
				Assert.Equal(10, Regex.Matches(stats, "Stat: ").Count);
				Assert.Contains("Stat: \"Games Played\"\n      Count: \"1\"\n      Stat: \"Wins\"\n      Count: \"1\"", stats);
				Assert.Contains("Stat: \"Goals Scored\"\n      Count: \"3\"", stats);
			}
		}

		[Fact]
		public void WithoutProTheEditButtonsOfferGoProAndTheInputsStayLocked()
		{
			using (var play = new Play())
			{
				play.Do("click Team", "wait 1");
				// Without pro, each edit button opens the Go Pro offer, and Button2 declines it.
				foreach (var edit in new[] { "EditTeamName", "EditPlayerName", "EditColours" })
				{
					Assert.Contains("Title: \"Go Pro!!!\"", play.Do("click " + edit, "show PopUpDialog"));
					play.Do("click Button2");
				}
				// Typing into locked inputs is refused, and the host prints one line per attempt.
				Assert.Equal("TeamNameInput is locked\nPlayerNameInput is locked\n", play.Do("type TeamNameInput X", "type PlayerNameInput Y"));
				// Accepting the offer with Button1 leads to the start panel.
				Assert.StartsWith("open: StartPanel\n", play.Do("click EditColours", "click Button1", "wait 1", "show"));
			}
		}

		[Fact]
		public void WithProRenamingTheTeamAndAPlayerIsSavedAndFollowedByTheLeagues()
		{
			using (var play = new Play())
			{
				Play.GoPro();
				// With pro, each Edit unlocks its input for one entry and the input locks again
				// afterwards. The team name is saved title-cased.
				play.Do("click Team", "wait 1", "click EditTeamName", "type TeamNameInput red lions", "click EditPlayerName", "type PlayerNameInput Bola");
				Assert.Equal("TeamNameInput is locked\n", play.Do("type TeamNameInput X"));
				play.game.Restart();
				var team = Singleton<MyTeam>.Instance;
				Assert.Equal("Red Lions", team.teamName);
				Assert.Equal("RDL", team.shortTeamName);
				Assert.Equal("Bola", team.players[0].name);
				Assert.Contains("Red Lions", Play.Find<LeagueManager>("GameManager").leagues[0].teamsList);
				// The leagues replace "Home Team" with the new name in both memory and the saved
				// league data.
				Assert.DoesNotContain("Home Team", PlayerPrefs.GetString("leagueData1"));
				Assert.Contains("[Red Lions]", play.Do("click Team", "wait 1", "show TeamStatsPanel"));
			}
		}

		[Fact]
		public void WithProThePickerShowsEachPartsColourAndSavesANewOne()
		{
			using (var play = new Play())
			{
				Play.GoPro();
				var shirt = Singleton<MyTeam>.Instance.colours[4].color;
				// The picker opens on index 4's colour and Pants shows index 3's. Saving FF0000
				// while Pants is picked changes only that part.
				Assert.Contains("Hex: [92C7FF]", play.Do("click Team", "wait 1", "click EditColours", "wait 1", "show ColorPickerPanel"));
				Assert.Contains("Hex: [243240]", play.Do("click Pants", "show ColorPickerPanel"));
				play.Do("type Hex FF0000", "click Save", "click ColorPickerPanel/Back", "wait 1");
				play.game.Restart();
				var colours = Singleton<MyTeam>.Instance.colours;
				// The colour order is fixed: index 3 is Pants and index 4 is TShirt1, and the
				// in-match kit materials follow the same indices.
				Assert.Equal(new[] { "Socks", "Skin", "Default", "Pants", "TShirt1", "TShirt2", "Boots", "Hair" }, colours.ConvertAll(c => c.name));
				Assert.Equal(Color.red, colours[3].color);
				Assert.Equal(shirt, colours[4].color);

				play.Do("click Exhibition", "wait 1", "click Play", "wait 4");
				var kit = Play.Find<GameController>("GameController").playersHome[0].GetComponentInChildren<SkinnedMeshRenderer>().materials;
				Assert.Equal(Color.red, kit[3].GetColor("_Color"));
				Assert.Equal(shirt, kit[4].GetColor("_Color"));
			}
		}

		[Fact]
		public void TheTeamAndLeaderboardBackButtonsGoToThePanelBefore()
		{
			using (var play = new Play())
			{
				Assert.StartsWith("open: StartPanel\n", play.Do("click Team", "wait 1", "click Back", "wait 1", "show"));
				// Leaderboards opened from the start panel return to it.
				Play.Find<ScreenManager>("GameManager").ShowLeaderboards();
				Assert.StartsWith("open: StartPanel\n", play.Do("wait 1", "click Back", "wait 1", "show"));
			}
		}

		[Fact]
		public void BackAfterTheStoreGoesToTheMenuAndAfterAMatchToItsCompetition()
		{
			using (var play = new Play())
			{
				var sm = Play.Find<ScreenManager>("GameManager");
				play.Do("click Store", "wait 1");
				// The team panel opened after the store returns to StartPanel, not to the store.
				sm.ShowTeamPlayerPanel();
				Assert.StartsWith("open: StartPanel\n", play.Do("wait 1", "click TeamPanel/Back", "wait 1", "show"));
				// After the match-over panel, the leaderboard's Back goes to the panel named by
				// KindCompetition, here Tournament.
				sm.OpenPanel(sm.matchOverAnimator);
				PlayerPrefs.SetString("KindCompetition", "Tournament");
				sm.ShowLeaderboards();
				Assert.StartsWith("open: TournamentPanel\n", play.Do("wait 1", "click LeaderboardPanel/Back", "wait 1", "show"));
			}
		}
	}
}
