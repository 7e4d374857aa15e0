using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.UI.Extensions.ColorPicker;
using UnityEngine.Events;

/// <summary>
/// Lets the player edit each kit colour; the picker writes live into the selected swatch image and
/// SaveChanges copies swatches into the team colours.
/// </summary>
public class TeamColorPicker : MonoBehaviour {

	public TeamColorToggle[] teamColorToggles;
	public ColorPickerControl colorPicker;

	private MyTeam myTeam;

	private string itemName;
	private Image refImage;

	void Start () {
		myTeam = Singleton<MyTeam>.Instance;

		//add a listener to the color picker control to be notified when the color value changes.
		colorPicker.onValueChanged.AddListener(color =>
		                                       {
			//update the color of the reference image with the new color
			if(refImage != null) refImage.color = color;

		});
	}

	/// <summary>
	/// The delay gives the swatches time to load their saved colours in their own OnEnable before
	/// the first is selected.
	/// </summary>
	void OnEnable(){	// wait half a second before loading the colour picker.
		StartCoroutine (DelayLoading ());
	}

	IEnumerator DelayLoading(){
		yield return new WaitForSeconds (0.5f);
		UpdateColorPicker (teamColorToggles [0].toggle, teamColorToggles [0].name, teamColorToggles [0].refImage);
	}
	public void UpdateColorPicker(Toggle toggle, string _itemName, Image _refImage){
		toggle.isOn = true;
		itemName = _itemName;
		// Set after refImage changes so the picker's change event writes the new colour to the new
		// swatch, not the old one.
		refImage = _refImage;
		colorPicker.CurrentColor = _refImage.color;
	}
	
	public void SaveChanges(){
		for(int i = 0; i < teamColorToggles.Length; i++){
			// Every toggle name must match a team colour entry or tc is null.
			TeamColor tc = myTeam.colours.Find(x => x.name == teamColorToggles[i].name);
			tc.color = teamColorToggles[i].refImage.color;
		}
		myTeam.SaveTeamData();
	}
	
}
