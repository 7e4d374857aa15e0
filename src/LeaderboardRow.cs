/*
 * Holds a leaderboard row's three text fields and fills them in one call with position, player
 * name and score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRow : MonoBehaviour {

	public Text sn;
	public Text playerName;
	public Text score;

	void Start () {

	}

	public void populateRow(string _sn, string _playerName, string _score){
		sn.text = _sn;
		playerName.text = _playerName;
		score.text = _score;
	}
}
