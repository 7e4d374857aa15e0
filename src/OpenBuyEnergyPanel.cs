/*
 * Opens the buy-energy popup through its singleton instance when clicked.
 */
using UnityEngine;

public class OpenBuyEnergyPanel : MonoBehaviour {

	public void OnClick(){
		BuyEnergyPopUpDialog buyEnergyPopUpDialog = Singleton<BuyEnergyPopUpDialog>.Instance;
		buyEnergyPopUpDialog.ShowBuyEnergyPopup ();
	}
}
