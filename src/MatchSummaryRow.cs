/*
 * Fills one row of a match summary with an item label, its count and the points it earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchSummaryRow : MonoBehaviour {

	public Text item;
	public Text count;
	public Text points;

	private int countIndex;
	public int pointsScore {get; private set;}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void populateRow(string _item, int _countIndex, int _pointsPerCount){
		item.text = _item;
		countIndex = _countIndex;
		// For example, a count of 3 at 50 points each gives 150, and the count text reads "x 3".
		pointsScore = _countIndex * _pointsPerCount;

		count.text = "x " + countIndex.ToString ();
		points.text = pointsScore.ToString ();
	}
}
