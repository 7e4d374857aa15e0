/*
 * Shows one fixture row by writing the two team names into its Text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixtureMatchup : MonoBehaviour {

	public Text team1;
	public Text team2;

	private void Start(){
	}

	public void populateRow(string _team1, string _team2){
		team1.text = _team1;
		team2.text = _team2;
	}
}
