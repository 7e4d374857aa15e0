using UnityEngine;

public class DisableInESportsMode : MonoBehaviour {
	private GameController gameController;
	/// <summary>
	/// Hides this object in eSports mode; with no GameController found it stays visible.
	/// </summary>
	void OnEnable() {
		GameObject gameManagerObj = GameObject.FindWithTag(Tags.GameController);
		if(gameManagerObj != null){
			gameController = gameManagerObj.GetComponent<GameController>();
		}
		if(gameController != null && gameController.kindCompetition == eKindCompetition.ESPORTS){
			this.gameObject.SetActive(false);
		}
	}
}
