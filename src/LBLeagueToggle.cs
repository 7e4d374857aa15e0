/*
 * Reacts to this league toggle changing state. When switched on, it turns its label black and asks
 * the leaderboard controller for this league's board in the currently selected time range.
 */
using UnityEngine;
using UnityEngine.UI;

public class LBLeagueToggle : MonoBehaviour {

    public Toggle toggle;
    public Text label;
    public LeaderboardController lbc;
    public string leaderboardId;
    [HideInInspector]
    public bool blockRequest;


    Color yellow = new Color(255, 247, 0);
    Color black = new Color(0, 0, 0);

	void OnEnable () {
	}

    public void isToggled(bool value)
    {
        if (value)
        {
            label.color = black;
            if (!blockRequest)
            {
                // The range comes from the controller's time-range toggle at timeRangeIndex, so
                // this league is paired with whatever range is already chosen.
                lbc.RequestLeaderboard(leaderboardId, lbc.timeRangeToggles[lbc.timeRangeIndex].range, 0, 10);
            }
        }
        else
        {
            label.color = yellow;
        }
    }

}
