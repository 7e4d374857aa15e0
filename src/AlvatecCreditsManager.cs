/*
 * Shows the user's credit balance in a UI text and rewrites it from UserProfile whenever a
 * credits-updated event is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlvatecCreditsManager : MonoBehaviour {
	
	public Text balance;
	public Image creditsIcon;
	
	void OnEnable(){

		if (UserProfile.isInitialized) {
			initializeCredits();
		} else {
			// add event listener
			Events.instance.AddListener<CCreditsUpdatedEvent>(OnBalanceUpdated);

			// When the profile is not ready yet, the balance is read again half a second later.
			Invoke("initializeCredits", 0.5f);
		}
	}
	
	void initializeCredits(){
		// update balance
		balance.text = UserProfile.GetCredits().ToString();
		
		// add event listener
		Events.instance.AddListener<CCreditsUpdatedEvent>(OnBalanceUpdated);
	}
	
	void OnDisable(){
		// Drops any pending delayed read so it cannot run while the object is disabled.
		CancelInvoke("initializeCredits");
		Events.instance.RemoveListener<CCreditsUpdatedEvent>(OnBalanceUpdated);
	}
	
	// event handler for credits updated event
	void OnBalanceUpdated(CCreditsUpdatedEvent cue)
	{
		balance.text = UserProfile.GetCredits().ToString();
	}
}
