/*
 * Deactivates its own GameObject on enable when the tagged GameController reports an eSports
 * competition; otherwise, or without a controller, it stays active.
 */
using UnityEngine;

public class DisableInESportsMode : MonoBehaviour {
	private GameController gameController;
	void OnEnable() {
		GameObject gameControllerObj = GameObject.FindWithTag(Tags.GameController);
		if(gameControllerObj != null){
			gameController = gameControllerObj.GetComponent<GameController>();
		}
		if(gameController != null && gameController.kindCompetition == eKindCompetition.ESPORTS){
			this.gameObject.SetActive(false);
		}
	}
}
