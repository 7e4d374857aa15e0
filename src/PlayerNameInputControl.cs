/*
 * Passes an edited player name on to the player pane controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameInputControl : MonoBehaviour {

	public PlayerPaneController ppc;

	private InputField playerNameInput;
	
	public PlayerNameInputControl(){
	}
	
	void OnEnable(){
		playerNameInput = GetComponent<InputField> ();
	}
	
	public void OnEditted(string newPlayerName){
		// Locks the field again so another edit needs the edit button.
		playerNameInput.interactable = false;
		ppc.UpdatePlayerName (newPlayerName);
	}
}
