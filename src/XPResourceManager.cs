using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class XPResourceManager : MonoBehaviour {

	public Text level;
	public Image xpProgressBar;
	private MyTeam myTeam;

	private int nowPlayingLeague;
	private LeagueManager lm;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// nowPlayingLeague must be set before FillXPBar runs 0.5s later.
	/// </summary>
	void OnEnable(){
		
		// add event listener
		Events.instance.AddListener<XPUpdatedEvent>(OnXPUpdated);

		myTeam = Singleton<MyTeam>.Instance;

		if (lm == null)
		{
			// grab the game manager
			GameObject gameManager;
			gameManager = GameObject.FindWithTag(Tags.GameManager);
			
			// grab the components we need
			lm = gameManager.GetComponent<LeagueManager>();
		}

		// we need to reset the xp bar based upon current league this team is in
		nowPlayingLeague = lm.getCurrentLeagueIndex(true);

		level.text = myTeam.currentLeague.ToString ();

		Invoke ("FillXPBar", 0.5f);

	}

	/// <summary>
	/// The fill is XP divided by the XP_LIMIT of league nowPlayingLeague - 1, e.g. 250 XP out of
	/// 1000 gives 0.25; the league index is one-based.
	/// </summary>
	void FillXPBar(){
		xpProgressBar.fillAmount = (float)myTeam.XP/(float)lm.leagues[nowPlayingLeague - 1].XP_LIMIT;
	}

	/// <summary>
	/// Eases the bar towards the target fill while it is enlarged, then shrinks it back and raises
	/// XPUpdateCompletedEvent.
	/// </summary>
	IEnumerator AnimateXPBar(){
		
		Debug.Log ("Starting xp bar animation");

		// pause for 0.5s
		yield return new WaitForSeconds (0.5f);

		// animate level icon
		iTween.ScaleTo(xpProgressBar.gameObject, iTween.Hash ("scale", new Vector3(1.1f, 1.1f, 1f), "time", 0.5f));

		// animate xp progress bar
		float xpFill = (float)myTeam.XP/(float)lm.leagues[nowPlayingLeague - 1].XP_LIMIT;

		while(Mathf.Abs(xpProgressBar.fillAmount - xpFill) > 0.005f){
			yield return new WaitForSeconds(0.05f);
			Debug.Log("Hello Co-routine, fillAmount: " + xpProgressBar.fillAmount + ", fillTarget: " + xpFill);
			xpProgressBar.fillAmount = Mathf.Lerp(xpProgressBar.fillAmount, xpFill, Time.deltaTime * 10f);
		}
		
		xpProgressBar.fillAmount = xpFill;

		// scale the xp progress bar back
		iTween.ScaleTo(xpProgressBar.gameObject, iTween.Hash ("scale", Vector3.one, "time", 1f, "ignoretimescale", false));
		
		// Raise done event
		Events.instance.Raise(new XPUpdateCompletedEvent());
	}


	void OnDisable(){
		// remove listener
		Events.instance.RemoveListener<XPUpdatedEvent>(OnXPUpdated);
	}
	
	// event handler for xp updated event
	void OnXPUpdated(XPUpdatedEvent xpUpdatedEvent)
	{

		// Stops any animation still running so that two of them never move the same bar at once.
		StopAllCoroutines ();
		StartCoroutine (AnimateXPBar ());

		// check for level unlock condition
		myTeam.CheckForLevelUnlockCondition ();
	}
}
