/*
 * Opens the team colours panel when the "go_pro" item balance is above zero. Otherwise it shows an
 * upgrade dialog: its confirm button returns to the main menu and its decline button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class EditTeamColours : MonoBehaviour {
	
	private ScreenManager screenManager;
	
	public EditTeamColours(){
	}
	
	public void Start () {
		
		// grab the gamemanager
		GameObject gameManager = GameObject.FindWithTag(Tags.GameManager);
		
		// grab the gamemanager's components
		screenManager = gameManager.GetComponent<ScreenManager>();
	}
	
	public void OnClick(){
		if (StoreInventory.GetItemBalance ("go_pro") > 0) {
			screenManager.ShowTeamColoursPanel ();
		} else {
			PopUpDialog popUpDialog = Singleton<PopUpDialog>.Instance;
			popUpDialog.ShowDialog ("Go Pro!!!", "You can only change team colours in the Pro version...", "Go Pro!!!", () => {
				screenManager.ShowMainMenu ();
			} , "No Thanks", () => {
			});
		}
	}
}
