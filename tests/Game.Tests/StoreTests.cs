/*
 * Exercises in-app purchases: the store list, linking a Paga account through the web view's
 * authorization redirect, and the referral-code prompt on a first payment. It also covers how paid
 * and unpaid answers change the wallet, energy and the go_pro item. Tests that make requests open
 * Play.Server() before the Play, and its PaymentsAnswerPaid flag decides whether payments succeed.
 * Link and Pay bundle the click sequences, and balances are read through Soomla's StoreInventory.
 */
using Soomla.Store;
using Xunit;

namespace Game.Tests
{
	/// <summary>The store and its payments through Paga, each test against its own server stand-in (which serves Paga's host too).</summary>
	public class StoreTests
	{
		/// <summary>From the store's first item: "Yes" to setting up Paga, the sign-in page's code, the token exchange; the answer's dialog.</summary>
		static string Link(Play play)
		{
			// Button1 of the setup dialog is "Yes". The web command delivers the redirect with an
			// authorization code, and each wait gives the page load and the token exchange time to
			// finish.
			play.Do("click Store", "click coins_50/Buy", "click PopUpDialog/Button1", "wait 1", "web uniwebview://auth?code=c0de", "wait 1");
			string answer = play.Do("show PopUpDialog");
			// Closing the answer dialog leaves the store open for the next step.
			play.Do("click PopUpDialog/Button1");
			return answer;
		}

		/// <summary>The clicks that start a payment, "No Thanks" to a referral code if asked, "Proceed"; the answer's dialog.</summary>
		static string Pay(Play play, params string[] clicks)
		{
			foreach (var click in clicks) play.Do("click " + click);
			// Only a first-time payer gets the referral prompt, so "No" is clicked only then.
			// Button1 then proceeds, and two seconds cover the payment answer.
			if (UserProfile.IsFirstTimer()) play.Do("click RefCodePopUpDialog/No");
			return play.Do("click PopUpDialog/Button1", "wait 2", "show PopUpDialog");
		}

		[Fact]
		public void TheStoreShowsEachPacksNameAndPrice()
		{
			using (var play = new Play())
			{
				string store = play.Do("click Store", "show StorePanel");
				Assert.Contains("ItemName: \"50 Coins\"\n      ItemPrice: \"N200\"", store);
				Assert.Contains("ItemName: \"25,000 Coins\"\n      ItemPrice: \"N4000\"", store);
				Assert.Contains("ItemName: \"3 Golden Boots\"\n      ItemPrice: \"N400\"", store);
				Assert.Contains("ItemName: \"100 Alvatec Credits\"\n      ItemPrice: \"N500\"", store);
				// Each pack is one IAPItemControl, and the store holds 13 of them.
				Assert.Equal(13, UnityEngine.Object.FindObjectsOfType<IAPItemControl>().Length);
			}
		}

		[Fact]
		public void BuyingWithNoPagaLinkAsksToSetOneUpAndTheWebViewsSignInLinksItForASignedInPlayer()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				Assert.Contains("Title: \"Set up Paga Account\"", play.Do("click Store", "click coins_50/Buy", "show PopUpDialog"));
				// "Yes" loads the authorization page in the web view, which play.Printed captures
				// from the host's output.
				Assert.Contains("[web view] loading https://www.mypaga.com/paga-webservices/oauth2/authorization?client_id=", play.Printed("click PopUpDialog/Button1", "wait 1"));
				// Without a signed-in player the redirect stores no token, and the dialog asks for
				// a sign-in first.
				Assert.Contains("Message: \"Please sign in with Facebook to link your Paga account\"", play.Do("web uniwebview://auth?code=c0de", "wait 1", "show PopUpDialog"));
				Assert.False(UserProfile.HasPagaToken());

				play.Do("click PopUpDialog/Button1", "click StorePanel/Back", "wait 1");
				play.SignIn();
				// After signing in, the same flow links the account, and the token survives a
				// restart.
				Assert.Contains("Your Paga Account has successfully been linked", Link(play));
				play.game.Restart();
				Assert.True(UserProfile.HasPagaToken());
			}
		}

		[Fact]
		public void ThePagaSignInStillLinksAfterItsHandlerIsDisabledAndEnabledAgain()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				var paga = Play.Find<PagaIAPHandler>("GameManager");
				// Disabling and re-enabling the handler must keep the redirect handled, so the
				// link still completes.
				paga.enabled = false;
				paga.enabled = true;
				Assert.Contains("Your Paga Account has successfully been linked", Link(play));
				Assert.True(UserProfile.HasPagaToken());
			}
		}

		[Fact]
		public void TheFirstPaymentAsksForAReferralCodeRefusingAnEmptyOne()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				Link(play);
				Assert.Contains("Title: \"First Time?\"", play.Do("click coins_50/Buy", "show RefCodePopUpDialog"));
				// An empty code is refused: the referral dialog stays open over the store with an
				// error, and only "No" moves on to the purchase confirmation.
				string refused = play.Do("click RefCodePopUpDialog/Ok", "show");
				Assert.StartsWith("open: StorePanel, RefCodePopUpDialog\n", refused);
				Assert.Contains("Error: \"Please enter a proper referral code...\"", refused);
				Assert.Contains("Message: \"You are about to purchase coins_50 at N200\"", play.Do("click RefCodePopUpDialog/No", "show PopUpDialog"));
			}
		}

		[Fact]
		public void AnUnpaidPaymentGivesNothingAndOffersToFundTheAccountOnPagasPage()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				Link(play);
				// An unpaid answer shows Insufficient Balance and leaves coins at 0. Its Button1
				// opens the funding page with a six-character reference and a one-time token.
				Assert.Contains("Title: \"Insufficient Balance\"", Pay(play, "coins_50/Buy"));
				Assert.Contains("Coins: \"0\"", play.Do("show Wallet"));
				Assert.Matches("\\[web view\\] loading https://www.mypaga.com/paga-webservices/oauth2/ots/fundAccount\\?referenceNumber=.{6}&oneTimeToken=ott-",
					play.Printed("click PopUpDialog/Button1", "wait 1"));
			}
		}

		[Fact]
		public void EnergyAndGoProGoTheSameWayAndGiveNothingUnpaid()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				Link(play);
				var energy = Play.Find<EnergyResourceManager>("GameManager");
				// Energy of 5 less 3 leaves 2, which must still be 2 after an unpaid energy
				// purchase.
				energy.ReduceEnergy(3);
				Assert.Contains("Price: \"N200.00\"", play.Do("click StorePanel/Back", "wait 1", "click BuyEnergy", "show BuyEnergyPopUpDialog"));
				Assert.Contains("Title: \"Insufficient Balance\"", Pay(play, "BuyEnergyPopUpDialog/Buy"));
				Assert.Equal(2, energy.energy);

				// Button2 closes the failure dialog so that GoPro can open its own offer.
				play.Do("click PopUpDialog/Button2");
				Assert.Contains("for N200 only?", play.Do("click GoPro", "show PopUpDialog"));
				Assert.Contains("Title: \"Insufficient Balance\"", Pay(play, "PopUpDialog/Button1"));
				Assert.Equal(0, StoreInventory.GetItemBalance("go_pro"));
			}
		}

		[Fact]
		public void APaymentWithALinkTheServerDoesNotHoldAsksToRelink()
		{
			using (var server = Play.Server())
			using (var play = new Play())
			{
				play.SignIn();
				// With no Link, this player's payment fails authorization, and the dialog's
				// Button1 opens the authorization page again.
				Assert.Contains("Title: \"App authorization failed\"", Pay(play, "BuyEnergy", "BuyEnergyPopUpDialog/Buy"));
				Assert.Contains("oauth2/authorization?", play.Printed("click PopUpDialog/Button1", "wait 1"));
			}
		}

		[Fact]
		public void OnlyAPaidAnswerGivesCoinsBootsCreditsWithTheReferralsTicketsEnergyAndGoPro()
		{
			using (var server = Play.Server())
			{
				string adaCode;
				// A first player signs in as "ada" only to get a referral code, which the second
				// player enters later.
				using (var ada = new Play())
				{
					ada.SignIn("ada");
					adaCode = UserProfile.GetRefCode();
				}
				// From here on, every payment answers as paid.
				server.PaymentsAnswerPaid = true;
				using (var play = new Play())
				{
					play.SignIn();
					Link(play);
					Assert.Contains("Title: \"Success\"", Pay(play, "coins_50/Buy"));
					play.Do("click PopUpDialog/Button1");
					Pay(play, "boots_3/Buy");
					// The third purchase enters ada's code in the referral dialog, and the 5
					// tickets checked below come with it.
					play.Do("click PopUpDialog/Button1", "click credits_100/Buy", "type RefCode " + adaCode);
					play.Do("click RefCodePopUpDialog/Ok", "click PopUpDialog/Button1", "wait 1", "click PopUpDialog/Button1");
					// Coins, boots and credits come only from the three paid purchases: 50, 3 and
					// 100.
					string wallet = play.Do("click StorePanel/Back", "wait 1", "show StartPanel") + play.Do("show Wallet");
					Assert.Contains("Coins: \"50\"", wallet);
					Assert.Contains("Boots: \"3\"", wallet);
					Assert.Contains("Credits: \"100\"\n  Tickets: \"5\"", wallet);

					var energy = Play.Find<EnergyResourceManager>("GameManager");
					energy.ReduceEnergy(3);
					// 5 less 3 leaves 2, and a paid energy purchase refills it to 5, so the wallet
					// draws five bars.
					Pay(play, "BuyEnergy", "BuyEnergyPopUpDialog/Buy");
					Assert.Equal(5, energy.energy);
					Assert.Contains("Bar: \"|\" x5", play.Do("click PopUpDialog/Button1", "show Wallet"));
					Assert.Contains("unlocked pro features", Pay(play, "GoPro", "PopUpDialog/Button1"));
					Assert.Equal(1, StoreInventory.GetItemBalance("go_pro"));
					// Once go_pro is owned, the start panel no longer offers GoPro after a
					// restart.
					play.game.Restart();
					Assert.DoesNotContain("GoPro", play.Do("wait 1", "show StartPanel"));
				}
			}
		}

		[Fact]
		public void HuaweiBillingAnswersUnpaidAndGivesNothing()
		{
			using (var play = new Play())
			{
				// The Huawei handler is called directly. Its billing answers unpaid here, so an
				// error dialog opens and the coin balance stays 0.
				Play.Find<HuaweiIAPHandler>("GameManager").purchaseItem(new SKUDetail { productId = "coins_50", title = "50 Coins", price = "N200", currCode = "NGN" });
				Assert.Contains("Title: \"Purchase Error\"", play.Do("wait 1", "show PopUpDialog"));
				Assert.Equal(0, StoreInventory.GetItemBalance("currency_coin"));
			}
		}
	}
}
