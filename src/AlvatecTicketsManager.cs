/*
 * Shows the user's ticket balance in a UI text and rewrites it from UserProfile whenever a
 * tickets-updated event is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlvatecTicketsManager : MonoBehaviour {
	
	public Text balance;
	public Image ticketsIcon;
	
	void OnEnable(){

		if (UserProfile.isInitialized) {
			initializeTickets();
		} else {
			// add event listener
			Events.instance.AddListener<CTicketsUpdatedEvent>(OnBalanceUpdated);
			
			// When the profile is not ready yet, the balance is read again half a second later.
			Invoke("initializeTickets", 0.5f);
		}
	}
	
	void initializeTickets(){
		// update balance
		balance.text = UserProfile.GetTickets().ToString();
		
		// add event listener
		Events.instance.AddListener<CTicketsUpdatedEvent>(OnBalanceUpdated);
	}
	
	void OnDisable(){
		// Drops any pending delayed read so it cannot run while the object is disabled.
		CancelInvoke("initializeTickets");
		Events.instance.RemoveListener<CTicketsUpdatedEvent>(OnBalanceUpdated);
	}
	
	// event handler for tickets updated event
	void OnBalanceUpdated(CTicketsUpdatedEvent cue)
	{
		balance.text = UserProfile.GetTickets().ToString();
	}
}
