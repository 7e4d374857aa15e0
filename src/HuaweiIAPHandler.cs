/*
 * Bridges to the current Android activity for Huawei in-app purchases. Start schedules Init five
 * seconds later. InitCallback, GetIAPSkuDetailsResponse and HuaweiPurchaseComplete each take one
 * string, the form Unity uses for messages sent by name from Java. SKU JSON is cached in
 * PlayerPrefs under "HuaweiSKUs" and parsed into skuDetails, which getSKUDetail searches for the
 * purchase dialogs. SKUDetail converts one product between JSON and fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuaweiIAPHandler : MonoBehaviour {

	AndroidJavaClass jc;
	AndroidJavaObject jo;
	List<SKUDetail> skuDetails;
	EnergyResourceManager erm;

	void Start () {
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		skuDetails = new List<SKUDetail>();
		var gm = GameObject.FindWithTag (Tags.GameManager);
		erm = gm.GetComponent<EnergyResourceManager> ();
		// Invoked by name after 5 seconds, so renaming Init breaks the call without a compile
		// error.
		Invoke ("Init", 5);
	}

	void Init()
	{
		Debug.LogError ("init huawei in awake");
		jo.Call("initSDK", new object[]{0, "YOUR_HUAWEI_APP_SECRET"});
	}

	void Update () {
		
	}

	void InitCallback(string message)
	{
		Debug.LogError ("huawei init callback");
		Debug.LogError("init resultcode is : " + message);
		// Once the key exists, the stored JSON is reused and the Java side is never asked for SKU
		// details again.
		if (!PlayerPrefs.HasKey ("HuaweiSKUs"))
		{
			jo.Call( "getIAPSkuDetails", new object[0] );
		}
		else
		{
			var str = PlayerPrefs.GetString ("HuaweiSKUs");
			LoadIAPSkuDetails (str);
		}
	}


	void GetIAPSkuDetailsResponse(string jsonStr)
	{
		LoadIAPSkuDetails (jsonStr);
		PlayerPrefs.SetString ("HuaweiSKUs", jsonStr);
	}

	void LoadIAPSkuDetails( string jsonStr)
	{	
		var details = new JSONObject(jsonStr, false);
		// Each call appends to skuDetails. A repeated load therefore adds duplicates, and Find
		// returns the first one.
		foreach (JSONObject detail in details.list)
		{
			skuDetails.Add (SKUDetail.FromJSON(detail));
		}
	}

	public SKUDetail getSKUDetail(string productId)
	{
		if (skuDetails != null)
		{
			// Find returns null when nothing matches. Callers treat null as a failed connection.
			SKUDetail skuDetail = skuDetails.Find (x => x.productId == productId);
			return skuDetail;
		}
		return null;
	}

	public void HuaweiPurchaseComplete(string jsonStr)
	{
		var wrapper = new JSONObject(jsonStr, false);
		string status = wrapper["status"].str;
		string productId = wrapper["productId"].str;
		// Only the status string "0" counts as success; any other value shows the error dialog.
		if (status == "0")
		{
			// energy_refill refills energy directly; every other product is granted to the Soomla
			// inventory with a count of 1.
			if (productId != "energy_refill")
			{
				Soomla.Store.StoreInventory.GiveItem(productId, 1);
			}
			else
			{
				erm.RefillEnergy ();
			}

			var popUp = (PopUpDialog) Singleton<PopUpDialog>.Instance;
			popUp.ShowDialog("Purchase Completed", "Your purchase was successful!!!"
				, "OK", DoNothing);
		}
		else
		{
			var popUp = (PopUpDialog) Singleton<PopUpDialog>.Instance;
			popUp.ShowDialog("Purchase Error", "Something went wrong, unable to complete purchase"
				, "OK", DoNothing);
		}
	}

	public void purchaseItem(SKUDetail skuDetail) {
		jo.Call("purchaseItem", skuDetail.ToJSON().print(false));
	}

	private void DoNothing()
	{
	}
}


public class SKUDetail {
	public string title { get; set; }
	public string description { get; set; }
	public string productId { get; set; }
	public string price { get; set; }
	public double amount { get; set; }
	public string currCode { get; set; }
	public JSONObject ToJSON()
	{
		JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
		json.AddField ("title", this.title);
		json.AddField ("description", this.description);
		json.AddField ("productId", this.productId);
		json.AddField ("price", this.price);
		// The double amount is written as a float, so precision beyond float is lost.
		json.AddField ("price_amount", (float)amount);
		json.AddField ("price_currency_code", this.currCode);
		return json;
	}

	public static SKUDetail FromJSON(JSONObject jsonObject)
	{
		SKUDetail skuDetails = new SKUDetail ();
		skuDetails.title = jsonObject ["title"].str;
		skuDetails.description = jsonObject ["description"].str;
		skuDetails.productId = jsonObject ["productId"].str;
		skuDetails.price = jsonObject ["price"].str;
		// Read as a float and widened to double.
		skuDetails.amount = jsonObject ["price_amount"].f;
		skuDetails.currCode = jsonObject ["price_currency_code"].str;
		return skuDetails;
	}
}
