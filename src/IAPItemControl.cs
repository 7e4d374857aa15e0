/*
 * Drives one store item tile. On enable it finds the ItemPrice and ItemName child texts and fills
 * them for productID. The values come from the Soomla currency pack, the Huawei SKU cache or the
 * inspector price and currSymbol. On click it logs a Unity Analytics event and a Facebook checkout
 * event, then branches by platform into a direct grant, a Huawei purchase or a Paga purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class IAPItemControl : MonoBehaviour
{
	public string productID;
	GameManager gameManager;
	Text  itemPrice, itemName;
	public Image itemIcon;
	public float price;
	public string currSymbol;
	private SKUDetail huaweiSku;
	private HuaweiIAPHandler huaweiIAPHandler;
	private PagaIAPHandler pagaIAPHandler;


	void OnEnable()
	{
		var gm = GameObject.FindWithTag(Tags.GameManager);
		gameManager = gm.GetComponent<GameManager>();
		huaweiIAPHandler = gm.GetComponent<HuaweiIAPHandler>();
		pagaIAPHandler = gm.GetComponent<PagaIAPHandler>();

		// Children are matched by exact name; a missing one leaves its field null, and the later
		// .text assignment throws.
		var textObjs = gameObject.GetComponentsInChildren<Text>(); 
		for (var i = 0; i < textObjs.Length; i++)
		{
			if (textObjs[i].name == "ItemPrice")
			{
				itemPrice = textObjs[i];
			}
			else if (textObjs[i].name == "ItemName")
			{
				itemName = textObjs[i];
			}
		}
		List<VirtualCurrencyPack> packs = StoreInfo.CurrencyPacks;
    	VirtualCurrencyPack pack = packs.Find(x => x.ItemId == productID);
		if (pack != null)
		{
			var purchaseMarket = pack.PurchaseType as PurchaseWithMarket;
			// On Amazon or Apple with a pack found, the market price is shown and the method
			// returns, so the name is never set. When no pack is found, those platforms fall
			// through to the last else branch.
			if (gameManager.platform == PLATFORM.AMAZON || gameManager.platform == PLATFORM.APPLE)
			{
				itemPrice.text = "$" + string.Format("{0:0.00}", System.Convert.ToDecimal(purchaseMarket.GetPrice()));				
				return;
			}
			else
			{
				itemName.text = pack.Name;
			}
		}
		if (gameManager.platform == PLATFORM.HUAWEI)
		{
			huaweiSku = huaweiIAPHandler.getSKUDetail(productID);
			if (huaweiSku != null)
			{
				itemPrice.text = huaweiSku.price;
			}
		}
		else
		{
			// The "0" format rounds to a whole number, so price 149.6 with symbol "N" shows
			// "N150".
			itemPrice.text = currSymbol + string.Format("{0:0}", price);
		}
	}

	void OnDisable()
	{
	}

	public void OnClick()
	{
		Analytics.CustomEvent ("Initiating IAP Purchase", new Dictionary<string, object> {
			{ "publisher", GameManager.publisher },
			{ "item", productID },
			{ "price", price }
		});
		var fields = new Dictionary<string, object>();
		fields["fb_content_id"] = GameManager.publisher;
		fields["fb_content_type"] = price;
		fields["fb_num_items"] = 1;
		// Reports 1 when a Paga token is stored and 0 otherwise.
		fields["fb_payment_info_available"] = UserProfile.HasPagaToken() ? 1 : 0;
		fields["fb_currency"] = "NGN";
		FB.LogAppEvent(
			"fb_mobile_initiated_checkout",
			price,
			fields
		);
		if (gameManager.platform == PLATFORM.AMAZON || gameManager.platform == PLATFORM.APPLE)
		{
			// Grants one unit with no payment step on this branch; the final else branch behaves
			// the same for unlisted platforms.
			StoreInventory.GiveItem(productID, 1);
		}
		else if (gameManager.platform == PLATFORM.HUAWEI)
		{
			if (huaweiSku != null)
			{
				Debug.LogError ("Initiating Huawei Purchase...");
				huaweiIAPHandler.purchaseItem(huaweiSku);
			}
			else
			{
				Debug.LogError ("Not Initiating Huawei Purchase...");
				PopUpDialog popUpDialog = Singleton<PopUpDialog>.Instance;
				popUpDialog.ShowDialog("Purchase Error", "Unable to initiate purchase..., please make sure you have an active internet connection"
					, "OK", DoNothing);
			}
		}
		else if (gameManager.platform == PLATFORM.ALVATEC)
		{
			if(!UserProfile.HasPagaToken())
			{
					UnityEngine.Events.UnityAction setUpPagaWallet = () => { 
						pagaIAPHandler.InitPagaSignIn();
					};
					var popUp = (PopUpDialog) Singleton<PopUpDialog>.Instance;
					popUp.ShowDialog("Set up Paga Account", "You need a Paga Account to make purchases in this game, would you like to set one up now?"
						, "Yes", setUpPagaWallet, "No", DoNothing);
			}
			else
			{
				// The int cast drops the fraction of price before it reaches Paga.
				pagaIAPHandler.PurchaseItem((int)price, productID, currSymbol);
			}
		}
		else
		{
			StoreInventory.GiveItem(productID, 1);
		}
	}

	private void DoNothing()
	{
	}
}
