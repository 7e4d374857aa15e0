/*
 * Title-cases a finished team name edit with US English rules, locks the field, announces the
 * rename, then stores and saves it.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;

public class TeamNameInputControl : MonoBehaviour {

	private InputField teamNameInput;
	private MyTeam myTeam;

	void Start () {
		teamNameInput = GetComponent<InputField>();
		myTeam = Singleton<MyTeam>.Instance;
	}

	public void OnEditted(string teamName){
		teamNameInput.interactable = false; 
		TextInfo myTI = new CultureInfo("en-US",false).TextInfo;
		string teamNameTitleCase = myTI.ToTitleCase(teamName);
		// Raised before the assignment, so the old name is still read from the team.
		Events.instance.Raise(new TeamNameUpdatedEvent(myTeam.teamName, teamNameTitleCase));
		myTeam.teamName = teamNameTitleCase;
		myTeam.SaveTeamData ();
	}
}
