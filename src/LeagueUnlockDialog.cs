using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tells the player a new league is unlocked, or that the game is completed.
/// </summary>
public class LeagueUnlockDialog : Singleton<LeagueUnlockDialog>
{
	public void ShowDialog(string title, string message, string button, Color color, UnityAction action)
	{
	}

	public void ShowFinalDialog(string title, string message, string button, UnityAction action)
	{
	}
}
