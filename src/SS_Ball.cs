using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball. It stays at its owner's feet, turns the HUD's joystick and buttons into what the
/// players read, gives the user control of their player nearest the ball and sends the AI's
/// nearest player after it.
/// </summary>
public class SS_Ball : Photon.MonoBehaviour
{
	public GameObject owner;
	[HideInInspector]
	public GameObject lastOwner;
	[HideInInspector]
	public GameObject inputPlayer;
	[HideInInspector]
	public GameObject playerPressing;
	[HideInInspector]
	public float fHorizontal;
	[HideInInspector]
	public float fVertical;
	[HideInInspector]
	public float timeShootButtonPressed;
	[HideInInspector]
	public bool pressiPhonePassButton;
	[HideInInspector]
	public bool bPassButton;
	[HideInInspector]
	public bool pressiPhoneShootButton;
	[HideInInspector]
	public bool pressiPhoneShootButtonEnded;
	[HideInInspector]
	public bool isPassing;
	[HideInInspector]
	public Transform passingDest;

	private GameController gameController;
	private GameManager gameManager;
	private VirtualJoystick joystick;
	private Rigidbody body;
	private SS_Goal[] goals;
	private Vector3 kickOffPosition;
	private bool shootHeld;
	private bool shotOnGoalRaised;

	void Awake()
	{
		body = GetComponent<Rigidbody>();
		kickOffPosition = transform.position;
	}

	void Start()
	{
		gameController = GameObject.FindWithTag(Tags.GameController).GetComponent<GameController>();
		gameManager = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
		goals = FindObjectsOfType<SS_Goal>();
	}

	/// <summary>
	/// The ball is free; its last carrier is kept in lastOwner, so a goal can be credited to them.
	/// </summary>
	public void NullBallOwner()
	{
		if (owner != null)
		{
			lastOwner = owner;
		}
		owner = null;
	}

	public void FindJoystick()
	{
		GameObject stick = GameObject.FindWithTag(Tags.Joystick);
		joystick = stick != null ? stick.GetComponent<VirtualJoystick>() : null;
	}

	void Update()
	{
		fHorizontal = joystick != null ? joystick.Horizontal : 0.0f;
		fVertical = joystick != null ? joystick.Vertical : 0.0f;

		// A new press of the shoot button belongs to the player who has the ball then; the bar
		// fills while it is held, and letting go shoots.
		bool held = pressiPhoneShootButton || Input.GetKey(KeyCode.X);
		if (held && !shootHeld)
		{
			playerPressing = owner;
			pressiPhoneShootButtonEnded = false;
			timeShootButtonPressed = 0.0f;
		}
		if (held)
		{
			timeShootButtonPressed += Time.deltaTime;
		}
		else if (shootHeld && !pressiPhoneShootButtonEnded)
		{
			pressiPhoneShootButtonEnded = true;
		}
		shootHeld = held;

		if (gameManager.GetState() == InGameState.PLAYING)
		{
			SelectPlayers();
			CheckShotOnGoal();
		}
	}

	void LateUpdate()
	{
		// A click of the pass button is read by the players for one frame.
		bPassButton = pressiPhonePassButton || Input.GetKeyDown(KeyCode.Z);
		pressiPhonePassButton = false;
		if (!shootHeld)
		{
			pressiPhoneShootButtonEnded = false;
		}

		if (owner != null)
		{
			transform.position = owner.transform.position + owner.transform.forward / 1.5f + owner.transform.up / 5.0f;
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		SendMessage("OnBallTouch", Mathf.Clamp01(body.velocity.magnitude / 20.0f));
	}

	/// <summary>
	/// The user steers their player nearest the ball, or the one who has it or is waiting for their
	/// team's pass, unless the one they steer is in the middle of a pass, shot or tackle. The AI's
	/// nearest player chases the ball while the AI does not have it.
	/// </summary>
	private void SelectPlayers()
	{
		string userTag = gameController.GetPlayerTeamTag();
		List<GameObject> userTeam = gameController.playerIsHome ? gameController.homeTeam : gameController.awayTeam;

		GameObject nearest = gameController.SearchPlayerNearBall(userTeam);
		if (owner != null && owner.tag == userTag)
		{
			nearest = owner;
		}
		else if (isPassing && passingDest != null && passingDest.tag == userTag)
		{
			nearest = passingDest.gameObject;
		}

		if (nearest != null && nearest != inputPlayer && !IsBusy(inputPlayer))
		{
			inputPlayer = nearest;
		}
		if (inputPlayer != null)
		{
			SS_Player controlled = inputPlayer.GetComponent<SS_Player>();
			if (controlled.GetState() == SS_Player.Player_State.MOVE_AUTOMATIC || controlled.GetState() == SS_Player.Player_State.PREPARE_TO_KICK_OFF)
			{
				controlled.SetState(SS_Player.Player_State.CONTROLLING);
			}
		}

		// One AI player chases a ball the AI does not have, until it is tackled away or the AI has
		// it; then the nearest chases.
		List<GameObject> aiTeam = gameController.GetAITeam();
		bool aiHasBall = owner != null && owner.tag != userTag;
		bool chasing = false;
		foreach (GameObject player in aiTeam)
		{
			SS_Player ai = player.GetComponent<SS_Player>();
			if (ai.GetState() == SS_Player.Player_State.STOLE_BALL || ai.GetState() == SS_Player.Player_State.TACKLE)
			{
				if (aiHasBall && ai.GetState() == SS_Player.Player_State.STOLE_BALL)
				{
					ai.SetState(SS_Player.Player_State.MOVE_AUTOMATIC);
				}
				else
				{
					chasing = true;
				}
			}
		}
		if (!aiHasBall && !chasing)
		{
			GameObject chaser = gameController.SearchPlayerNearBall(aiTeam);
			if (chaser != null)
			{
				SS_Player ai = chaser.GetComponent<SS_Player>();
				if (ai.GetState() == SS_Player.Player_State.MOVE_AUTOMATIC || ai.GetState() == SS_Player.Player_State.PREPARE_TO_KICK_OFF)
				{
					ai.SetState(SS_Player.Player_State.STOLE_BALL);
				}
			}
		}
	}

	private static bool IsBusy(GameObject player)
	{
		if (player == null)
		{
			return false;
		}
		SS_Player.Player_State state = player.GetComponent<SS_Player>().GetState();
		return state == SS_Player.Player_State.PASSING || state == SS_Player.Player_State.SHOOTING
			|| state == SS_Player.Player_State.PICK_BALL || state == SS_Player.Player_State.TACKLE;
	}

	/// <summary>
	/// A free ball heading between a goal's posts and under its bar is a shot on goal, once until
	/// someone has the ball again.
	/// </summary>
	private void CheckShotOnGoal()
	{
		if (owner != null)
		{
			shotOnGoalRaised = false;
			return;
		}
		if (shotOnGoalRaised)
		{
			return;
		}
		foreach (SS_Goal goal in goals)
		{
			Vector3 position = goal.transform.InverseTransformPoint(transform.position);
			Vector3 velocity = goal.transform.InverseTransformDirection(body.velocity);
			if (position.z <= 0.0f || velocity.z > -1.0f)
			{
				continue;
			}
			float time = position.z / -velocity.z;
			float x = position.x + velocity.x * time;
			float y = position.y + velocity.y * time - 0.5f * 9.81f * time * time;
			BoxCollider mouth = goal.GetComponent<BoxCollider>();
			if (Mathf.Abs(x - mouth.center.x) <= mouth.size.x / 2.0f && y <= mouth.center.y + mouth.size.y / 2.0f)
			{
				shotOnGoalRaised = true;
				Events.instance.Raise(new ShotOnGoalEvent());
			}
		}
	}

	/// <summary>
	/// Back to the kick-off spot, at rest and free.
	/// </summary>
	public void Reset()
	{
		owner = null;
		lastOwner = null;
		inputPlayer = null;
		playerPressing = null;
		isPassing = false;
		passingDest = null;
		pressiPhonePassButton = false;
		bPassButton = false;
		pressiPhoneShootButton = false;
		pressiPhoneShootButtonEnded = false;
		timeShootButtonPressed = 0.0f;
		transform.position = kickOffPosition;
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Online, the ball tells the other player the match time once a second.
	/// </summary>
	public void SetTime()
	{
		photonView.RPC("SyncTime", PhotonTargets.Others, gameController.gameClock.minutes, gameController.gameClock.seconds);
	}

	void SyncTime(int minutes, int seconds)
	{
		gameController.gameClock.minutes = minutes;
		gameController.gameClock.seconds = seconds;
	}
}
