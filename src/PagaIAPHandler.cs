/*
 * Runs payments through Paga, using a UniWebView and coroutines from the profile manager
 * singleton. Sign-in loads the OAuth authorization page. When the page posts an "auth" message,
 * the view is destroyed and the code is exchanged for an access token, which the profile manager
 * saves. A purchase passes through an optional referral-code prompt and a confirmation dialog
 * before the profile manager's purchase coroutine runs under a progress popup. Completion events
 * for linking, paying and receiving a one-time token are handled here: they grant items, refill
 * energy, or offer re-linking or funding. Funding loads a page for the one-time token, and an
 * Android SMS receiver fills in its verification code. The fields _webView and progressPopUp are
 * shared across all these flows.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;

public class PagaIAPHandler : MonoBehaviour {

	private static string publicKey = "YOUR_PAGA_CLIENT_ID";
	private static string redirect_url = "https://api.app.example/paga/";
	/// <summary>
	/// This string and the two after it are host-relative. Start prepends the scheme and host
	/// prefix, so the URLs are only complete after Start has run.
	/// </summary>
	private string auth_url = ".mypaga.com/paga-webservices/oauth2/authorization?client_id=" + publicKey + "&response_type=code&redirect_uri=" + redirect_url + "&scope=MERCHANT_PAYMENT,USER_DETAILS_REQUEST,USER_DEPOSIT_FROM_CARD&user_data=MOBILE_NUMBER&display_name=AlvaTec";
	private string access_token_url = ".mypaga.com/paga-webservices/oauth2/token";
	private string fund_account_url = ".mypaga.com/paga-webservices/oauth2/ots/fundAccount";
	/// <summary>
	/// This substring in the loaded URL is how OnLoadComplete recognizes the SMS verification page.
	/// </summary>
	private string pagaSMSVerifyString = "verify-sms";

    /// <summary>
    /// GetWebView creates the view lazily. OnReceivedMessage destroys it and sets the field to
    /// null, and the next GetWebView call builds a fresh one.
    /// </summary>
    private UniWebView _webView;
    private GameManager gameManager;
	private EnergyResourceManager erm;
	/// <summary>
	/// This is set whenever a loading dialog is shown. OnLoadComplete uses it to tell the first
	/// page load apart from later ones.
	/// </summary>
	private ProgressPopUpDialog progressPopUp;
	/// <summary>
	/// This holds the latest text passed to OnEnterRefCode. PurchaseItem reads it when the
	/// first-time user presses Okay.
	/// </summary>
	private string refCode;

	private void Start(){
		GameObject go = GameObject.FindWithTag (Tags.GameManager);
		gameManager = (GameManager) go.GetComponent (typeof(GameManager));
		erm = (EnergyResourceManager) go.GetComponent (typeof(EnergyResourceManager));

		if (gameManager.gameMode == GAME_MODE.LIVE) {
			auth_url = "https://www" + auth_url;
			access_token_url = "https://www" + access_token_url;
			fund_account_url = "https://www" + fund_account_url;
		} else {
			auth_url = "https://www" + auth_url;
			access_token_url = "https://www" + access_token_url;
			fund_account_url = "https://www" + fund_account_url;
		}

        
    }

	private void OnEnable(){
		// This re-subscribes a view that OnDisable had unsubscribed. A new view is subscribed
		// inside GetWebView instead, so neither path subscribes twice.
		if(_webView != null){
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
		}
		_webView = GetWebView();
		Events.instance.AddListener<PagaLinkCompletedEvent>(OnPagaLinkCompleted);
		Events.instance.AddListener<PayWithPagaCompletedEvent>(OnPayWithPagaCompleted);
		Events.instance.AddListener<PagaOneTimeTokenReceivedEvent> (OnOneTimeTokenReceived);
	}
	
	private void OnDisable(){
		if(_webView != null){
			_webView.OnReceivedMessage -= OnReceivedMessage;
			_webView.OnLoadComplete -= OnLoadComplete;
		}
		Events.instance.RemoveListener<PagaLinkCompletedEvent>(OnPagaLinkCompleted);
		Events.instance.RemoveListener<PayWithPagaCompletedEvent>(OnPayWithPagaCompleted);
		Events.instance.RemoveListener<PagaOneTimeTokenReceivedEvent> (OnOneTimeTokenReceived);
	}

	public UniWebView GetWebView(){
		if (_webView == null) {
			GameObject webObject = new GameObject("WebView");
			_webView = webObject.AddComponent<UniWebView>();
			// The view loads only when Load is called explicitly. It shows itself after a load
			// completes, with a 5-point inset on each edge.
			_webView.loadOnStart = false;
			_webView.backButtonEnable = true;
			_webView.autoShowWhenLoadComplete = true;
			_webView.insets = new UniWebViewEdgeInsets(5, 5, 5, 5);
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
		}
		return _webView;
	}

    public void InitPagaSignIn()
    {
		if (_webView == null) {
			_webView = GetWebView();
		} 
		_webView.url = auth_url;
		_webView.Load ();
		// Cancel only stops the page load. The popup stays referenced until a later load succeeds.
		UnityEngine.Events.UnityAction cancelAction = () => {
			_webView.Stop();
		};
		progressPopUp = Singleton<ProgressPopUpDialog>.Instance.ShowDialog ("Loading", "Please Wait...", "Cancel", cancelAction);

    }

	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage){
		if (success) {

			Debug.Log("current url: " + _webView.currentUrl);
			
			// The first successful load after a progress dialog only dismisses the dialog and
			// reveals the view. The SMS check runs only on later loads, once progressPopUp has
			// been cleared.
			if(progressPopUp != null){
				progressPopUp.Dismiss();
				progressPopUp = null;
				_webView.Show(false);
			} else if(_webView.currentUrl.Contains(pagaSMSVerifyString)){
				// This defines insertCode in the page so that OnVerificationCodeReceived can fill
				// the field named verificationCode.
				_webView.AddJavaScript("function insertCode (code) { document.getElementsByName('verificationCode')[0].value = code; }");
				RegisterSMSBroadcastReceiver();
			}
		} else {
			Debug.Log("Something wrong in webview loading: " + errorMessage);
		}
	}
    
	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
        // An "auth" message carries the authorization code in its "code" argument. Other message
        // paths are ignored.
        if(message.path == "auth") {
			string code = message.args["code"];
			// The view is destroyed and the field cleared before the token request, so the next
			// flow starts on a new view.
			Destroy(webView.gameObject);
			_webView = null;
			StartCoroutine(RequestAccessToken(code));
		}
	}

    public IEnumerator RequestAccessToken(string auth_code)
    {
        string credentials = "Basic YOUR_BASE64_CLIENT_CREDENTIALS";
        Debug.Log("Auth code: " + auth_code);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", credentials);
        string requestURL = access_token_url + "?grant_type=authorization_code&redirect_uri=" + redirect_url + "&code=" + auth_code;

        Debug.Log("Request URL: " + requestURL);

        // Passing null as the post data makes this a GET request that carries the Basic
        // Authorization header.
        WWW www = new WWW(requestURL, null, headers);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("error getting access code: " + www.error);
			UnityEngine.Events.UnityAction okayAction = () => {
			};
			Singleton<PopUpDialog>.Instance.ShowDialog("Error", "There was an error linking to Paga, Please contact support@app.example", "Okay", okayAction);
			yield break;
        }

		// Only the "access_token" field is read. Saving it is handed to the profile manager's
		// coroutine, which runs on this MonoBehaviour.
		JSONObject response = new JSONObject(www.text);
		StartCoroutine (Singleton<AlvaTecProfileManager>.Instance.SavePagaAccessToken (response["access_token"].str));
    }

	private void OnPagaLinkCompleted(PagaLinkCompletedEvent plce){
		JSONObject linkResponse = plce.json;
		
		UnityEngine.Events.UnityAction okayAction = () => {
		};
		
		// On success, the code logs a Facebook payment-info event, a Unity Analytics event and a
		// OneSignal tag, then persists the has-Paga flag. Otherwise it shows the server's message
		// if there is one, or else a generic error that includes the user's reference code.
		if (linkResponse ["status"].str == "success") {
			Dictionary<string, object> fb_params = new Dictionary<string, object> ();
			string fb_content_id = GameManager.publisher;
			fb_params ["fb_content_id"] = fb_content_id;
			Facebook.Unity.FB.LogAppEvent ("fb_mobile_add_payment_info", null, fb_params);
			Analytics.CustomEvent ("has_paga", new Dictionary<string, object> {
				{ "publisher", GameManager.publisher }
			});
			OneSignal.SendTag("has_paga", true.ToString());
			UserProfile.SetHasPagaToken (true);
			UserProfile.SaveData ();
			Singleton<PopUpDialog>.Instance.ShowDialog ("Success", "Your Paga Account has successfully been linked, you can now start making purchases!!!", "Okay", okayAction);
		} else if (linkResponse.HasField ("message")) {
			Singleton<PopUpDialog>.Instance.ShowDialog ("Error", linkResponse ["message"].str, "Okay", okayAction);
		} else {
			Singleton<PopUpDialog>.Instance.ShowDialog ("Error", "There was an error linking to your Paga Account, Please contact support@app.example. Otherwise, you can also fund your account by doing a direct transfer to our GTBank Account with details below;\nName: Velnonix Limited\nAccount No:0123456789\nPlease include your name and this reference code - " + UserProfile.GetRefCode() + " - in the transaction details, then contact support@app.example with your details", "Okay", okayAction);
		}
	}

	private void OnOneTimeTokenReceived(PagaOneTimeTokenReceivedEvent pottre){
		JSONObject md = pottre.json;
		
		UnityEngine.Events.UnityAction okayAction = () => {
		};
		
		if (md ["status"].str == "success") {
			
			string ott = md["oneTimeToken"].str;
			
			if(_webView == null){
				_webView = GetWebView();
			}
			
			// A GUID's 16 bytes encode to 24 Base64 characters that end in "==". After '=' and '+'
			// are stripped, the first 6 characters become the reference number.
			Guid g = System.Guid.NewGuid();
			string referenceNumber = Convert.ToBase64String (g.ToByteArray ());
			referenceNumber = referenceNumber.Replace("=", string.Empty);
			referenceNumber = referenceNumber.Replace("+", string.Empty);
			
			
			// No popup is shown here. The popup left over from the funding flow is dismissed by
			// the first successful load of this page, and the SMS check then applies to the
			// verification page that follows.
			_webView.url = fund_account_url + "?referenceNumber=" + referenceNumber.Substring(0, 6) + "&oneTimeToken=" + ott;
			_webView.Load();
			
		} else {
			if (progressPopUp != null) {
				progressPopUp.Dismiss();
			}

			Singleton<PopUpDialog>.Instance.ShowDialog ("Error", "There was an error fulfilling your request, please check your internet connection or contact support@app.example for assistance", "Okay", okayAction);
		}
	}

	private void OnPayWithPagaCompleted(PayWithPagaCompletedEvent pwpce){
		
		JSONObject linkResponse = pwpce.json;
		
		// This dismisses the "Processing Transaction" popup opened by processPurchaseItem.
		progressPopUp.Dismiss ();
		
		UnityEngine.Events.UnityAction okayAction = () => {
		};
		
		Debug.Log ("Pay Completed Response:" + linkResponse.print(false));
		
		if (linkResponse ["status"].str == "success") {
			
			string productId = linkResponse["productId"].str;

			Dictionary<string, object> fb_params = new Dictionary<string, object>();
			fb_params["fb_num_items"] = 1;
			fb_params["fb_content_type"] = productId;
			fb_params["fb_content_id"] = GameManager.publisher;
			fb_params["fb_currency"] = "NGN";
			// The amount is read as a float and logged in NGN as one item.
			Facebook.Unity.FB.LogPurchase(linkResponse["amount"].f, "NGN", fb_params);
			string hasPaidWithPagaKey = "paid_with_paga";
			bool hasPaidWithPaga = true;
			OneSignal.SendTag(hasPaidWithPagaKey, hasPaidWithPaga.ToString());
			Analytics.CustomEvent ("paid_with_paga", new Dictionary<string, object> {
				{ "publisher", GameManager.publisher },
				{ "item", productId },
				{ "price", linkResponse["amount"].f }
			});

			// The substrings are checked in order: coins or boots, then credit, then energy, then
			// go_pro. An id that matches several is handled by the first match only.
			if (productId.Contains ("coins") || productId.Contains ("boots")) {
				Soomla.Store.StoreInventory.GiveItem(productId, 1);
				Singleton<PopUpDialog>.Instance.ShowDialog ("Success", "Your transaction was successful and you can now use your alvatec coins in the game", "Okay", okayAction);
			} else if(productId.Contains("credit")){
				// A credit purchase clears the first-timer flag, so PurchaseItem no longer asks
				// for a referral code.
				UserProfile.SetIsFirstTimer(false);
				UserProfile.SaveData();
				StartCoroutine(Singleton<AlvaTecProfileManager>.Instance.UpdateWalletBalance());
				string walletBalanceContext = string.Empty;

				if(linkResponse.HasField("message")){
					walletBalanceContext = linkResponse["message"].str;
				}

				Singleton<PopUpDialog>.Instance.ShowDialog("Success", "Your transaction was successful and you can now use your alvatec credits." +
				                                           "\n" + walletBalanceContext, "Okay", okayAction);
			} else if(productId.Contains("energy")){
				erm.RefillEnergy();
				Singleton<PopUpDialog>.Instance.ShowDialog("Success", "Your transaction was successful, energy points have been refilled...", "Okay", okayAction);
			} else if(productId.Contains("go_pro")){
				Singleton<PopUpDialog>.Instance.ShowDialog("Success", "Your transaction was successful, You have now unlocked pro features!!!", "Okay", okayAction);
				Soomla.Store.StoreInventory.GiveItem(productId, 1);
			}
			
		} else if (linkResponse ["status"].str == "failed") {
			
			if (linkResponse.HasField ("code")) {
				
				// The numeric code arrives as a JSON number and is cast to int. Any code other
				// than 401 or 37006 shows no dialog.
				if ((int)linkResponse ["code"].f == 401) {
					UnityEngine.Events.UnityAction innerAction = () => {
						// Okay restarts the OAuth sign-in so that the account can be linked again.
						InitPagaSignIn ();
					};
					
					Singleton<PopUpDialog>.Instance.ShowDialog ("App authorization failed", "It appears this app is no longer authorized to link to your Paga account, kindly re-link", "Okay", innerAction, "cancel", okayAction);
					
				} else if ((int)linkResponse ["code"].f == 37006) {
					
					// A single coroutine instance is shared by both closures, so Cancel stops the
					// same run that Fund Account started.
					IEnumerator coroutine = Singleton<AlvaTecProfileManager>.Instance.GetOneTimeToken();
					UnityEngine.Events.UnityAction cancelAction = () => {
						StopCoroutine(coroutine);
					};
					UnityEngine.Events.UnityAction okAction = () => {
						progressPopUp = Singleton<ProgressPopUpDialog>.Instance.ShowDialog ("Loading", "Please Wait...", "Cancel", cancelAction);
						StartCoroutine(coroutine);
					};
					Singleton<PopUpDialog>.Instance.ShowDialog ("Insufficient Balance", "It appears you do not have sufficient balance to complete this transaction, kindly fund your Paga account", 
					                                           "Fund Account", okAction, "cancel", okayAction);
					
				}
				
			} else if (linkResponse.HasField ("message")) {
				// A failure without a code shows the server's message, followed by the manual
				// transfer instructions and the user's reference code.
				Singleton<PopUpDialog>.Instance.ShowDialog ("Error", linkResponse ["message"].str + 
				                                            "\nYou can also fund your account by doing a direct transfer to our GTBank Account with details below;\nName: Velnonix Limited\nAccount No:0123456789\nPlease include your name and this reference code - " + UserProfile.GetRefCode() + " - in the transaction details, then contact support@app.example with your details", "Okay", okayAction);
			}
		} else {
			// Any status other than "success" or "failed" gets the generic error and the transfer
			// instructions.
			Singleton<PopUpDialog>.Instance.ShowDialog ("Error", "There was an error completeing this purchase, please make sure you have sufficient balance for this transaction." + 
			                                            "  Otherwise, you can also fund your account by doing a direct transfer to our GTBank Account with details below;\nName: Velnonix Limited\nAccount No:0123456789\nPlease include your name and this reference code - " + UserProfile.GetRefCode() + " - in the transaction details, then contact support@app.example with your details", "Okay", okayAction);
		}
	}

	public void PurchaseItem(int amount, string productCode, string currency){
		// First-time payers are asked for a referral code. Everyone else goes straight to
		// confirmation without one.
		if (UserProfile.IsFirstTimer()) {
			RefCodePopUpDialog rfPopUpDialog = null;
			// The lambda captures rfPopUpDialog as a variable, so it sees the dialog assigned
			// below even though the lambda is defined first.
			UnityEngine.Events.UnityAction refAction = () => {
				// This reads the refCode field filled by OnEnterRefCode. Null or empty text keeps
				// the dialog open and shows an error.
				if(refCode != null && refCode != string.Empty){
					processPurchaseItem(amount, productCode, currency, refCode);
				} else {
					rfPopUpDialog.ShowError("Please enter a proper referral code...");
				}
			};
			UnityEngine.Events.UnityAction noAction = () => {
				processPurchaseItem (amount, productCode, currency, null);
			};
			rfPopUpDialog = Singleton<RefCodePopUpDialog>.Instance.ShowDialog("First Time?", 
			                                   "It looks like this is your first time making a payment. if you have a referral code, enter it below and both you and your referrer will get bonus tickets...",
			                                    "Okay", refAction, "No Thanks", noAction);
		} else {
			processPurchaseItem (amount, productCode, currency, null);
		}
	}

	private void processPurchaseItem(int amount, string productCode, string currency, string refCode){
		// The refCode parameter hides the field of the same name, so a "No Thanks" answer really
		// sends null.
		IEnumerator coroutine = Singleton<AlvaTecProfileManager>.Instance.MakePurchaseWithPaga(amount, productCode, currency, refCode);
		UnityEngine.Events.UnityAction cancelAction = () => {
			StopCoroutine(coroutine);
		};
		UnityEngine.Events.UnityAction okayAction = () => {
		};
		
		UnityEngine.Events.UnityAction innerAction = () => {
			progressPopUp = Singleton<ProgressPopUpDialog>.Instance.ShowDialog ("Processing Transaction", "Please Wait...", "Cancel", cancelAction);
			StartCoroutine (coroutine);
		};
		
		// For example, amount 500, currency "NGN" and product "coins_100" show "You are about to
		// purchase coins_100 at NGN500". The purchase coroutine starts only on Proceed.
		Singleton<PopUpDialog>.Instance.ShowDialog ("Process Purchase", "You are about to purchase " + productCode + " at " + currency + amount, "Proceed", innerAction, "Cancel", okayAction);
	}

	public void OnEnterRefCode(string _refCode){
		refCode = _refCode;
	}

	private void RegisterSMSBroadcastReceiver(){
		
		Debug.LogError("From Unity - Register broadcast receiver");
		// This creates an Android Java object of the receiver class and calls its static
		// registration method. It works only on Android.
		AndroidJavaObject pagaReceiver = new AndroidJavaObject("me.alvatec.sms.PagaSMSReceiver");
		pagaReceiver.CallStatic("registerBroadcastReceiver");
	}
	
	private void UnregisterSMSBroadcastReceiver(){
		Debug.LogError("From Unity - UnRegister broadcast receiver");
		AndroidJavaObject pagaReceiver = new AndroidJavaObject("me.alvatec.sms.PagaSMSReceiver");
		pagaReceiver.CallStatic("unregisterBroadcastReceiver");
		
	}

	public void OnVerificationCodeReceived(string message){
		Debug.LogError ("verification code received: " + message);
		if(_webView != null) {
			Debug.LogError ("verification code inserted: " + message);
			// Backslashes, quotes and line breaks are escaped for the single-quoted JavaScript
			// literal. For example, 12'3 becomes insertCode('12\'3').
			string escapedCode = message == null ? string.Empty : message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
			_webView.EvaluatingJavaScript("insertCode('" + escapedCode + "')");
		}
		// The receiver is unregistered even when there is no view, so each registration handles at
		// most one code.
		UnregisterSMSBroadcastReceiver ();
	}
}
