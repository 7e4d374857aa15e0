/*
 * Loads its named kit colour into the swatch on each enable; when selected, it hands toggle, name
 * and swatch to the colour picker for editing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamColorToggle : MonoBehaviour {

	public Toggle toggle;
	public Text label;
	public TeamColorPicker tcp;
	public new string name;
	public Image refImage;

	private MyTeam myTeam;
	
	private Color yellow = new Color(255f/255, 247f/255, 0f/255);
	private Color black = new Color(0,0,0);

	void OnEnable(){
		myTeam = Singleton<MyTeam>.Instance;
		TeamColor tc = myTeam.colours.Find(x => x.name == name);
		refImage.color = tc.color;
	}

	public void isToggled(bool value){
		if(value){
			label.color = black;
			tcp.UpdateColorPicker(toggle, name, refImage);
		}else{
			label.color = yellow;
		}
	}
}
