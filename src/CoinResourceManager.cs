/*
 * Displays the coin balance held in the Soomla store inventory and animates the icon when coins
 * change. A nested singleton acts as the Unity IAP listener: when a purchased product's id
 * contains "coin_pack", it calls updateBalance on whichever CoinResourceManager last registered
 * itself in OnEnable. That call re-reads the inventory after one second. A CoinsUpdatedEvent
 * instead drives a coroutine that pulses the icon, writes the new number and then raises
 * CoinsUpdateCompletedEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections;
using Soomla.Store;

public class CoinResourceManager : MonoBehaviour {

	/// <summary>
	/// Receives Unity IAP callbacks and forwards completed coin purchases to the registered
	/// manager.
	/// </summary>
	public class CoinResourceStoreManager : IStoreListener {

		private CoinResourceManager crm;
		private ProductCatalog catalog;
		private EnergyResourceManager erm;
		
		/// <summary>
		/// Looks up the object tagged as the game manager, so the first access to Instance needs
		/// that object in the scene.
		/// </summary>
		private CoinResourceStoreManager() {
			
			// grab the game manager
			GameObject gameManager;
			gameManager = GameObject.FindWithTag (Tags.GameManager);
			
			// grab the energy resource manager
			erm = gameManager.GetComponent<EnergyResourceManager>();

			catalog = ProductCatalog.LoadDefaultCatalog ();

			StandardPurchasingModule module = StandardPurchasingModule.Instance();
			// This setting only affects the fake store that Unity IAP uses when no real store is
			// available.
			module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;


		}
		
		/// <summary>
		/// Created once, when the class is first used.
		/// </summary>
		private static CoinResourceStoreManager instance = new CoinResourceStoreManager ();
		
		public static CoinResourceStoreManager Instance {
			
			get {
				
				return instance;
				
			}
		}

		/// <summary>
		/// Holds only one manager, so each call replaces the previous one.
		/// </summary>
		public void AddCoinResourceManager(CoinResourceManager crm){
			Debug.Log ("Adding coin resource manager...");
			this.crm = crm;
		}
		
		protected IStoreController controller;
		protected IExtensionProvider extensions;

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {

			this.controller = controller;
			this.extensions = extensions;
		}

		public void InitiatePurchase(string productID){
		}
		
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {

			Debug.Log ("Processing purchase: " + e.purchasedProduct.definition.id);

			// The match is on a substring, so an id such as "coin_pack_100" counts. Complete
			// confirms the purchase. Any other product is left Pending and stays unconfirmed.
			if (e.purchasedProduct.definition.id.Contains("coin_pack")) {
				// The balance text is refreshed one second later, not straight away.
				crm.updateBalance();
				
				return(PurchaseProcessingResult.Complete);
			} else {
				return (PurchaseProcessingResult.Pending);
			}
		}
		
		public void OnInitializeFailed(InitializationFailureReason error) {
			Debug.LogError(string.Format("Purchasing failed to initialize. Reason: {0}", error.ToString()));
		}
		
		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
			Debug.LogError(string.Format("Purchase Failed. Reason: {0}", reason.ToString()));
		}
	}

	public Text balance;
	public Image coinIcon;

	
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable(){

		// If Soomla is not ready, the balance is read when the store-initialized event arrives,
		// with a timed retry after 0.5s as well.
		if (SoomlaStore.Initialized) {
			initializeCoins ();
		} else {
			// add event listener
			Events.instance.AddListener<IAPStoreInitialized>(OnStoreInitialized);
			
			Invoke("initializeCoins", 0.5f);
		}

		// add event listener
		Events.instance.AddListener<CoinsUpdatedEvent>(OnCoinsUpdated);

		// add the coin resource manager
		CoinResourceStoreManager.Instance.AddCoinResourceManager (this);
	}

	void initializeCoins(){
		// update balance
		balance.text = Soomla.Store.StoreInventory.GetItemBalance ("currency_coin").ToString ();

	}
	
	void OnDisable(){
		// remove listener
		Events.instance.RemoveListener<CoinsUpdatedEvent>(OnCoinsUpdated);
		Events.instance.RemoveListener<IAPStoreInitialized>(OnStoreInitialized);
	}
	
	// event handler for coins updated event
	void OnCoinsUpdated(CoinsUpdatedEvent coinsUpdatedEvent)
	{
		StartCoroutine (DoCoinsCountUP (coinsUpdatedEvent.newCoins, coinsUpdatedEvent.amountAdded));
	}
	
	// event handler for Store initialized
	void OnStoreInitialized(IAPStoreInitialized iapInitialized)
	{
		initializeCoins ();
	}
	
	/// <summary>
	/// The whole sequence takes about one second, or half a second when there is no icon. The done
	/// event is raised only after the icon starts scaling back.
	/// </summary>
	IEnumerator DoCoinsCountUP(int coinsBalance, int amountAdded) {
		
		Debug.Log ("Starting coins count up");
		
		// animate coin icon
		if (coinIcon != null){
			iTween.ScaleTo(coinIcon.gameObject, iTween.Hash ("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.5f));
			// pause for 0.5s
			yield return new WaitForSeconds(0.5f);
		}
		
		// update the text
		balance.text = coinsBalance.ToString ();

		// pause for 0.5s
		yield return new WaitForSeconds(0.5f);
		
		// animate coin icon
		if (coinIcon != null){
			iTween.ScaleTo(coinIcon.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f));
		}
		
		// Raise done event
		Events.instance.Raise(new CoinsUpdateCompletedEvent());
	}
	
	public void updateBalance(){
		Debug.Log ("Updating coin balance");
		// The one-second delay gives the inventory time to reflect the purchase before it is read.
		Invoke ("initializeCoins", 1.0f);
	}
}
