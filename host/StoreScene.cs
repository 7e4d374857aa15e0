using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using static Host.MainScene;

namespace Host
{
	/// <summary>The store: an item per coin and boot pack of the catalogue and a credits item, priced in naira; the Go Pro button, the buy-energy dialog on the wallet bar's button, the referral-code dialog, and the payment handlers on the GameManager.</summary>
	public static class StoreScene
	{
		/// <summary>The naira the scene asks for each dollar of a pack's market price, as Go Pro's N200 for 0.99.</summary>
		const int NairaPerDollar = 200;

		public static void Build(ScreenManager sm, Transform canvas)
		{
			var paga = sm.gameObject.AddComponent<PagaIAPHandler>();
			sm.gameObject.AddComponent<HuaweiIAPHandler>();

			var items = Make("Items", sm.storeAnimator.transform).transform;
			foreach (var pack in new LandaTroAssets().GetCurrencyPacks())
			{
				double dollars = double.Parse(((PurchaseWithMarket)pack.PurchaseType).GetPrice(), CultureInfo.InvariantCulture);
				Item(items, pack.ItemId, "", (int)Math.Round(dollars) * NairaPerDollar);
			}
			Item(items, "credits_100", "100 Alvatec Credits", 500);

			var goPro = MakeButton("GoPro", sm.startScnAnimator.transform, "Go Pro!!!");
			goPro.onClick.AddListener(goPro.gameObject.AddComponent<GoProControl>().OnClick);

			var energy = Dialog("BuyEnergyPopUpDialog", canvas).AddComponent<BuyEnergyPopUpDialog>();
			Label("Title", energy.transform, "Buy Energy");
			energy.priceUI = Label("Price", energy.transform);
			energy.price = 200;
			energy.currSymbol = "N";
			MakeButton("Buy", energy.transform, "Buy", energy.BuyMoreEnergy);
			MakeButton("Cancel", energy.transform, "Cancel", energy.Dismiss);
			var buyEnergy = canvas.GetComponentInChildren<EnergyMeter>().buyEnergyButton;
			buyEnergy.onClick.AddListener(buyEnergy.gameObject.AddComponent<OpenBuyEnergyPanel>().OnClick);

			var refCode = Dialog("RefCodePopUpDialog", canvas).AddComponent<RefCodePopUpDialog>();
			refCode.title = Label("Title", refCode.transform);
			refCode.message = Label("Message", refCode.transform);
			var input = Make("RefCode", refCode.transform).AddComponent<InputField>();
			input.onEndEdit.AddListener(paga.OnEnterRefCode);
			refCode.error = Label("Error", refCode.transform);
			refCode.okButton = MakeButton("Ok", refCode.transform, "");
			refCode.noButton = MakeButton("No", refCode.transform, "");
		}

		/// <summary>A store item: its name and price, and its Buy button.</summary>
		static void Item(Transform items, string productID, string name, int price)
		{
			var item = Make(productID, items);
			Label("ItemName", item.transform, name);
			Label("ItemPrice", item.transform);
			var control = item.AddComponent<IAPItemControl>();
			control.productID = productID;
			control.price = price;
			control.currSymbol = "N";
			MakeButton("Buy", item.transform, "Buy", control.OnClick);
		}
	}
}
