/*
 * Drives the "go pro" button. Once the store reports a go_pro balance, the button hides itself. On
 * the ALVATEC platform, a click either offers Paga account setup or confirms a fixed-price
 * purchase through PagaIAPHandler. It listens for IAPStoreInitialized only while enabled.
 */
using UnityEngine;
using Soomla.Store;


public class GoProControl : MonoBehaviour
{
	GameManager gameManager;
	PagaIAPHandler pagaIAPHandler;

	void Start ()
	{
		var gm = GameObject.FindWithTag(Tags.GameManager);
		gameManager = gm.GetComponent<GameManager>();
		pagaIAPHandler = gm.GetComponent<PagaIAPHandler>();
	}


	void OnEnable ()
	{
		// Added here and removed in OnDisable, so a disabled button misses the initialization
		// event.
		Events.instance.AddListener<IAPStoreInitialized>(OnStoreInitialized);
	}

	void OnDisable ()
	{
		Events.instance.RemoveListener<IAPStoreInitialized>(OnStoreInitialized);
	}

	void OnStoreInitialized (IAPStoreInitialized iapInitialized)
	{
		if (StoreInventory.GetItemBalance("go_pro") > 0)
		{
			// Zero scale hides the button while the object stays active and keeps listening.
			gameObject.transform.localScale = Vector3.zero;
		}
	}

	public void OnClick()
	{
		// On every other platform the click does nothing.
		if (gameManager.platform == PLATFORM.ALVATEC)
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
				UnityEngine.Events.UnityAction buy = () => {
					// The amount and symbol are fixed and match the N200 shown in the confirmation
					// text.
					pagaIAPHandler.PurchaseItem(200, "go_pro", "N");
				};
				var popUp = (PopUpDialog) Singleton<PopUpDialog>.Instance;
				popUp.ShowDialog("Unlock Pro Features!!!", "Please confirm that you would like to unlock the pro version of this game for N200 only?"
					, "Yes", buy, "No", DoNothing);
			}
		}
	}

	private void DoNothing()
	{
	}

}
