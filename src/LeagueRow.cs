using UnityEngine;
using UnityEngine.UI;

public class LeagueRow : MonoBehaviour
{
    #region Variables

    public Text sN;
    public Text teamName;
    public Text gamesPlayed;
    public Text wins;
    public Text losses;
    public Text draw;
    public Text goalDifference;
    public Text totalPoints;

    #endregion Variables

    #region Unity Functions

    // Use this for initialization
    private void Start()
    {
    }

    #endregion Unity Functions

    #region Custom Functions

    /// <summary>
    /// Every field is written, zero and negative figures too, so a reused row keeps nothing from before.
    /// </summary>
    public void populateRow(int row, LeagueStat leagueStat)
    {
        sN.text = "" + row;
        teamName.text = "" + leagueStat.name;

        gamesPlayed.text = "" + leagueStat.gamesPlayed;
        wins.text = "" + leagueStat.wins;
        losses.text = "" + leagueStat.losses;
        draw.text = "" + leagueStat.draws;
        goalDifference.text = "" + leagueStat.goalDifference;
        totalPoints.text = "" + leagueStat.totalPoints;
    }

    #endregion Custom Functions
}
