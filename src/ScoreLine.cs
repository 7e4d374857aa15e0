using UnityEngine;

public class ScoreLine : MonoBehaviour {
    GameController gameController;
    UnityEngine.UI.Text scoreLineText;

    // Use this for initialization
    void Start () {
        scoreLineText = GetComponent<UnityEngine.UI.Text>();
        gameController = FindObjectOfType (typeof(GameController)) as GameController;
    }
	
    // Update is called once per frame
    void LateUpdate () {
        // Rebuilt every LateUpdate so goals from any Update this frame show up, formatted home
        // first, e.g. "2-1".
        scoreLineText.text = gameController.score_home + "-" + gameController.score_away;
    }
}
