/*
 * Holds the helpers every scene builder uses, and builds the main scene. Make creates an object,
 * parents it and sets it active or inactive; Label, MakeButton, Panel and Dialog add components on
 * top. Build puts the managers on the GameManager object, makes every panel under the Canvas
 * inactive, fills in the start panel, and then calls the other scene builders in turn. That order
 * matters where a builder reads what an earlier one added, as LeaderboardScene does with the
 * match-over panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The objects the main scene holds, each named after its role, wired as the scene wires them.</summary>
	public static class MainScene
	{
		public static GameObject Make(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			// Passing false keeps the local position, so a new child sits at its parent's origin.
			if (parent != null) go.transform.SetParent(parent, false);
			// The active flag is set after parenting, so an inactive object is already inside its
			// parent.
			go.SetActive(active);
			return go;
		}

		public static Text Label(string name, Transform parent, string text = "")
		{
			var label = Make(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		public static Button MakeButton(string name, Transform parent, string label, UnityAction onClick = null)
		{
			var button = Make(name, parent).AddComponent<Button>();
			// Every button's caption is a Text child named "Label", which other builders take as
			// the first Text under the button.
			Label("Label", button.transform, label);
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		/// <summary>A panel: closed and inactive until ScreenManager opens it.</summary>
		public static Animator Panel(string name, Transform parent)
		{
			// The animator's "open" is never set here, so HostGame.Show counts the panel closed
			// until it is opened.
			var go = Make(name, parent, false);
			return go.AddComponent<Animator>();
		}

		public static void Build()
		{
			var gm = Make("GameManager");
			gm.tag = Tags.GameManager;
			gm.AddComponent<Camera>();
			gm.AddComponent<GameManager>();
			var leagues = gm.AddComponent<LeagueManager>();
			gm.AddComponent<TournamentManager>();
			gm.AddComponent<eTournamentManager>();
			var energy = gm.AddComponent<EnergyResourceManager>();
			gm.AddComponent<TrainingManager>();
			gm.AddComponent<AlvaTecProfileManager>();
			var sm = gm.AddComponent<ScreenManager>();

			var events = Make("EventSystem");
			events.AddComponent<EventSystem>();
			events.AddComponent<StandaloneInputModule>();

			var canvas = Make("Canvas").transform;
			sm.startScnAnimator = Panel("StartPanel", canvas);
			sm.hudAnimator = Panel("GameHUDPanel", canvas);
			sm.tournamentPAnimator = Panel("TournamentPanel", canvas);
			sm.eSportsTListAnimator = Panel("ESportsListPanel", canvas);
			sm.eSportsPanelAnimator = Panel("ESportsPanel", canvas);
			sm.leaguePAnimator = Panel("LeaguePanel", canvas);
			sm.leagueSelectAnimator = Panel("LeagueSelectPanel", canvas);
			sm.storeAnimator = Panel("StorePanel", canvas);
			sm.teamAnimator = Panel("TeamPanel", canvas);
			sm.pauseMenuAnimator = Panel("PauseMenu", canvas);
			sm.leaderboardAnimator = Panel("LeaderboardPanel", canvas);
			sm.matchIntroAnimator = Panel("MatchIntroPanel", canvas);
			sm.matchOverAnimator = Panel("MatchOverPanel", canvas);
			// Game over and match over share one animator, so they are the same panel.
			sm.gameOverAnimator = sm.matchOverAnimator;
			sm.colorPickerAnimator = Panel("ColorPickerPanel", canvas);

			var start = sm.startScnAnimator.transform;
			MakeButton("Store", start, "Store", sm.ShowStorePanel);
			MakeButton("Back", sm.storeAnimator.transform, "Back", sm.OpenPreviousPanel);
			var exhibition = MakeButton("Exhibition", start, "Exhibition");
			exhibition.onClick.AddListener(exhibition.gameObject.AddComponent<PlayExhibition>().OnClick);

			var loading = Panel("LoadingPanel", canvas);
			Label("Text", loading.transform, "Loading...");
			BuildMatchIntro(sm.matchIntroAnimator.transform, loading.gameObject.AddComponent<LoadingPanelControl>(), energy);
			// The controller is looked up by tag at click time because it lives in the match
			// scene, which exists only while a match is loaded. ResumeGame is reached by message
			// name.
			MakeButton("Resume", sm.pauseMenuAnimator.transform, "Resume", () => GameObject.FindWithTag(Tags.GameController).SendMessage("ResumeGame"));
			MakeButton("Exit", sm.pauseMenuAnimator.transform, "Exit", () =>
			{
				var controller = GameObject.FindWithTag(Tags.GameController).GetComponent<GameController>();
				controller.ExitGame();
				controller.UnloadGameScene();
				gm.GetComponent<GameManager>().BackToMainMenu(false);
			});
			Make("ScreenShot", canvas).AddComponent<Image>().tag = Tags.ScreenShot;
			MakeButton("Team", start, "Team", sm.ShowTeamPlayerPanel);
			TeamScene.Build(sm);
			LeagueScene.Build(sm, canvas);

			MatchOverScene.Build(sm, canvas);
			// The pop-up dialog is built after the match-over panel and before the eSports
			// dialogs.
			BuildPopUpDialog<PopUpDialog>("PopUpDialog", canvas);
			TrainingScene.Build(canvas);
			ESportsScene.Build(sm, canvas);
			// Settings get the GameManager component itself, along with both the canvas and the
			// start panel.
			SettingsScene.Build(gm.GetComponent<GameManager>(), canvas, start);
			CupScene.Build(sm, start);
			StoreScene.Build(sm, canvas);
			LeaderboardScene.Build(sm);
		}

		static void BuildMatchIntro(Transform panel, LoadingPanelControl loading, EnergyResourceManager energy)
		{
			var intro = panel.gameObject.AddComponent<MatchIntroController>();
			intro.matchType = Label("MatchType", panel);
			intro.homeTeamIcon = Make("HomeIcon", panel).AddComponent<Image>();
			intro.homeTeamName = Label("HomeTeam", panel);
			intro.awayTeamIcon = Make("AwayIcon", panel).AddComponent<Image>();
			intro.awayTeamName = Label("AwayTeam", panel);
			intro.matchRating = Label("Rating", panel);
			var play = MakeButton("Play", panel, "Play");
			var load = play.gameObject.AddComponent<LoadMatchButton>();
			load.lpc = loading;
			load.erm = energy;
			play.onClick.AddListener(load.OnClick);
		}

		/// <summary>A dialog's object: its open/close animator and its sound.</summary>
		public static GameObject Dialog(string name, Transform canvas)
		{
			var dialog = Make(name, canvas);
			dialog.AddComponent<Animator>();
			dialog.AddComponent<AudioSource>();
			return dialog;
		}

		/// <summary>
		/// T must be its own MessageDialog&lt;T&gt;, so the title, message and buttons set here
		/// belong to that type.
		/// </summary>
		public static void BuildPopUpDialog<T>(string name, Transform canvas) where T : MessageDialog<T>
		{
			var dialog = Dialog(name, canvas);
			var popUp = dialog.AddComponent<T>();
			popUp.title = Label("Title", dialog.transform);
			popUp.message = Label("Message", dialog.transform);
			// All three buttons start with empty captions and no listeners.
			popUp.buttons = new[] { MakeButton("Button1", dialog.transform, ""), MakeButton("Button2", dialog.transform, ""), MakeButton("Button3", dialog.transform, "") };
		}
	}
}
