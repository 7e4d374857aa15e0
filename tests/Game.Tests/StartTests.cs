/*
 * Covers the first screens: the start panel, and team data written to PlayerPrefs on the first
 * start and read back after a restart. It also covers panel switching with Back and queued
 * pop-ups. Restart keeps PlayerPrefs, so values written before it are what the next start loads.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheGameStartsAtTheStartPanel()
		{
			using (var play = new Play())
			{
				Assert.StartsWith("open: StartPanel\n", play.Do("show"));
			}
		}

		[Fact]
		public void TheTeamsDataIsMadeOnTheFirstStartAndReadBackOnTheNext()
		{
			using (var play = new Play())
			{
				Assert.Equal("Home Team", Singleton<MyTeam>.Instance.teamName);
				string league = PlayerPrefs.GetString("leagueData1");
				Assert.Contains("Home Team", league);
				// The first start writes league data from leagueData1 to leagueData4, and the
				// first league lists the player's team.
				Assert.True(PlayerPrefs.HasKey("leagueData4"));
				Singleton<MyTeam>.Instance.AddXP(7, 1);

				play.game.Restart();

				Assert.Equal(7, Singleton<MyTeam>.Instance.XP);
				Assert.Equal(league, PlayerPrefs.GetString("leagueData1"));
				var lm = Play.Find<LeagueManager>("GameManager");
				// The league manager's team list must equal the saved JSON's teamsList strings, in
				// the same order.
				Assert.Equal(new JSONObject(league)["teamsList"].list.ConvertAll(t => t.str), lm.leagues[0].teamsList);
			}
		}

		[Fact]
		public void APanelOpensInPlaceOfTheOneBeforeAndBackReturnsToIt()
		{
			using (var play = new Play())
			{
				Assert.StartsWith("open: StorePanel\n", play.Do("click Store", "wait 1", "show"));
				// Opening a panel deactivates StartPanel under Canvas instead of layering over it.
				Assert.False(HostGame.Find("Canvas").transform.Find("StartPanel").gameObject.activeSelf);
				Assert.StartsWith("open: StartPanel\n", play.Do("click Back", "wait 1", "show"));
			}
		}

		[Fact]
		public void APopUpShowsItsTextAndItsButtonRunsItsActionAndClosesIt()
		{
			using (var play = new Play())
			{
				int clicked = 0;
				PopUpDialog.Instance.ShowDialog("Title", "Hello", "OK", () => clicked++);
				// The second dialog waits behind the first, which shows alone with one button.
				// Each Button1 click runs that dialog's action (1, then +10 gives 11), and the
				// last click leaves no PopUpDialog open.
				PopUpDialog.Instance.ShowDialog("Second", "Waiting", "Fine", () => clicked += 10);
				string shown = play.Do("show PopUpDialog");
				Assert.Contains("Message: \"Hello\"", shown);
				Assert.Contains("Button1: (OK)", shown);
				Assert.DoesNotContain("Button2", shown);

				play.Do("click Button1");
				Assert.Equal(1, clicked);
				Assert.Contains("Message: \"Waiting\"", play.Do("show PopUpDialog"));
				play.Do("click Button1");
				Assert.Equal(11, clicked);
				Assert.DoesNotContain("PopUpDialog", play.Do("show").Split('\n')[0]);
			}
		}
	}
}
