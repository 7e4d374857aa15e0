/*
 * Turns a selector to face the direction of the ball's current input. On each frame with nonzero
 * horizontal or vertical input, Update builds a target point from the controller's right and
 * forward axes, scaled by that input and levelled to the selector's height, then looks at that
 * point.
 */
using UnityEngine;

public class SS_Rotate_Selector : MonoBehaviour {
    [HideInInspector]
    public SS_Player player;
    private GameController gameController;
    public float speedRotation = 90f;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindWithTag (Tags.GameController).GetComponent<GameController> ();
    }
	
    // Update is called once per frame
    void Update () {
        // if moving -> then can rotate
        if (gameController.Ball.fHorizontal != 0 || gameController.Ball.fVertical != 0)
        {
            Vector3 vRotateSelectHorizontal = gameController.transform.right;
            Vector3 vRotateSelectVertical = gameController.transform.forward;
            vRotateSelectHorizontal *= gameController.Ball.fHorizontal;
            vRotateSelectVertical *= gameController.Ball.fVertical;
            Vector3 vForward = transform.position + vRotateSelectHorizontal + vRotateSelectVertical;
            vForward.y = transform.position.y;

            transform.LookAt(vForward, new Vector3(0, 1, 0));
            // This fixed turn is applied after LookAt on every frame, so it is always relative to
            // the facing that LookAt has just set.
            transform.Rotate(new Vector3(90, 180, 0));
        }
    }
}
