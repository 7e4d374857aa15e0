/*
 * Shows a single text message in one leaderboard row's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class eLeaderboardRowDefault : MonoBehaviour {

    public Text message;

	public void SetMessage(string _message)
    {
        message.text = _message;
    }
}
