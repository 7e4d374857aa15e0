/*
 * Shows an animated text banner over the match: "Goal!!!" for goals scored and conceded alike, and
 * "Time Up!!!" when the match ends. Each time the object is enabled, the text is reset to empty at
 * scale zero. It listens for the three events only while enabled, grows in with iTween and shrinks
 * back when CompleteAnimation runs.
 */
using UnityEngine;

public class TextOverlayController : MonoBehaviour
{
	#region Fields
	private UnityEngine.UI.Text text;
	#endregion
	#region EventHanlders
	private void OnEnable()
	{
		if (text == null)
		{
			text = GetComponent<UnityEngine.UI.Text> ();
		}

		text.text = string.Empty;
		text.transform.localScale = Vector3.zero;
		Events.instance.AddListener<GoalScoredEvent> (OnGoalScored);
		Events.instance.AddListener<GoalConcededEvent> (OnGoalConceded);
		Events.instance.AddListener<MatchOverEvent> (OnMatchOver);
	}

	private void OnDisable()
	{
		Events.instance.RemoveListener<GoalScoredEvent>(OnGoalScored);
		Events.instance.RemoveListener<GoalConcededEvent>(OnGoalConceded);
		Events.instance.RemoveListener<MatchOverEvent>(OnMatchOver);
	}

	private void OnGoalScored(GoalScoredEvent gse)
	{
		CelebrateGoal ();
	}

	private void OnGoalConceded (GoalConcededEvent gce)
	{
		CelebrateGoal ();
	}

	private void OnMatchOver (MatchOverEvent moe)
	{
		MatchOver ();
	}
	#endregion
	#region Animations
	
	private void CelebrateGoal()
	{		
		text.text = "Goal!!!";
		iTween.ScaleTo (text.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f));
		// CompleteAnimation runs on this object when the 3.5 second shake ends, so the banner
		// stays visible for about that long.
		iTween.ShakePosition (text.gameObject, iTween.Hash("amount", Vector3.one * 7.5f, "time", 3.5f, "oncomplete", "CompleteAnimation", "oncompletetarget", gameObject));
	}
	
	private void CompleteAnimation(){
		iTween.ScaleTo (text.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f));
	}

	private void MatchOver()
	{
		text.text = "Time Up!!!";
		iTween.ScaleTo (text.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f));
		// With no shake to end it, the shrink here is scheduled 2 seconds after the grow starts.
		Invoke ("CompleteAnimation", 2);
	}
	#endregion
}
