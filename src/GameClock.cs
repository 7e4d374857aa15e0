using UnityEngine;

/// <summary>
/// The match clock on the HUD.
/// </summary>
public class GameClock : MonoBehaviour
{
	public int minutes;
	public int seconds;

	public void Reset()
	{
	}
}
