/*
 * Walks every team name in GameManager.teams, where the outer index is the league level minus one.
 * For each team it loads the logo sprite into the image and the team's text asset from Resources,
 * under that league's folder name. Each pass replaces the sprite, so the image ends on the last
 * team's logo.
 */
using UnityEngine;

public class TeamTester : MonoBehaviour {
    GameController gameController;
    public UnityEngine.UI.Image image;

    // Use this for initialization
    void Start () {
        gameController = this.GetComponent<GameController> ();

        for (int i = 0; i < GameManager.teams.Length; i++) {
            for(int j = 0; j< GameManager.teams[i].Length; j++) {
                Debug.Log ("Team Name: "+ GameManager.teams [i][j] + ", League: " + (i + 1));

                // An outer index past 3 leaves the folder name empty.
                string league = string.Empty;
                switch (i + 1) {
                case 1: league = "Local"; break;
                case 2: league = "State"; break;
                case 3: league = "Continental"; break;
                case 4: league = "International"; break;
                }

                image.sprite = Resources.Load<Sprite>
                    ("Logos/" + league + "/" + GameManager.teams [i][j]);

                TextAsset teamAsset = Resources.Load("Teams/" + league + "/" + GameManager.teams [i][j]) as TextAsset;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
