/*
 * Switches between two overlapping panels. Each Show method logs an analytics event named after
 * its panel, with the publisher attached. It then brings that panel in front and swaps both tabs'
 * sprites and text colors so only its own tab looks selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;


public class TabbedPanelToggleControl : MonoBehaviour {

	public RectTransform panel1;
	public RectTransform panel2;
	public Image tab1;
	public Image tab2;
	public Sprite tab1Image;
	public Sprite tab2Image;
	public Sprite tab1SelectedImage;
	public Sprite tab2SelectedImage;
	public Color selectedTextColor;
	public Color textColor;


	Text tab1Text;
	Text tab2Text;

	void Start () {
		// Each tab's label is the first Text found under its Image, and both Show methods recolor
		// these cached labels.
		tab1Text = tab1.GetComponentInChildren<Text>();
		tab2Text = tab2.GetComponentInChildren<Text>();
	}

	public void ShowPanel1() {
		Analytics.CustomEvent("Open sub-panel " + panel1.gameObject.name, new Dictionary<string, object>{ {"publisher", GameManager.publisher } });
		// The last sibling is drawn over the others in the same parent, so this panel covers
		// panel2.
		panel1.SetAsLastSibling ();
		tab1.sprite = tab1SelectedImage;
		tab1Text.color = selectedTextColor;
		tab2.sprite = tab2Image;
		tab2Text.color = textColor;
	}

	public void ShowPanel2(){
		Analytics.CustomEvent("Open sub-panel " + panel2.gameObject.name, new Dictionary<string, object>{ {"publisher", GameManager.publisher } });
		panel2.SetAsLastSibling ();
		tab2.sprite = tab2SelectedImage;
		tab2Text.color = selectedTextColor;
		tab1.sprite = tab1Image;
		tab1Text.color = textColor;
	}


}
