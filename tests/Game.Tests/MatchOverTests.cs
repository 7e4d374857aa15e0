/*
 * Checks what follows a played exhibition: the match-over panel's rewards, the return to the main
 * menu, and the energy each match uses. PlayExhibition seeds the random generator and plays to
 * full time with tackling. It takes the score from GameController before the 30-second match-over
 * sequence and returns it as home, then away. Rewards are compared with the store balance, the
 * wallet labels and the saved team data, also after a restart.
 */
using System.Linq;
using Host;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MatchOverTests
	{
		/// <summary>An exhibition played to full time, tackling, and its match-over sequence to the end.</summary>
		static int[] PlayExhibition(Play play, int seed)
		{
			UnityEngine.Random.InitState(seed);
			play.Do("click Exhibition", "wait 1", "click Play", "wait 4");
			MatchTests.PlayToFullTimeTackling(play);
			var controller = Play.Find<GameController>("GameController");
			// Read before waiting, while the match's controller is still loaded.
			var score = new[] { controller.score_home, controller.score_away };
			play.Do("wait 30");
			return score;
		}

		[Fact]
		public void AfterAMatchThePanelCountsUpTheRewardsWhichAreSavedAndShownAgain()
		{
			using (var play = new Play())
			{
				var score = PlayExhibition(play, 1);
				string shown = play.Do("show MatchOverPanel");
				Assert.Contains("HomeScore: \"" + score[0] + "\"", shown);
				Assert.Contains("AwayScore: \"" + score[1] + "\"", shown);
				Assert.Contains(score[0] > score[1] ? "You Win!!!" : score[0] < score[1] ? "You Lose!!!" : "It's a draw...", shown);
				var rows = HostGame.Find("Table").GetComponentsInChildren<MatchSummaryRow>();
				// The six reward rows come in this order, and the Goals row pays 5 coins per goal,
				// so 2 goals show "x 2" and score 10.
				Assert.Equal(new[] { "Win", "Draw", "Goals", "Shots On Goal", "Tackles", "Saves" }, rows.Select(r => r.item.text));
				Assert.Equal("x " + score[0], rows[2].count.text);
				Assert.Equal(score[0] * 5, rows[2].pointsScore);
				// The coins shown are the sum of all rows, and that amount must match both the
				// coin balance and the wallet label.
				int coins = rows.Sum(r => r.pointsScore);
				Assert.True(coins > 0);
				Assert.Contains("Coins: \"" + coins + "\"", shown);
				Assert.Equal(coins, StoreInventory.GetItemBalance("currency_coin"));
				Assert.Equal(coins.ToString(), Play.Find<Text>("Wallet/Coins").text);
				int xp = Singleton<MyTeam>.Instance.XP;
				// The XP bar fills XP/200 of its length, compared to three decimals.
				Assert.Equal(xp / 200f, Play.Find<Image>("Wallet/XPBar").fillAmount, 3);
				Assert.Equal(1, Singleton<MyTeam>.Instance.teamStats.gamesPlayed);
				Assert.Equal(score[0], Singleton<MyTeam>.Instance.teamStats.goalsScored);

				play.game.Restart();
				play.Do("wait 1");
				Assert.Equal(coins.ToString(), Play.Find<Text>("Wallet/Coins").text);
				Assert.Equal(xp, Singleton<MyTeam>.Instance.XP);
				Assert.Equal(1, Singleton<MyTeam>.Instance.teamStats.gamesPlayed);
			}
		}

		[Fact]
		public void DoneGoesBackToTheMainMenuAndUnloadsTheMatch()
		{
			using (var play = new Play())
			{
				PlayExhibition(play, 5);
				Assert.StartsWith("open: StartPanel", play.Do("click Done", "wait 2", "show"));
				// No object tagged GameController remains after Done.
				Assert.Null(GameObject.FindWithTag(Tags.GameController));
			}
		}

		[Fact]
		public void EachMatchTakesAnEnergyUnitThatComesBackWithTime()
		{
			using (var play = new Play())
			{
				string full = play.Do("wait 0.1", "show Wallet");
				// A fresh game has five energy units and no buy-energy offer.
				Assert.Contains("Bar: \"|\" x5", full);
				Assert.DoesNotContain("BuyEnergy", full);
				play.Do("click Exhibition", "wait 1", "click Play", "wait 2");
				string shown = play.Do("show Wallet");
				Assert.Contains("Bar: \"|\" x4", shown);
				// The match took one unit, and the refill countdown starts just under five
				// minutes, at "4:5…".
				Assert.Contains("EnergyTimer: \"4:5", shown);

				// Quitting the start keeps the time left to the next unit.
				Engine.Shutdown();
				// After a shutdown and 60 seconds away, the countdown reads "3:5…", so it kept
				// running while the game was closed. 300 more seconds bring the fifth unit back
				// and clear the timer.
				play.Quit("wait 60");
				play.game.Start();
				Assert.Contains("EnergyTimer: \"3:5", play.Do("wait 1", "show Wallet"));
				Assert.Equal(4, Play.Find<EnergyResourceManager>("GameManager").energy);
				play.Do("wait 300");
				Assert.Equal(5, Play.Find<EnergyResourceManager>("GameManager").energy);
				string wallet = play.Do("show Wallet");
				Assert.Contains("Bar: \"|\" x5", wallet);
				Assert.Contains("EnergyTimer: \"\"", wallet);
			}
		}
	}
}
