using UnityEngine;
using UnityEngine.UI;

public class PlayerToggleControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Turns the label of the toggle that was switched on black; the toggle must have a Text child.
	/// </summary>
	public void NotifyToggleOn(Toggle toggle) {
		Debug.Log("Hello color...");
		Text label = toggle.gameObject.GetComponentInChildren<Text>();
		label.color = new Color (0,0,0);
	}
}
