using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

/// <summary>
/// The store the game's purchases go through. On ALVATEC they are paid through Paga.
/// </summary>
public enum PLATFORM
{
	AMAZON,
	APPLE,
	HUAWEI,
	ALVATEC
}

public enum GAME_MODE
{
	LIVE,
	TEST
}

/// <summary>
/// Lives on the object tagged GameManager, beside ScreenManager, LeagueManager and the other
/// managers. Holds the match state, the settings, the AI difficulty and the AI teams of each
/// league.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum LevelOfDifficulty
	{
		LOCAL,
		STATE,
		CONTINENTAL,
		INTERNATIONAL
	}

	/// <summary>
	/// The AI teams of each league, Local to International; each has its file in
	/// Resources/Teams/&lt;League&gt;/. An odd count, so the player's team makes the round robin even.
	/// </summary>
	public static string[][] teams = {
		new string[] { "Apapa Pillars", "Ikeja Rangers", "Yaba Stars", "Surulere United", "Mushin Warriors" },
		new string[] { "Ibadan Hawks", "Benin Bulls", "Jos Plateau Stars", "Calabar Marlins", "Abuja Falcons" },
		new string[] { "Accra Comets", "Dakar Waves", "Nairobi Cheetahs", "Cairo Scarabs", "Kinshasa Leopards" },
		new string[] { "Rio Samba", "Madrid Matadors", "Milano Lupi", "Lisbon Navigators", "Tokyo Ronin" }
	};

	public static string publisher = "alvatec";

	public InGameState state;
	public Settings settings;
	public LevelOfDifficulty difficulty;
	public GAME_MODE gameMode = GAME_MODE.LIVE;
	public Dictionary<string, JSONObject> leaderboardCache = new Dictionary<string, JSONObject>();

	/// <summary>
	/// Purchases go through Paga; no setting changes the store.
	/// </summary>
	public PLATFORM platform
	{
		get { return PLATFORM.ALVATEC; }
	}

	// The store's events are heard once for the life of the program.
	private static LandaTroEventHandler storeEventHandler;

	void Awake()
	{
		settings = new Settings();
		// The AI plays at the level of the team's league.
		difficulty = (LevelOfDifficulty)(Singleton<MyTeam>.Instance.currentLeague - 1);

		if (storeEventHandler == null)
		{
			storeEventHandler = new LandaTroEventHandler();
		}
	}

	/// <summary>
	/// The store starts once the scene's objects are awake, so those listening for it hear it.
	/// </summary>
	void Start()
	{
		SoomlaStore.Initialize(new LandaTroAssets());
	}

	public InGameState GetState()
	{
		return state;
	}

	public void SetState(InGameState newState)
	{
		state = newState;
	}

	public void SetGameDifficulty(int level)
	{
		difficulty = (LevelOfDifficulty)(level - 1);
		settings.difficulty = level;
		settings.SaveSettings();
	}

	/// <summary>
	/// The settings panel's toggles: each sets its setting, applies it and saves it.
	/// </summary>
	public void SetMusic(bool on)
	{
		settings.musicOn = on;
		if (on) Singleton<AudioManager>.Instance.PlayMusic((int)MUSIC.THEME); else Singleton<AudioManager>.Instance.StopMusic();
		settings.SaveSettings();
	}

	public void SetSound(bool on)
	{
		settings.sfxOn = on;
		Singleton<AudioManager>.Instance.UpdateSFXPlayers();
		settings.SaveSettings();
	}

	public void SetNotifications(bool on)
	{
		settings.notificationsOn = on;
		settings.SaveSettings();
	}

	public void BackToMainMenu(bool fromMatch)
	{
		state = InGameState.START_MENU;
		GetComponent<ScreenManager>().ShowMainMenu();
	}
}
