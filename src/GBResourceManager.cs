/*
 * Displays the golden boot balance from the Soomla store inventory, following the same pattern as
 * the coin display. A nested IAP listener singleton completes products whose id contains
 * "boot_pack" and asks the registered GBResourceManager to re-read the balance after one second.
 * The GBUpdatedEvent listener is attached only inside initializeGB, so updates are handled only
 * after the first balance read. Each update pulses the icon, writes the new value and raises
 * GBUpdateCompletedEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections;
using Soomla.Store;

public class GBResourceManager : MonoBehaviour {

	public class GBResourceStoreManager : IStoreListener {

		private GBResourceManager grm;
		private ProductCatalog catalog;
		private EnergyResourceManager erm;
		
		/// <summary>
		/// Needs the object tagged as the game manager to exist when Instance is first accessed.
		/// </summary>
		private GBResourceStoreManager() {
			
			// grab the game manager
			GameObject gameManager;
			gameManager = GameObject.FindWithTag (Tags.GameManager);
			
			// grab the energy resource manager
			erm = gameManager.GetComponent<EnergyResourceManager>();
			
			catalog = ProductCatalog.LoadDefaultCatalog ();
			StandardPurchasingModule module = StandardPurchasingModule.Instance();
			module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		}
		
		/// <summary>
		/// Created once, when the class is first used.
		/// </summary>
		private static GBResourceStoreManager instance = new GBResourceStoreManager ();
		
		public static GBResourceStoreManager Instance {
			
			get {
				
				return instance;
				
			}
		}
		
		/// <summary>
		/// Only the most recently registered manager receives purchase updates.
		/// </summary>
		public void AddGBResourceManager(GBResourceManager grm){
			this.grm = grm;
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
			
			// test if the correct product
			if (e.purchasedProduct.definition.id.Contains("boot_pack")) {
				grm.updateBalance();
				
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
	public Image gbIcon;

	
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable(){
		

		if (SoomlaStore.Initialized) {
			initializeGB ();
		} else {
			// add event listener
			Events.instance.AddListener<IAPStoreInitialized>(OnStoreInitialized);
			
			// When the store is not ready, the read also waits for the store-initialized event.
			Invoke("initializeGB", 0.5f);
		}


	}

	void initializeGB(){
		// initialize the golden boot balance
		balance.text = Soomla.Store.StoreInventory.GetItemBalance ("currency_boot").ToString ();

		Events.instance.AddListener<GBUpdatedEvent>(OnGBUpdated);
	}
	
	void OnDisable(){
		// Stops a pending delayed read, including one queued by updateBalance.
		CancelInvoke("initializeGB");
		Events.instance.RemoveListener<GBUpdatedEvent>(OnGBUpdated);
		Events.instance.RemoveListener<IAPStoreInitialized>(OnStoreInitialized);
	}
	
	// event handler for golden boots updated event
	void OnGBUpdated(GBUpdatedEvent gbUpdatedEvent)
	{
		StartCoroutine (DoGBCountUP (gbUpdatedEvent.newGB, gbUpdatedEvent.amountAdded));
	}
	
	// event handler for Store initialized
	void OnStoreInitialized(IAPStoreInitialized iapInitialized)
	{
		initializeGB ();
	}
	
	/// <summary>
	/// The icon grows to 1.2 and the value is shown after 0.5s. After a further 0.5s the icon
	/// scales back and completion is raised.
	/// </summary>
	IEnumerator DoGBCountUP(int gbBalance, int amountAdded) {
		
		Debug.Log ("Starting golden boot count up");
		
		// animate golden boot icon
		if (gbIcon != null){
			iTween.ScaleTo(gbIcon.gameObject, iTween.Hash ("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.5f));
			// pause for 0.5s
			yield return new WaitForSeconds(0.5f);
		}
		
		// update the text
		balance.text = gbBalance.ToString ();
		
		// pause for 0.5s
		yield return new WaitForSeconds(0.5f);
		
		// animate golden boot icon
		if (gbIcon != null){
			iTween.ScaleTo(gbIcon.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f));
		}
		
		// Raise done event
		Events.instance.Raise(new GBUpdateCompletedEvent());
	}
	
	public void updateBalance(){
		Invoke ("initializeGB", 1.0f);
	}
}
