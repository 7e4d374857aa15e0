/*
 * On Android, pressing Escape (the back button) moves the current activity to the background
 * instead of quitting, with a flag that blocks repeat calls until the app pauses.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	private GameController gameController;
	private bool exitRequested = false;

	void Start () {
	
	}

	void Update() {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape) && !exitRequested) {
				exitRequested = true;
				AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call<bool>("moveTaskToBack", true);
			}
		}
	}

	void OnApplicationPause(bool isPaused){
		if (isPaused) {
			// Clearing the flag on pause lets the next back press work once the app returns.
			exitRequested = false;
		}
	}
}
