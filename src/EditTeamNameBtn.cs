/*
 * Lets the team name be edited only when the "go_pro" item balance is above zero. Otherwise it
 * shows an upgrade dialog: its confirm button returns to the main menu and its decline button does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class EditTeamNameBtn : MonoBehaviour {

	private ScreenManager screenManager;
	public InputField teamNameInput;
	
	public EditTeamNameBtn(){
	}

	void OnEnable(){
		// grab the gamemanager
		GameObject gameManager;
		gameManager = GameObject.FindWithTag(Tags.GameManager);
		
		// grab the gamemanager's components
		screenManager = gameManager.GetComponent<ScreenManager>();
	}
	
	public void OnClick(){
		if (StoreInventory.GetItemBalance ("go_pro") > 0) {
			// The field is unlocked here and focused, so typing can start at once.
			teamNameInput.interactable = true;
			teamNameInput.Select ();

		} else {
			PopUpDialog popUpDialog = Singleton<PopUpDialog>.Instance;
			popUpDialog.ShowDialog ("Go Pro!!!", "You can only update team name in the Pro version...", "Go Pro!!!", () => {
				screenManager.ShowMainMenu ();
			} , "No Thanks", () => {
			});
		}
	}
}
