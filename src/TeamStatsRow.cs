/*
 * Shows one statistic as a label and its integer count as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamStatsRow : MonoBehaviour {

	public Text stat;
	public Text count;
	
	public void populateRow(string _stat, int _count){
		stat.text = _stat;
		count.text = _count.ToString ();
	}
}
