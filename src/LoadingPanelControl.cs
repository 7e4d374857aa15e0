/*
 * Enabling this panel stops the music and runs a coroutine that loads GameScene additively, first
 * unloading any copy that is already loaded. It then initialises the game controller and loads the
 * AI team named in the preferences, with sides set by competition and round. It logs match-start
 * events to Facebook, OneSignal and Unity Analytics, switches to the game screen and raises
 * GameStartedEvent. After a short wait it builds the game UI, links the ball to its joystick, sets
 * the kick-off state and starts game-play music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class LoadingPanelControl : MonoBehaviour {

	public delegate void GameLoadingDelegate();

	GameController gameController;
	GameManager gameManager;
	LeagueManager lm;
	TournamentManager tm;
	ScreenManager sm;

	void Start () {

	}

	void OnEnable()
	{
		Singleton<AudioManager>.Instance.StopMusic ();
		GameObject gm = GameObject.FindWithTag (Tags.GameManager);
		sm = gm.GetComponent<ScreenManager> ();
		lm = gm.GetComponent<LeagueManager> ();
		tm = gm.GetComponent<TournamentManager> ();
		gameManager = gm.GetComponent<GameManager> ();
		StartCoroutine ("LoadGameScene");
	}

	IEnumerator LoadGameScene(){
		
		Debug.Log ("START Load Async");
		Scene gameScene = SceneManager.GetSceneByName ("GameScene");
		// A scene that is already loaded is unloaded first, and unused assets are released only
		// when that unload reports success.
		if (gameScene.isLoaded) {
			bool unloadResult = SceneManager.UnloadScene ("GameScene");
			if (unloadResult) {
				Resources.UnloadUnusedAssets ();
			}
		}

		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("GameScene", LoadSceneMode.Additive);
		// Progress is polled once a second, so setup may start up to a second after loading
		// finishes.
		while (!asyncLoad.isDone) {
			Debug.Log ("progress: " + asyncLoad.progress);
			yield return new WaitForSeconds (1);
		}
		Singleton<AudioManager> .Instance.UpdateSFXPlayers ();
		// The tagged GameController is looked up only after the load completes, and initGame runs
		// before any teams are loaded.
		gameController = GameObject.FindWithTag (Tags.GameController).GetComponent<GameController> ();
		string gameType = PlayerPrefs.GetString ("KindCompetition");
		gameController.initGame ();
		// Friendly and eSports matches always pass true.
		if (gameType == "League" || gameType == "Tournament") {
			int nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
			// Return fixtures load the teams with the sides swapped, as the match intro shows them.
			if ((gameType == "League" && lm.leagues [nowPlayingLeague - 1].isFirstRoundOfMatchesOver ()) || (gameType == "Tournament" && tm.tournament.isFirstRoundOfMatchesOver ())) {
				gameController.LoadTeams (PlayerPrefs.GetString ("AI"), false);
			} else {
				gameController.LoadTeams (PlayerPrefs.GetString ("AI"), true);
			}
		} else {
			gameController.LoadTeams (PlayerPrefs.GetString ("AI"), true);
		}

		// eSports matches send an extra tournament event to each service, on top of the general
		// match-start events below.
		if (gameType == "eSports") {

			Dictionary<string, object> parameters = new Dictionary<string, object> ();
			parameters ["fb_content_id"] = GameManager.publisher;
			Facebook.Unity.FB.LogAppEvent ("Tournament Match Started", parameters: parameters);

			string key = "tournament_match_started";
			bool value = true;

			OneSignal.SendTag (key, value.ToString ());

			Analytics.CustomEvent ("tournament_match_started", new Dictionary <string, object>() {
				{ "publisher", GameManager.publisher }
			});
		}
		sm.GoToGame ();
		Events.instance.Raise (new GameStartedEvent ());

		Dictionary<string, object> parameters2 = new Dictionary<string, object> ();
		parameters2 ["fb_content_id"] = GameManager.publisher;
		parameters2 ["fb_content_type"] = "Match Started";
		Facebook.Unity.FB.LogAppEvent (Facebook.Unity.AppEventName.ViewedContent, parameters: parameters2);

		OneSignal.SendTag ("Match Started", true.ToString ());

		Analytics.CustomEvent ("Match Started", new Dictionary <string, object>() {
			{ "publisher", GameManager.publisher }
		});

		// UI setup waits 0.2 seconds after the game screen is shown and the start event raised.
		yield return new WaitForSeconds (.2f);
		gameController.initGameUI ();

		gameController.Ball.FindJoystick ();
		gameManager.SetState (InGameState.KICK_OFF);
		Singleton<AudioManager> .Instance.PlayMusic ((int)MUSIC.GAME_PLAY);
		yield return null;
	}
}
