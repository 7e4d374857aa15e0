/*
 * Tag name strings used in lookups such as GameObject.FindWithTag. Each value must match the
 * spelling of a tag defined in the project, or the lookup finds nothing.
 */
using UnityEngine;

public class Tags {
	public static string GameController = "GameController";
	public static string UI = "UI";
	public static string Player = "Player";
	public static string MainCamera = "MainCamera";
	public static string Clock = "Clock";
	public static string Ball = "Ball";
	public static string TournamentPanel = "TournamentPanel";
	public static string AwayPositions = "AwayPositions";
	public static string HomePositions = "HomePositions";
	public static string HomeTeam = "HomeTeam";
	public static string AwayTeam = "AwayTeam";
	public static string ImageLoader = "ImageLoader";
	/// <summary>
	/// Tag of the object that carries GameManager, LeagueManager and TournamentManager, which
	/// MyTeam looks up through this tag.
	/// </summary>
	public static string GameManager = "GameManager";
	public static string HomeTeamNameUI = "HomeTeamNameUI";
	public static string AwayTeamNameUI = "AwayTeamNameUI";
	public static string ScoreLineUI = "ScoreLineUI";
	public static string PauseMenu = "PauseMenu";
	public static string GameHUD = "GameHUD";
	public static string GameClock = "GameClock";
	public static string Joystick = "Joystick";
	public static string ScreenShot = "ScreenShot";
	public static string GameOverlayText = "GameOverlayText";
}
