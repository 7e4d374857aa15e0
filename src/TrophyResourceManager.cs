using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrophyResourceManager : MonoBehaviour {
	
	public Image tiProgressBar;
	private MyTeam myTeam;
	private int nowPlayingLeague;
	private LeagueManager lm;
	
	// Use this for initialization
	void Start () 
	{
		myTeam = Singleton<MyTeam>.Instance;
	}

	/// <summary>
	/// The bar is set straight to trophyIndex on enable, with no animation.
	/// </summary>
	void OnEnable(){
		
		// add event listener
		Events.instance.AddListener<TrophyIndexUpdatedEvent>(OnTrophyIndexUpdated);
		
		myTeam = Singleton<MyTeam>.Instance;
		
		if (lm == null)
		{
			// grab the game manager
			GameObject gameManager;
			gameManager = GameObject.FindWithTag(Tags.GameManager);
			
			// grab the components we need
			lm = gameManager.GetComponent<LeagueManager>();
		}
		
		// we need to reset the trophy bar based upon current league this team is in
		nowPlayingLeague = lm.getCurrentLeagueIndex(false);

		tiProgressBar.fillAmount = myTeam.trophyIndex;

	}

	/// <summary>
	/// Eases the bar towards trophyIndex every 0.05s and stops within 0.005, then snaps to the
	/// exact value.
	/// </summary>
	IEnumerator AnimateTrophyFill(){
		while(Mathf.Abs(tiProgressBar.fillAmount - myTeam.trophyIndex) > 0.005f){
			yield return new WaitForSeconds(0.05f);
			tiProgressBar.fillAmount = Mathf.Lerp(tiProgressBar.fillAmount, myTeam.trophyIndex, Time.deltaTime * 10f);
		}
		
		tiProgressBar.fillAmount = myTeam.trophyIndex;
	}

	// sets the amount the trophy progress bar is filled with
	void FillTrophyIndexProgressBar() {
		tiProgressBar.fillAmount = myTeam.trophyIndex;
	}
	
	void OnDisable(){
		// remove listener
		Events.instance.RemoveListener<TrophyIndexUpdatedEvent>(OnTrophyIndexUpdated);
	}
	
	// event handler for trophy index updated event
	void OnTrophyIndexUpdated(TrophyIndexUpdatedEvent trophyIndexUpdatedEvent)
	{
		StartCoroutine (AnimateTrophyFill ());
	}
}
