/*
 * Tests skill training: buying an upgrade with coins, the timer TrainingManager runs for it, and
 * speeding it up with golden boots. It also tests using a finished training to raise the skill.
 * Earn puts currency straight into Soomla's inventory. Restarts and panel reloads check that the
 * timer and the finished state carry over.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TrainingTests
	{
		/// <summary>Coins earned from matches (the match rewards are not in yet), and golden boots.</summary>
		static void Earn(int coins, int boots = 0)
		{
			StoreInventory.GiveItem("currency_coin", coins);
			if (boots > 0) StoreInventory.GiveItem("currency_boot", boots);
		}

		static TeamPlayer LastMan { get { return Singleton<MyTeam>.Instance.players[0]; } }

		[Fact]
		public void UpgradingASkillAsksToBuyTakesItsCoinsRaisesItsLevelAndStartsATraining()
		{
			using (var play = new Play())
			{
				// The level 1 upgrade costs 50, so 300 coins leave 250, and the training starts at
				// 60 s.
				Earn(300);
				string buy = play.Do("click Team", "wait 1", "click AttackUpgrade", "show BuyPopUpDialog");
				Assert.Contains("Title: \"Last Man Attack Upgrade Level 1\"", buy);
				Assert.Contains("Price: \"50\"", buy);
				string shown = play.Do("click Buy", "show");
				Assert.Equal(250, StoreInventory.GetItemBalance("currency_coin"));
				Assert.Equal(1, StoreInventory.GetGoodUpgradeLevel("lastman_attack"));
				Assert.Contains("Title: \"Speed Up Training\"", shown);
				Assert.Contains("AttackComplete: (Complete)", shown);
				Assert.Equal(60f, LastMan.trainings[0].timer);
				play.Do("wait 2.5");
				// 2.5 s after a 60 s start, 57.5 s remain, which shows as 0:58.
				Assert.Equal("0:58", Play.Find<CompleteSkillBtnControl>("AttackComplete").timer.text);
				// MyTeam's player and TrainingManager hold the same training object, so a single
				// timer serves both.
				Assert.Same(LastMan.trainings[0], Play.Find<TrainingManager>("GameManager").trainings[0]);

				// Picking a league reloads the team; the training runs on from where it was.
				play.Do("click Button2", "click TeamPanel/Back", "wait 1", "click League", "wait 1", "click LeagueSelectPanel/Back", "wait 1", "click Team", "wait 1");
				// About 6.5 s of waiting in all leaves 53.5 s, shown as 0:54.
				Assert.Equal("0:54", Play.Find<CompleteSkillBtnControl>("AttackComplete").timer.text);

				// The training ends while another player is shown: his card keeps his own buttons.
				string other = play.Do("click Button2", "click Left", "wait 60", "show PlayerPanel");
				Assert.Contains("AttackUpgrade: (Upgrade)", other);
				Assert.DoesNotContain("AttackUse", other);
			}
		}

		[Fact]
		public void WithTooFewCoinsTheUpgradeOffersTheStoreAndPastLevelFourThereIsNoMore()
		{
			using (var play = new Play())
			{
				// 49 coins is one short of the 50 price, so Button1 leads to the store and nothing
				// is taken.
				Earn(49);
				Assert.Contains("You don't have enough coins", play.Do("click Team", "wait 1", "click AttackUpgrade", "show PopUpDialog"));
				Assert.StartsWith("open: StorePanel\n", play.Do("click Button1", "wait 1", "show"));
				Assert.Equal(49, StoreInventory.GetItemBalance("currency_coin"));

				// With currentLeague set to 4 and speed level 4 owned, the upgrade dialog reports
				// no further level.
				Singleton<MyTeam>.Instance.currentLeague = 4;
				StoreInventory.GiveItem("lastman_speed_upgrade_4", 1);
				Assert.Contains("There are no more upgrades", play.Do("click StorePanel/Back", "wait 1", "click SpeedUpgrade", "show PopUpDialog"));
			}
		}

		[Fact]
		public void SpeedingUpTakesTheBootsAndFinishesTheTrainingAtOnceAndWithTooFewItSaysSo()
		{
			using (var play = new Play())
			{
				Earn(100, 1);
				// One boot pays for speeding up this training: it completes at once and leaves
				// TrainingManager's list.
				play.Do("click Team", "wait 1", "click AttackUpgrade", "click Buy");
				Assert.Contains("Price: \"x 1\"", play.Do("click Button1", "show SpeedUpDialog"));
				string card = play.Do("click SpeedUp", "show PlayerPanel");
				Assert.Equal(0, StoreInventory.GetItemBalance("currency_boot"));
				Assert.True(LastMan.trainings[0].isCompleted);
				Assert.Empty(Play.Find<TrainingManager>("GameManager").trainings);
				Assert.Contains("AttackUse: (Use)", card);
				Assert.DoesNotContain("AttackComplete", card);

				// A second training with no boots left cannot be sped up.
				play.Do("click DefenseUpgrade", "click Buy", "click Button2");
				Assert.Contains("You don't have enough golden boots", play.Do("click DefenseComplete", "show PopUpDialog"));
			}
		}

		[Fact]
		public void ATrainingRunsOutAcrossARestartAndUsingItRaisesTheSkillForTheNextMatch()
		{
			using (var play = new Play())
			{
				Earn(50);
				play.Do("click Team", "wait 1", "click AttackUpgrade", "click Buy", "click Button2", "wait 30");
				play.game.Restart();
				// The 30 s waited before the restart leave 30 s on the saved timer.
				Assert.Equal(30f, LastMan.trainings[0].timer);
				play.Do("click Team", "wait 1", "wait 30");
				string card = play.Do("wait 1", "show PlayerPanel");
				Assert.Contains("AttackUse: (Use)", card);
				Assert.DoesNotContain("AttackComplete", card);

				Assert.Contains("Title: \"Great Work!!!\"", play.Do("click AttackUse", "show PopUpDialog"));
				// Using the training raises attack to 0.25, after which level 2 must be unlocked
				// before another upgrade.
				Assert.Contains("need to unlock level 2", play.Do("click Button1", "click AttackUpgrade", "show PopUpDialog"));
				play.game.Restart();
				Assert.Equal(0.25f, LastMan.attack);
				Assert.Empty(LastMan.trainings);

				play.Do("click Exhibition", "wait 1", "click Play", "wait 3.5");
				// The home player in the next match carries the raised 0.25 attack.
				Assert.Equal(0.25f, Play.Find<GameController>("GameController").playersHome[0].attack);
			}
		}
	}
}
