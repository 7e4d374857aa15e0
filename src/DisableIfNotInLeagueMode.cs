/*
 * Deactivates its own GameObject on each enable when a GameController is found and its competition
 * kind is anything other than league.
 */
using UnityEngine;

public class DisableIfNotInLeagueMode : MonoBehaviour {
	private GameController gameController;
	void OnEnable() {
		GameObject gameControllerObj = GameObject.FindWithTag(Tags.GameController);
		if(gameControllerObj != null){
			gameController = gameControllerObj.GetComponent<GameController>();
		}
		if(gameController != null && gameController.kindCompetition != eKindCompetition.LEAGUE){
			this.gameObject.SetActive(false);
		}
	}
}
