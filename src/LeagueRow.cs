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
    /// A zero count leaves that field unchanged, so a reused row keeps the text from before; so does
    /// a goal difference of zero.
    /// </summary>
    public void populateRow(int row, LeagueStat leagueStat)
    {
        sN.text = "" + row;
        teamName.text = "" + leagueStat.name;

        if (leagueStat.gamesPlayed > 0)
            gamesPlayed.text = "" + leagueStat.gamesPlayed;

        if (leagueStat.wins > 0)
            wins.text = "" + leagueStat.wins;

        if (leagueStat.losses > 0)
            losses.text = "" + leagueStat.losses;

        if (leagueStat.draws > 0)
            draw.text = "" + leagueStat.draws;

        if (leagueStat.goalDifference != 0)
            goalDifference.text = "" + leagueStat.goalDifference;

        if (leagueStat.totalPoints > 0)
            totalPoints.text = "" + leagueStat.totalPoints;
    }

    #endregion Custom Functions
}
