/*
 * Copies the stored settings and difficulty into the settings screen on each enable, finding the
 * game manager only on the first enable and reusing its settings object afterwards.
 */
using UnityEngine;
using UnityEngine.UI;


public class UpdateSettingsUI : MonoBehaviour {

	Settings settings;
	GameManager gameManager;
	public Toggle sfxToggle, musicToggle, notificationsToggle;
	public Text difficulty;


	void Start () {

	}

	void OnEnable(){
		if (settings == null) {
			GameObject obj = GameObject.FindWithTag (Tags.GameManager);
			gameManager = obj.GetComponent<GameManager> ();
			settings = gameManager.settings;
		}
		sfxToggle.isOn = settings.sfxOn;
		musicToggle.isOn = settings.musicOn;
		notificationsToggle.isOn = settings.notificationsOn;
		difficulty.text = gameManager.difficulty.ToString ();
	}
}
