using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match clock on the HUD. It runs while the ball is in play, fifteen match seconds to a
/// second, so the 45 minutes last three.
/// </summary>
public class GameClock : MonoBehaviour
{
	public const float MATCH_SECONDS_PER_SECOND = 15.0f;

	public int minutes;
	public int seconds;

	private float fraction;
	private GameManager gameManager;
	private Text text;

	void Start()
	{
		gameManager = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
		text = GetComponent<Text>();
	}

	void Update()
	{
		if (gameManager.GetState() == InGameState.PLAYING)
		{
			fraction += Time.deltaTime * MATCH_SECONDS_PER_SECOND;
			while (fraction >= 1.0f)
			{
				fraction -= 1.0f;
				seconds++;
				if (seconds == 60)
				{
					seconds = 0;
					minutes++;
				}
			}
		}
		text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	public void Reset()
	{
		minutes = 0;
		seconds = 0;
		fraction = 0.0f;
	}
}
