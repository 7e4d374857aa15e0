using UnityEngine;

public class SS_Goal : MonoBehaviour
{
	[HideInInspector]
	public SS_Ball Ball;

	public string teamType;

	private GameController gameController;
	private GameManager gameManager;


	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
		gameController = GameObject.FindWithTag(Tags.GameController).GetComponent<GameController>();
		Ball = GameObject.FindGameObjectWithTag(Tags.Ball).GetComponent<SS_Ball>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		// After the final whistle the score stands and play does not restart.
		if (other.gameObject.tag == Tags.Ball && gameManager.GetState() != InGameState.BLOW_FINAL_WHISTLE && gameManager.GetState() != InGameState.MATCH_OVER)
		{
			Vector3 dir = other.gameObject.GetComponent<Rigidbody>().velocity;
			dir = transform.InverseTransformDirection(dir);
			// Velocity is taken in the goal's local space, so a local z below -0.5 means the ball
			// is moving inward through the goal. A goal also counts when the ball's owner has an
			// SS_Player component, whatever the ball's speed.
			if (dir.z < -0.5f || (Ball.owner && Ball.owner.GetComponent<SS_Player>()))
			{
				Ball.NullBallOwner();
				// A trigger tagged teamTypes[1] credits the home score, and one tagged
				// teamTypes[0] credits the away score. With any other teamType no score is given,
				// but the state still moves to PRE_GOAL.
				if (teamType != null && teamType == GameController.teamTypes[1])
				{
					// While the state is GOAL, the same entry adds no score, raises no event and
					// plays no sound.
					if (gameManager.GetState() != InGameState.GOAL) // Go goal only if state isn't goal
					{
						gameController.score_home++;
						gameController.scoredbyhome = true; // scoredbyhome set true
						gameController.scoredbyaway = false; // scoredbyaway set false

						// Log goal as event
						if (gameController.playerIsHome)
						{
							
							// Falls back to lastOwner because the owner was cleared by
							// NullBallOwner just above.
							Events.instance.Raise(new GoalScoredEvent(Ball.owner ?? Ball.lastOwner,
                    								new ScoreTime(gameController.gameClock.minutes, gameController.gameClock.seconds)));  
						}
						else
						{
							Events.instance.Raise(new GoalConcededEvent());
						}
                        



						GetComponent<AudioSource>().Play();
					}
				}
				else if (teamType != null && teamType == GameController.teamTypes[0])
				{
					if (gameManager.GetState() != InGameState.GOAL) // Go goal only if state isn't goal
					{
						gameController.score_away++;
						gameController.scoredbyhome = false;
						gameController.scoredbyaway = true; // scoredbyaway set true

						// Log goal as event
						if (!gameController.playerIsHome)
						{
							Events.instance.Raise(new GoalScoredEvent(Ball.owner ?? Ball.lastOwner,
                    								new ScoreTime(gameController.gameClock.minutes, gameController.gameClock.seconds)));  
						}
						else
						{
							Events.instance.Raise(new GoalConcededEvent());
						}                    

						GetComponent<AudioSource>().Play();
					}
				}

				// Reset timer
				gameController.timeToChangeState = 0;
				gameManager.SetState(InGameState.PRE_GOAL);
			}
		}
	}
}
