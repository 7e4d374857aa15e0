/*
 * Shows the energy-refill offer, prices it for the current platform, and routes the buy button to
 * the matching purchase path. OnEnable and Start fetch components from the object tagged as the
 * game manager. ShowBuyEnergyPopup needs both to have run, because it uses the animator and
 * `gameManager`. On Huawei it also caches the SKU that BuyMoreEnergy reads later. Both
 * BuyMoreEnergy overloads log an analytics event with the shown price, branch on platform in the
 * same order, and always close the dialog. A nested store listener holds the Unity IAP controller
 * and gives access to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Soomla.Store;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class BuyEnergyPopUpDialog : Singleton<BuyEnergyPopUpDialog> {

	private const string openTransitionName = "open";
	private const string closedStateName = "Closed";
	public Text priceUI;
	public float price;
	private GameManager gameManager;
	public string currSymbol;
	private SKUDetail huaweiSku;
	private HuaweiIAPHandler huaweiIAPHandler;
	private PagaIAPHandler pagaIAPHandler;

	#region Dialog Properties
	/// <summary>
	/// Soomla item id used for the store lookup and the Huawei SKU lookup. The parameterless
	/// BuyMoreEnergy also sends it to Paga as the item name.
	/// </summary>
	private string goodId = "energy_refill";
	#endregion  //Dialog Properties

	private EnergyResourceManager erm;
	private Animator anim;
	public AudioClip click;
	private int openParamAnimHash;
	private static BuyEnergyPopUpDialog buyEnergyPopupDialog;



	public void Dismiss()
	{
		anim.SetBool(openParamAnimHash, false);
		Singleton<AudioManager>.Instance.playSFX(this.gameObject, click);
	}

	void OnEnable()
	{
		var gm = GameObject.FindWithTag(Tags.GameManager);
		gameManager = gm.GetComponent<GameManager>();
		huaweiIAPHandler = gm.GetComponent<HuaweiIAPHandler>();
		pagaIAPHandler = gm.GetComponent<PagaIAPHandler>();
		// Hashed once here so that ShowBuyEnergyPopup and Dismiss can set the "open" bool without
		// string lookups.
		openParamAnimHash = Animator.StringToHash(openTransitionName);
	}

	void Start()
	{
		anim = GetComponent<Animator>();
		var gm = GameObject.FindWithTag(Tags.GameManager);
		erm = gm.GetComponent<EnergyResourceManager>();
	}	

	public void ShowBuyEnergyPopup()
	{	
		// Moving the dialog to the last sibling makes it draw above the other children of its
		// parent.
		transform.SetAsLastSibling();
		AudioSource audioSource = GetComponent<AudioSource>();
		audioSource.Play();	
		anim.SetBool(openParamAnimHash, true);

		// Both casts assume the item is a SingleUseVG bought through the market; any other item
		// type throws InvalidCastException.
		var energyRefill = (SingleUseVG)StoreInfo.GetItemByItemId(goodId);
		var pwm =(PurchaseWithMarket) energyRefill.PurchaseType;
		if (gameManager.platform == PLATFORM.AMAZON || gameManager.platform == PLATFORM.APPLE)
		{
			// The "0.00" format always prints two decimals, so a market price of 1 shows as
			// "$1.00".
			priceUI.text = "$" + string.Format("{0:0.00}", System.Convert.ToDecimal(pwm.GetPrice()));
		}
		else if (gameManager.platform == PLATFORM.HUAWEI)
		{
			// The SKU is cached for BuyMoreEnergy. When it is null, the price text keeps whatever
			// it held before, and the buy path shows an error instead.
			huaweiSku = huaweiIAPHandler.getSKUDetail(goodId);
			if (huaweiSku != null)
			{
				priceUI.text = huaweiSku.price;
			}
		}
		else
		{
			// Uses the inspector values, so currSymbol "N" with price 150 shows "N150.00".
			priceUI.text = currSymbol + string.Format("{0:0.00}", price);
		}
	}

	public void BuyMoreEnergy(Product product)
	{
		// Logs priceUI.text, which is whatever the most recent ShowBuyEnergyPopup wrote.
		Analytics.CustomEvent ("Buying Energy", new Dictionary<string, object> {
			{ "publisher", GameManager.publisher },
			{ "good", "energy" },
			{ "price", priceUI.text }
		});
		if (gameManager.platform == PLATFORM.AMAZON || gameManager.platform == PLATFORM.APPLE)
		{
			erm.RefillEnergy();
		}
		else if (gameManager.platform == PLATFORM.HUAWEI)
		{
			if (huaweiSku != null)
			{
				huaweiIAPHandler.purchaseItem(huaweiSku);
			}
			else
			{
				PopUpDialog popUpDialog = Singleton<PopUpDialog>.Instance;
				popUpDialog.ShowDialog("Purchase Error", "Unable to initiate purchase..., please make sure you have an active internet connection", "OK", DoNothing);
			}
		}
		else
		{
			// The int cast drops the fraction, so 150.9 is sent as 150. The item name here is
			// product.ToString(), not goodId.
			pagaIAPHandler.PurchaseItem((int)price, product.ToString(), currSymbol);
		}
		// Runs on every branch, including the Huawei error branch, so the dialog closes once the
		// purchase is handed off.
		Dismiss();
	}

	public void BuyMoreEnergy()
	{
		Analytics.CustomEvent ("Buying Energy", new Dictionary<string, object> {
			{ "publisher", GameManager.publisher },
			{ "good", "energy" },
			{ "price", priceUI.text }
		});
		if (gameManager.platform == PLATFORM.AMAZON || gameManager.platform == PLATFORM.APPLE)
		{
			erm.RefillEnergy();
		}
		else if (gameManager.platform == PLATFORM.HUAWEI)
		{
			if (huaweiSku != null)
			{
				huaweiIAPHandler.purchaseItem(huaweiSku);
			}
			else
			{
				PopUpDialog popUpDialog = Singleton<PopUpDialog>.Instance;
				popUpDialog.ShowDialog("Purchase Error", "Unable to initiate purchase..., please make sure you have an active internet connection", "OK", DoNothing);
			}
		}
		else
		{
			pagaIAPHandler.PurchaseItem((int)price, goodId, currSymbol );
		}
		Dismiss();
	}

	private void DoNothing()
	{
	}

	/// <summary>
	/// The instance is created eagerly, and its constructor loads the default catalog. `controller`
	/// stays null until Unity IAP calls OnInitialized, so InitiatePurchase called before then only
	/// logs an error.
	/// </summary>
	public class EnergyRefillStoreManager : IStoreListener {

		private ProductCatalog catalog;
		protected IStoreController controller;
		protected IExtensionProvider extensions;
		private static EnergyRefillStoreManager instance = new EnergyRefillStoreManager ();
		public static EnergyRefillStoreManager Instance { get { return instance;} }
		private EnergyRefillStoreManager() {
			catalog = ProductCatalog.LoadDefaultCatalog ();
			var module = StandardPurchasingModule.Instance();
			module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		}

		public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;
		}

		public void InitiatePurchase (string productID) {
			if (controller == null) {
				Debug.LogError ("Purchase failed because Purchasing was not initialized correctly");
				return;
			}
			controller.InitiatePurchase (productID);
		}

		public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e) {
			Debug.Log ("Purchase completed: " + e.purchasedProduct.definition.id);
			// Only "buy_energy" is marked Complete. Every other product is returned as Pending, so
			// Unity IAP keeps it unconfirmed.
			if ("buy_energy" == e.purchasedProduct.definition.id) {
				return PurchaseProcessingResult.Complete;
			} else {
				return PurchaseProcessingResult.Pending;
			}
		}

		public void OnInitializeFailed (InitializationFailureReason error) {
			Debug.LogError (string.Format("Purchasing failed to initialize. Reason: {0}", error.ToString()));
		}

		public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
			Debug.LogError (string.Format("Purchase Failed. Reason: {0}", reason.ToString()));
		}
	}
}
