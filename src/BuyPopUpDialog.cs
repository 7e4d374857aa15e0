/*
 * Generic confirmation dialog for a store upgrade. ShowBuyPopup fills the title, description and
 * price texts and remembers the good id. BuyUpgrade then logs analytics, upgrades that good
 * through StoreInventory and closes the dialog. Start must have cached the animator before either
 * method runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class BuyPopUpDialog : Singleton<BuyPopUpDialog> {

	private const string openTransitionName = "open";
	private const string closedStateName = "Closed";

	#region Dialog Properties
	public Text title;
	public Text description;
	public Text price;
	#endregion //Dialog Properties

	private string goodId;
	private string upgradeId;
	private Animator anim;

	public AudioClip click;

	private int openParamAnimHash;

	private static BuyPopUpDialog buyPopupDialog;



	public void Dismiss()
	{
		Singleton<AudioManager>.Instance.playSFX(this.gameObject, click);
		anim.SetBool(openParamAnimHash, false);
	}

	void OnEnable()
	{
		openParamAnimHash = Animator.StringToHash(openTransitionName);
	}

	void Start()
	{
		anim = GetComponent<Animator>();
	}	

	public void ShowBuyPopup(string _title, string _description, string _price, string _goodId, string _upgradeId)
	{	
		transform.SetAsLastSibling();
		AudioSource audioSource = GetComponent<AudioSource>();
		audioSource.Play();
		anim.SetBool(openParamAnimHash, true);

		title.text = _title;
		description.text = _description;
		price.text = _price;
		goodId = _goodId;
		upgradeId = _upgradeId;
	}	

	public void BuyUpgrade()
	{
		// The title text is logged as the good's name, so analytics shows the display title rather
		// than the id.
		Analytics.CustomEvent ("Buying Training", new Dictionary<string, object> {
			{ "publisher", GameManager.publisher },
			{ "good", title.text },
			{ "price", price.text }
		});
		// Upgrades the id from the most recent ShowBuyPopup call.
		StoreInventory.UpgradeGood(goodId);
		Dismiss();
	}
}
