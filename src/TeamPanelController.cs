/*
 * Each time it is enabled, fills the team panel with the team name unless it still reads Home
 * Team, the logo from a saved file or a bundled default, and, when the panel is the second child
 * of its parent, a stats list. The list is rebuilt by destroying old rows and instantiating ten
 * rows. iTween turns each row in from a 90 degree tilt, each start 0.2 seconds after the last,
 * with a rollover sound at the same delay.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class TeamPanelController : MonoBehaviour {

	public InputField teamNameInput;
	public RectTransform statsPanel;
	public GameObject teamStatsRow;
	public Image teamIcon;
	public AudioClip rollover;

	void OnEnable () {
		MyTeam myTeam = Singleton<MyTeam>.Instance;
		if(myTeam.teamName != "Home Team"){
			teamNameInput.text = myTeam.teamName;
		}

		teamNameInput.interactable = false;

		// An empty iconPath means no custom logo; otherwise the path is appended directly to the
		// persistent data folder, so it has to begin with its own separator.
		if(myTeam.iconPath == string.Empty){
			teamIcon.sprite = Resources.Load<Sprite>("Logos/default_icon");
		}else{
			OpenGalleryPlugin openGalleryPlugin = GameObject.FindWithTag(Tags.ImageLoader).GetComponent<OpenGalleryPlugin>();
			openGalleryPlugin.LoadImageFromFile(Application.persistentDataPath + myTeam.iconPath, teamIcon);
		}

		// Only at sibling index 1 are stats built on enable; otherwise LoadPanel builds them on
		// demand.
		if (transform.GetSiblingIndex () == 1) {
			GenerateStatsPanel(myTeam);
		}
	}


	void PlayRollover(){
		Singleton<AudioManager>.Instance.playSFX (gameObject, rollover);
	}

	public void LoadPanel(){
		GenerateStatsPanel (Singleton<MyTeam>.Instance);
	}

	void GenerateStatsPanel(MyTeam myTeam){
		// Destroy takes effect at the end of the frame, so the old rows briefly sit alongside the
		// new ones.
		ClearStatsPanel ();
		TeamStats ts = myTeam.teamStats;
        GameObject obj1 = (GameObject)Instantiate (teamStatsRow);
		TeamStatsRow row1 = obj1.GetComponent<TeamStatsRow> ();
		row1.populateRow ("Total Points", ts.totalPoints);
		// Passing false keeps the prefab's local layout values instead of its world position.
		obj1.transform.SetParent (statsPanel, false);

		// The first row sounds at once and turns in 3 seconds with no delay; every later row takes
		// 5 seconds.
		PlayRollover ();
		// RotateFrom starts the row tilted 90 degrees about X and turns it back to its current
		// rotation; with ignoretimescale false it follows Time.timeScale.
		iTween.RotateFrom (obj1, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 3.0f,
            "ignoretimescale", false
		));

        GameObject obj2 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row2 = obj2.GetComponent<TeamStatsRow> ();
		row2.populateRow ("Games Played", ts.gamesPlayed);
		obj2.transform.SetParent (statsPanel, false);
		
		// The Invoke delay matches the tween delay so each sound starts with its row; the method
		// is called by name, so renaming PlayRollover means changing these strings.
		Invoke ("PlayRollover",0.2f);
		iTween.RotateFrom (obj2, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 0.2f,
            "ignoretimescale", false
		));

        GameObject obj3 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row3 = obj3.GetComponent<TeamStatsRow> ();
		row3.populateRow ("Wins", ts.wins);
		obj3.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",0.4f);
		iTween.RotateFrom (obj3, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 0.4f,
            "ignoretimescale", false
		));

        GameObject obj4 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row4 = obj4.GetComponent<TeamStatsRow> ();
		row4.populateRow ("Losses", ts.losses);
		obj4.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",0.6f);
		iTween.RotateFrom (obj4, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 0.6f,
            "ignoretimescale", false
		));

        GameObject obj5 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row5 = obj5.GetComponent<TeamStatsRow> ();
		row5.populateRow ("Draws", ts.draws);
		obj5.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",0.8f);
		iTween.RotateFrom (obj5, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 0.8f,
            "ignoretimescale", false
		));

        GameObject obj6 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row6 = obj6.GetComponent<TeamStatsRow> ();
		row6.populateRow ("Goals Scored", ts.goalsScored);
		obj6.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",1.0f);
		iTween.RotateFrom (obj6, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 1.0f,
            "ignoretimescale", false
		));

        GameObject obj7 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row7 = obj7.GetComponent<TeamStatsRow> ();
		row7.populateRow ("Shots On Goal", ts.shotsOnGoal);
		obj7.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",1.2f);
		iTween.RotateFrom (obj7, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 1.2f,
            "ignoretimescale", false
		));

        GameObject obj8 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row8 = obj8.GetComponent<TeamStatsRow> ();
		row8.populateRow ("Tackles", ts.tackles);
		obj8.transform.SetParent (statsPanel, false);
		
		Invoke ("PlayRollover",1.4f);
		iTween.RotateFrom (obj8, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 1.4f,
            "ignoretimescale", false
		));

        GameObject obj9 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row9 = obj9.GetComponent<TeamStatsRow> ();
		row9.populateRow ("Saves", ts.saves);
		obj9.transform.SetParent (statsPanel, false);

		Invoke ("PlayRollover",1.6f);
		iTween.RotateFrom (obj9, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 1.6f,
            "ignoretimescale", false
		));

        // The last row starts at 1.8 seconds and ends its 5 second turn about 6.8 seconds after
        // the call.
        GameObject obj10 = (GameObject)Instantiate(teamStatsRow);
		TeamStatsRow row10 = obj10.GetComponent<TeamStatsRow> ();
		row10.populateRow ("Hat-tricks", ts.hattricks);
		obj10.transform.SetParent (statsPanel, false);

		Invoke ("PlayRollover",1.8f);
		iTween.RotateFrom (obj10, iTween.Hash (
            "rotation", new Vector3 (90, 0, 0),
            "time", 5.0f,
            "delay", 1.8f,
            "ignoretimescale", false
		));
	}

	/// <summary>
	/// Removes every child of statsPanel, whatever it is, not only stats rows.
	/// </summary>
	void ClearStatsPanel(){
		int numChildren = statsPanel.childCount;
		for (int i = numChildren - 1; i >= 0; i--) {
			Destroy(statsPanel.GetChild (i).gameObject);	
		}
	}
}
