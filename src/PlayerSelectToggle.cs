/*
 * Turning this toggle on darkens its label and makes the pane show the player at index; turning it
 * off recolours the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectToggle : MonoBehaviour {

	public Toggle toggle;
	public Text label;
	public PlayerPaneController ppc;
	public int index;
	
	private Color yellow = new Color(255f/255, 247f/255, 0f/255);
	private Color black = new Color(0,0,0);

	void OnEnable(){
	}

	public void isToggled(bool value){
		if(value){
			label.color = black;
			ppc.PopulatePlayerStats(index);
		}else{
			label.color = yellow;
		}
	}
}
