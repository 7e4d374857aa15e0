/*
 * Holds the three Text fields of one leaderboard row. populateRow fills them, and getTextFields
 * returns them in the same order so a caller can restyle the whole row.
 */
using UnityEngine;
using UnityEngine.UI;

public class eLeaderboardRow : MonoBehaviour
{
    public Text sn, playerName, score;

    // Use this for initialization
    void Start()
    {

    }

    public void populateRow(string _sn, string _playerName, string _score)
    {
        this.sn.text = _sn;
        this.playerName.text = _playerName;
        this.score.text = _score;
    }

    public Text[] getTextFields()
    {
        return new Text[]{
            this.sn, this.playerName, this.score
        };
    }

}
