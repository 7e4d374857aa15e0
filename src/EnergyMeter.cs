using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws one energyBar copy per unit of energy and shows the refill timer.
/// </summary>
public class EnergyMeter : MonoBehaviour {

	EnergyResourceManager erm;
	public GameObject energyBar;
	public RectTransform energyPanel;
	public Text timerText;
	public Button buyEnergyButton;


	/// <summary>
	/// The energy resource manager is looked up only once, on the first enable.
	/// </summary>
	void OnEnable(){
		// set the energyResourceManager
		if (erm == null) {
			// grab the game manager
			GameObject gameManager;
			gameManager = GameObject.FindWithTag (Tags.GameManager);

			// grab the energy resource manager
			erm = gameManager.GetComponent<EnergyResourceManager>();
		}
	
		// Update Energy Panel with initial energy level
		UpdateEnergyPanel (erm.energy);

		// setup timertext
		timerText.text = string.Empty;

		// update events
		Events.instance.AddListener<EnergyUpdatedEvent>(OnEnergyUpdated);
		Events.instance.AddListener<TimerUpdatedEvent>(OnTimerUpdated);
	}

	void OnDisable(){
		Events.instance.RemoveListener<EnergyUpdatedEvent>(OnEnergyUpdated);
		Events.instance.RemoveListener<TimerUpdatedEvent>(OnTimerUpdated);
	}

	/// <summary>
	/// A fillUpEnergy request refills energy here before the panel is redrawn.
	/// </summary>
	void OnEnergyUpdated(EnergyUpdatedEvent energyUpdatedEvent){
		
		// deal with request to fill up energy level
		if (energyUpdatedEvent.fillUpEnergy) {
			erm.RefillEnergy();
		}
		
		// Update Energy Panel to reflect level change
		UpdateEnergyPanel (erm.energy);
	}

	/// <summary>
	/// An empty time string hides the buy button; any other string shows it.
	/// </summary>
	void OnTimerUpdated(TimerUpdatedEvent timerUpdatedEvent){
		// if there is a timer then show the buy energy button

		timerText.text = timerUpdatedEvent.newTime;

		if (timerUpdatedEvent.newTime != string.Empty) {
			buyEnergyButton.gameObject.SetActive(true);
		} else {
			buyEnergyButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the panel from scratch, so 0 or negative energy leaves it empty.
	/// </summary>
	void UpdateEnergyPanel(int energyIndex){
		ClearEnergyPanel ();
		for (int n = 0; n < energyIndex; n++){
			// instantiate an energy bar
			GameObject energy = Instantiate(energyBar) as GameObject;
			energy.transform.SetParent(energyPanel, false);
		}
	}

	/// <summary>
	/// Destroys children from the last to the first; Destroy takes effect at frame end, so
	/// childCount does not change during the loop.
	/// </summary>
	void ClearEnergyPanel(){
		int children = energyPanel.childCount;
		for (int i = children - 1; i >= 0; i--){
			Destroy(energyPanel.GetChild(i).gameObject);
		}
	}
}
