/*
 * Drives one footballer as a per-frame state machine: Update decays acceleration, updates stamina,
 * then runs the branch for the current Player_State, which moves the transform directly, turns it
 * through TurnControlPlayer and picks animations. The human side reads its axes and button flags
 * from fields on the shared SS_Ball, while AI players in OPONENT_ATTACK and STOLE_BALL steer
 * toward goalPosition, the ball or its carrier. Passes, shots and tackles launch the ball's
 * rigidbody only when animation events, added in Start, fire partway through their clips.
 * Collision callbacks give ball ownership to the player touching it and push players off scenery
 * and each other. LateUpdate then shifts the formation anchor, turns the head toward the ball and
 * pins height and tilt.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Derives from Photon.MonoBehaviour, which supplies the photonView checked in OnCollisionEnter
/// during online matches.
/// </summary>
public class SS_Player : Photon.MonoBehaviour {

	/// <summary>
	/// The value of state selects the branch run by Update each frame. Many transitions assign
	/// state directly instead of calling SetState, so prevState is only updated when SetState is
	/// used.
	/// </summary>
	public enum Player_State {
		PREPARE_TO_KICK_OFF,
		KICK_OFFER,
		RESTING,
		GO_ORIGIN,
		CONTROLLING,
		PASSING,
		SHOOTING,
		MOVE_AUTOMATIC,
		ONE_STEP_BACK,
		STOLE_BALL,
		OPONENT_ATTACK,
		PICK_BALL,
		CHANGE_DIRECTION,
		SAQUE_BANDA,
		SAQUE_CORNER,
		TACKLE,
		WAITING_FOR_PASS,
		CELEBRATION,
		SAD
	};
	
	/// <summary>
	/// In LateUpdate, ATTACKER, MIDDLER and DEFENDER slide initialPosition.z relative to a teammate
	/// carrying the ball, while LAST_MAN keeps its anchor. SetPlayerAbilities also gives LAST_MAN
	/// its own range formula.
	/// </summary>
	public enum TypePlayer {
		LAST_MAN,
		DEFENDER,
		MIDDLER,
		ATTACKER
	};
	
	public AudioClip skid;
	public AudioClip pass_sound;
	public string Name;
	/// <summary>
	/// Set in SetPlayerAbilities as 0.75 + speedQ * 0.75, so speedQ 0 gives 0.75 and speedQ 1 gives
	/// 1.5. It multiplies every movement step.
	/// </summary>
	private float speed;
	public float attack;
	public float defense;
	public float staminaQ;
	public float speedQ;
	/// <summary>
	/// Added per second to currentAcceleration while the player is driven. Update removes 1.0 per
	/// second, so with 3.0 the net gain is 2 per second, and reaching the clamp of 1 from rest
	/// takes about half a second.
	/// </summary>
	public float accelerationValue = 3.0f;

	[HideInInspector]
	private DateTime saveCoolOff; 
	public TypePlayer type = TypePlayer.DEFENDER;
	private Vector3 actualVelocityPlayer = Vector3.zero;
	private Vector3 oldVelocityPlayer = Vector3.zero;
	private Camera mainCamera;
	public SS_Ball Ball;
	private const float SPEED_MIN = 0.5f;
	/// <summary>
	/// Used as an animation speed, as the divisor for pass ball speed and as the arrival radius in
	/// MoveInsideLimits.
	/// </summary>
	private const float SPEED_MAX = 1.5f;
	/// <summary>
	/// Upper clamp on pass ball speed and the vertical part of the tackle impulse.
	/// </summary>
	private const float initialDisplacement = 20.0f;
	private List<GameObject> homeTeam;
	private List<GameObject> awayTeam;
	[HideInInspector]
	public Vector3 resetPosition;
	private Quaternion resetRotation;
	[HideInInspector]
	public Vector3 initialPosition;
	[HideInInspector]
	public Vector3 originalPosition;
	private float inputSteer;
	/// <summary>
	/// Replaced by SetPlayerAbilities whenever that runs.
	/// </summary>
	public float maxDistanceFromPosition = 20.0f;
	public Transform goalPosition;
	
	[HideInInspector]
	public Transform headTransform;
	
	[HideInInspector]
	public bool temporallyUnselectable = false;
	
	[HideInInspector]
	public float timeToBeSelectable = 1.0f;
	
	/// <summary>
	/// Grows in MOVE_AUTOMATIC and is set to zero by MoveInsideLimits once the player reaches its
	/// target.
	/// </summary>
	private float timeToRemove = 3.0f;
	
	// For opponent
	private float randomDistanceToShoot;
	
	/// <summary>
	/// Countdown for the AI carrier. When it expires, the carrier passes if a teammate is ahead,
	/// and in either case it is reset to 1 to 3 seconds.
	/// </summary>
	private float timeToPass = 1.0f;
	
	[HideInInspector]
	public float originalCapsuleHeight = 0.0f;

	/// <summary>
	/// Kept in 0.3 to 1 by Update. It scales movement speed, and its thresholds select the tired
	/// animations and the GUI colour.
	/// </summary>
	private float stamina = 1.0f;
	
	public Player_State state;
	/// <summary>
	/// Restored by OnCollisionStay when a player waiting for a pass touches the ball.
	/// </summary>
	private Player_State prevState;
	[HideInInspector]
	public GameController gameController;
	private GameManager gameManager;
	
	public Texture barTexture;
	public Texture barStaminaTexture;
	/// <summary>
	/// Pixel width of the shot power bar drawn in OnGUI, capped at 63 and reset to 0 when a shot is
	/// taken.
	/// </summary>
	private int barPosition = 0;
	
	/// <summary>
	/// Body rotation times head rotation at Start. LateUpdate uses it as the offset when aiming the
	/// head bone.
	/// </summary>
	private Quaternion initialRotation;
	
	/// <summary>
	/// timeToFinishWaitForPass starts at 1.5 seconds, but each time it expires it is reset to this
	/// 3 second period.
	/// </summary>
	private float periodTimeToFinishWaitForPass = 3.0f;
	private float timeToFinishWaitForPass = 1.5f;
	
	public float currentAcceleration = 0.0f;
	
	private float periodTimeToWaitStole = 3.0f;
	/// <summary>
	/// Grows while the AI defender stands at its marking spot. After periodTimeToWaitStole seconds,
	/// STOLE_BALL heads straight for the ball. It is set to zero in MOVE_AUTOMATIC and when a
	/// tackle starts.
	/// </summary>
	private float timeToWaitStole = 0.0f;
	
	// <DOCLINE TO SMOKE DUST PATH
	private ParticleSystem smoke;
	// DOCLINE>
	
	private Ray ray;
	private float radiusCapsule;
	
	private CapsuleCollider capsuleCollider;
	
	/// <summary>
	/// Height captured in Start. LateUpdate forces the transform back to it every frame.
	/// </summary>
	private float player_y_pos = 0.0f;
	
	/// <summary>
	/// Both speeds are set from the difficulty level in SetDifficultySpeed. The first drives the AI
	/// carrier and the second the AI defender.
	/// </summary>
	private float speedOfOpponentAttack = 0.0f;
	private float speedOfOpponent = 0.0f;
	
	/// <summary>
	/// Unit vector from this player toward goalPosition, recomputed each STOLE_BALL frame.
	/// </summary>
	private Vector3 dirGeneral;
	
	/// <summary>
	/// Counts down in Update. In online matches, a ball contact on a player owned by another client
	/// resets it to TIME_TO_CHANGE_OWNER_ALLOWED once it has gone negative.
	/// </summary>
	private float timeToChangeOwnerAgain = 2.0f;
	private const float TIME_TO_CHANGE_OWNER_ALLOWED = 2.0f;
	
	public Player_State GetState() {
		return state;
	}
	
	/// <summary>
	/// Records the replaced state in prevState so OnCollisionStay can return to it.
	/// </summary>
	public void SetState(Player_State _state) {
		prevState = state;
		state = _state;
	}
	
	/// <summary>
	/// Caches scene references. It expects the GameManager-tagged object to carry a Camera, and
	/// this player to have a child ParticleSystem and a CapsuleCollider.
	/// </summary>
	private void Awake() {
		saveCoolOff = DateTime.Now;
		gameManager = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
		gameController = GameObject.FindWithTag(Tags.GameController).GetComponent<GameController>();
		Ball = (SS_Ball)FindObjectOfType(typeof(SS_Ball));
		mainCamera = GameObject.FindWithTag(Tags.GameManager).GetComponent<Camera>();
		
		GetComponent<Animation>().Stop();
	
		temporallyUnselectable = false;
		
		smoke = GetComponentInChildren<ParticleSystem>();
		smoke.Stop();
		
		originalCapsuleHeight = GetComponent<CapsuleCollider>().height;
	}

	/// <summary>
	/// Depth-first, pre-order search that checks the current transform before its children. It
	/// returns the first transform whose name matches, or null if none does.
	/// </summary>
	private Transform SearchHierarchyForBone(Transform current, string name) {
		if (current.name == name) return current;
		for (int i = 0; i < current.childCount; i++) {
			Transform found = SearchHierarchyForBone(current.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}
	
    /// <summary>
    /// Captures the reset pose, team lists and collider data, configures the animation clips, and
    /// starts the idle animation.
    /// </summary>
    private void Start() {
		
		SetDifficultySpeed();
		
		SetRandomDistanceToShoot();
		player_y_pos = transform.position.y;
		
		// LateUpdate and OnGUI use headTransform without a null check, so the rig needs a bone
		// with this name.
		headTransform = SearchHierarchyForBone(this.transform, "Bip001 Head");
		
		radiusCapsule = GetComponent<CapsuleCollider>().radius;
		capsuleCollider = GetComponent<CapsuleCollider>();
		
		// The team lists are snapshots taken at Start and include this player. Objects tagged
		// later are not added.
		homeTeam = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.HomeTeam));
		awayTeam = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.AwayTeam));
		
		resetPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		resetRotation = new Quaternion (transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);

		// Only players tagged for a team get their anchors set here. Anything else keeps zero
		// vectors.
		if (gameObject.tag == Tags.HomeTeam) {
			initialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			originalPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		}
		
		if (gameObject.tag == Tags.AwayTeam) {
			initialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			originalPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		}
		
		// <DOCLINE SPEEDS ANIM PATH
		GetComponent<Animation>()["retroceder_bucle"].speed = SPEED_MAX;	
		GetComponent<Animation>()["start-run"].speed = 1.0f;
		GetComponent<Animation>()["arranque_balon"].speed = 1.0f;

		GetComponent<Animation>()["running"].speed = 1.2f;
		GetComponent<Animation>()["pass"].speed = 2.8f;
		GetComponent<Animation>()["rest"].speed = 1.0f;
		GetComponent<Animation>()["change-direction"].speed = 1.3f;
		
		// Creamos un evento en la animación de tackle en el segundo 0.5 
		GetComponent<Animation>()["tackle"].speed = 2.0f;
		// At 0.5 seconds of clip time, the tackle clip calls _eventTackle by name. At speed 2 that
		// is about 0.25 real seconds after the tackle starts.
		AnimationEvent tackle = new AnimationEvent();
		tackle.time = 0.5F;
		tackle.functionName = "_eventTackle";
		GetComponent<Animation>()["tackle"].clip.AddEvent(tackle);
		
		
		GetComponent<Animation>()["shoot"].speed = SPEED_MAX;
		// Creamos un evento en la animación de shoot en el segundo 0.4 
		AnimationEvent shoot2 = new AnimationEvent();
		// At speed 1.5, the 0.4 second mark of the shoot clip arrives about 0.27 real seconds in.
		shoot2.time = 0.4F;
		shoot2.functionName = "_eventShoot";
		GetComponent<Animation>()["shoot"].clip.AddEvent(shoot2);
		
		GetComponent<Animation>()["shoot2"].speed = 3.0f;
		// Creamos un evento en la animación de shoot en el segundo 1.3 
		AnimationEvent shoot3 = new AnimationEvent();
		// At speed 3, the 1.3 second mark of shoot2 arrives about 0.43 real seconds in.
		shoot3.time = 1.3F;
		shoot3.functionName = "_eventShoot";
		GetComponent<Animation>()["shoot2"].clip.AddEvent(shoot3);

		// Creamos un evento en la animación de pass en el segundo 0.5 
		GetComponent<Animation>()["pass"].speed = 2.0f;
		AnimationEvent thow_ball = new AnimationEvent();
		// The ball leaves the foot at 0.5 seconds of the pass clip, which is 0.25 real seconds at
		// speed 2.
		thow_ball.time = 0.5F;
		thow_ball.functionName = "_eventPass";
		GetComponent<Animation>()["pass"].clip.AddEvent(thow_ball);
		
		GetComponent<Animation>().Play("rest");
		
		// <DOCLINE ROTATION PATH
		initialRotation = this.transform.rotation * headTransform.rotation;
	}
	
		/// <summary>
		/// Runs from the pass animation event. It acts only if this player still owns the ball. It
		/// releases the ball, then chooses the teammate in front whose direction differs least in
		/// angle from this player's facing.
		/// </summary>
		private void _eventPass() {

		if (Ball.owner == this.gameObject) {
			
			Singleton<AudioManager>.Instance.playSFX(this.gameObject, pass_sound);
			Ball.NullBallOwner();

			GameObject playerNearest  = null;
			// The angle from Vector3.Angle never exceeds 180, so 1000 marks that no candidate has
			// been found.
			float nearest = 1000;
			if (this.gameObject.tag == Tags.HomeTeam) {
				foreach(GameObject go in homeTeam) {
					if (go != this.gameObject) {
						// ¿Esta delante?
						Vector3 local = transform.InverseTransformPoint(new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z));
						float angle = Vector3.Angle(transform.forward, go.transform.position - transform.position);
						
						// Positive local z means the teammate is ahead of this player's facing.
						// Teammates behind are never chosen.
						if (local.z > 0.0f) {
							if (angle < nearest) {
								nearest = angle;
								playerNearest = go;
							}
						}
					}
				}
			} else {
				foreach(GameObject go in awayTeam) {
					// ¿Esta delante?
					if (go != this.gameObject) {
						Vector3 local = transform.InverseTransformPoint(new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z));
						float angle = Vector3.Angle(transform.forward, go.transform.position - transform.position);
						
						if (local.z > 0.0f) {
							if (angle < nearest) {
								nearest = angle;
								playerNearest = go;
							}
						}
					}
				}
			}
			
			// A target was found. The receiver is switched to WAITING_FOR_PASS by direct
			// assignment and becomes the input player.
			if (nearest != 1000) {
				this.transform.LookAt(playerNearest.transform.position);
				SS_Player temp = playerNearest.GetComponent<SS_Player>();
				temp.state = Player_State.WAITING_FOR_PASS;
				Ball.inputPlayer = playerNearest;
				
				Vector3 diff = (playerNearest.transform.position - Ball.transform.position).normalized;
				// Example: a teammate 6 units away gives 6 * 2.5 = 15, so the ball gets horizontal
				// speed 15 / 1.5 = 10 and vertical speed 3.75. At 3 units, 7.5 is clamped up to
				// 10, giving 6.67 horizontal and 2.5 vertical.
				float magDiff = (playerNearest.transform.position - Ball.transform.position).magnitude * 2.5f;
				magDiff = Mathf.Clamp(magDiff, 10.0f, initialDisplacement);
				
				Ball.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(diff.x * magDiff / SPEED_MAX, magDiff / 4.0f, diff.z * magDiff / SPEED_MAX);
				Ball.GetComponent<Rigidbody>().AddTorque(new Vector3(UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f)));
				Ball.isPassing = true;
				Ball.passingDest = playerNearest.transform;
			} else {
				// With nobody ahead, the ball is kicked along the player's facing at a speed of
				// about 10.4, with a small lift.
				Ball.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x, 0.3f, transform.forward.z) * 10.0f;
				Ball.GetComponent<Rigidbody>().AddTorque(new Vector3(UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f)));
				Ball.isPassing = false;
				Ball.passingDest = null;
			}
		}
	}
	
	// Funciones para eventos de animaciones
	private void _eventShoot() {
	
		// Runs from the shoot animation events. For the human team it also resets the power bar
		// and raises ShotFiredEvent(true). The AI branch applies the same random launch and raises
		// ShotFiredEvent(false).
		if ((Ball) && (Ball.owner == this.gameObject)) {
			Singleton<AudioManager>.Instance.playSFX(this.gameObject, pass_sound);
			
			Ball.NullBallOwner();
		
			if (this.gameObject.tag == gameController.GetPlayerTeamTag()) {
				float strength = barPosition / 3.0f;
				// Example: attack 0.6 gives a horizontal strength between 8 and 25. Lift is drawn
				// from 4 up to strength / 2.2, so a strength of 22 allows up to 10.
				strength = UnityEngine.Random.Range(5.0f + attack * 5.0f, 10.0f + attack * 25.0f);

				float magZ = UnityEngine.Random.Range(4.0f, strength / (1 + attack * 2.0f));
				
				// Yaw scatter narrows with attack: the range is plus or minus (10 - 5 * attack)
				// degrees, so attack 0.6 gives plus or minus 7 degrees.
				transform.Rotate(new Vector3(0.0f, UnityEngine.Random.Range(-10.0f + attack * 5.0f, 10.0f + attack * -5.0f), 0.0f));
				Ball.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x * strength, magZ, transform.forward.z * strength);
				Ball.GetComponent<Rigidbody>().AddTorque(new Vector3(UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f)));
				barPosition = 0;
				// <DOCLINE EVENTS PATH (pass true parameter)
				Events.instance.Raise(new ShotFiredEvent(true));
			} else {
				float rand =  UnityEngine.Random.Range(5.0f + attack * 5.0f, 10.0f + attack * 25.0f);
				float magZ = UnityEngine.Random.Range(4.0f, rand / (1 + attack * 2.0f));
				transform.Rotate(new Vector3(0.0f, UnityEngine.Random.Range(-10.0f + attack * 5.0f, 10.0f + attack * -5.0f), 0.0f));
				Ball.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x * rand, magZ, transform.forward.z * rand);
				Ball.GetComponent<Rigidbody>().AddTorque(new Vector3(UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f), UnityEngine.Random.Range(-1000f,1000f)));

				// <DOCLINE EVENTS PATH (pass false parameter)
				Events.instance.Raise(new ShotFiredEvent(false));
			}
		} else if (Ball) {
			barPosition = 0;
		}
	}

	/// <summary>
	/// Runs from the tackle animation event. If this player owns the ball at that moment, it
	/// releases it and kicks it with an impulse of 25 forward and 20 up.
	/// </summary>
	private void _eventTackle() {
		if (Ball.owner == this.gameObject) {
			Ball.NullBallOwner();
			Ball.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 25.0f + new Vector3(0,initialDisplacement,0), ForceMode.Impulse);
			if (this.gameObject.tag == gameController.GetPlayerTeamTag()) {
				// <DOCLINE EVENTS PATH
				Events.instance.Raise(new TackleEvent());
			}
		}
	}

	/// <summary>
	/// Turns toward target at a rate proportional to a quarter of the angle between them, so the
	/// turn eases in as the facing lines up. Example: 90 degrees off gives 22.5, which turns about
	/// 337 degrees per second at first. The quarter angle is at most 45, so each call reduces
	/// currentAcceleration by a factor of between 0.75 and 1. The sign of the target's local x
	/// chooses the side to turn.
	/// </summary>
	private void TurnControlPlayer(Vector3 target) {
		float angle = Vector3.Angle(target - transform.position, transform.forward) / 4;
		
		currentAcceleration *= 1.0f - Mathf.Clamp(angle / 180, 0.0f, 0.5f);
		
		if (transform.InverseTransformPoint(target).x > 0) {
			transform.Rotate(0, angle * Time.deltaTime * 15.0f, 0);
		} else {
			transform.Rotate(0, -angle * Time.deltaTime * 15.0f, 0);
		}
	}
	
	/// <summary>
	/// Idle pose: "tired" below 0.6 stamina, otherwise "rest".
	/// </summary>
	private void Reposo() {
		
		if (stamina < 0.6f) {
			GetComponent<Animation>().CrossFade( "tired" );
		} else {
			GetComponent<Animation>().CrossFade( "rest" );
		}
		
	}
	
	/// <summary>
	/// Applies human input only to the player the ball marks as inputPlayer. Any other human-team
	/// player in CONTROLLING is moved to MOVE_AUTOMATIC.
	/// </summary>
	private void Case_Controlling() {
	
		// Si el jugador lo estoy controlando yo
		if (Ball.inputPlayer == this.gameObject) {
			if (Ball.fVertical != 0.0f || Ball.fHorizontal != 0.0f) {
				
				if (!smoke.isPlaying) {
					smoke.Play();
				}
				
				// The length of the input vector, so a full diagonal gives about 1.41 and
				// accelerates faster than a single axis.
				float fAux1 = Mathf.Sqrt(Ball.fHorizontal * Ball.fHorizontal + Ball.fVertical * Ball.fVertical);
				currentAcceleration += fAux1 * accelerationValue * Time.deltaTime;
				
				oldVelocityPlayer = actualVelocityPlayer;
				
				Vector3 targetRight = gameController.transform.right;
				Vector3 targetForward = gameController.transform.forward;
				targetRight *= Ball.fHorizontal;
				targetForward *= Ball.fVertical;
				// The target is one step along the input, measured on the game controller's right
				// and forward axes, kept at the player's height.
				Vector3 target = this.transform.position + targetRight + targetForward;
				target.y = this.transform.position.y;
				
				TurnControlPlayer(target);

				// Aquí es donde manejamos animación y velocidad en función de si la aceleración es o no grande
				
				if (Ball.owner == this.gameObject) {
					SelectWalkOrPlay(currentAcceleration);
				} else {
					SelectWalkOrPlay(currentAcceleration);
				}
				
				if ((Ball.owner) && (Ball.owner == this.gameObject)) {
					// Carrying the ball costs 20 percent of speed.
					actualVelocityPlayer = (this.transform.forward * 6.0f * Time.deltaTime * stamina * (speed * 0.8f) * currentAcceleration);
				} else {
					actualVelocityPlayer = (this.transform.forward * 6.0f * Time.deltaTime * stamina * (speed) * currentAcceleration);
				}
				transform.position += actualVelocityPlayer;
				
			} else {
			
				// Pequeño fix para replicar el tema de la inercia parando poco a poco
				if (currentAcceleration > 0.0f) {
					
					// With no input, the player coasts on its remaining acceleration while Update
					// drains it at 1 per second. Idle and smoke stop once it reaches zero.
					actualVelocityPlayer = (this.transform.forward * Time.deltaTime * speed * currentAcceleration);
					transform.position += actualVelocityPlayer;
					SelectWalkOrPlay(currentAcceleration);
				} else {
					
					Reposo();
					// Stop the particle system
					smoke.Stop();
				}
				
			}
			
			// Pass button while holding the ball: the pass clip starts, and _eventPass releases
			// the ball partway through it.
			if (Ball.bPassButton && Ball.owner == this.gameObject) {
				Ball.timeShootButtonPressed = 0.0f;
				
				GetComponent<Animation>().Play ("pass");
				
				timeToBeSelectable = 2.0f;
				state = Player_State.PASSING;
				Ball.pressiPhonePassButton = false;
			}
			
			// A shot starts when the shoot button is released, and only if this player both owns
			// the ball and is the one pressing. One of the two shoot clips is chosen at random.
			if (Ball.pressiPhoneShootButtonEnded && Ball.owner == this.gameObject && Ball.playerPressing == this.gameObject) {
				GetComponent<Animation>().Play (UnityEngine.Random.Range(0, 2) == 0 ? "shoot2" : "shoot");
				timeToBeSelectable = 2.0f;
				state = Player_State.SHOOTING;
				Ball.pressiPhoneShootButtonEnded = false;
			}
			
			// Pass button without the ball starts a tackle instead.
			if (Ball.bPassButton && Ball.owner != this.gameObject) {
				Singleton<AudioManager>.Instance.playSFX(this.gameObject, skid);
				GetComponent<Animation>().Play ("tackle");
				state = Player_State.TACKLE;
				Ball.pressiPhonePassButton = false;
			}
			
		} else {
			 state = Player_State.MOVE_AUTOMATIC;
		}
	}
	
	/// <summary>
	/// Returns true if any listed object lies ahead of this player's facing, and false for an empty
	/// list. This player's own position has local z 0, so it never counts itself.
	/// </summary>
	private bool SomeoneInFront(List<GameObject> team_players) {
		foreach (GameObject go in team_players) {
			Vector3 local = transform.InverseTransformPoint(go.transform.position);
			if (local.z > 0.0f) {
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// AI carrier behaviour: it accelerates toward goalPosition, may pass on a timer, is made to
	/// pass when it gets close to the goal line, and shoots from inside a cone in front of the
	/// goal.
	/// </summary>
	private void Case_Oponent_Attack() {
		
		if (!smoke.isPlaying) {
			smoke.Play();
		}
		
		currentAcceleration += accelerationValue * Time.deltaTime;
		
		SelectWalkOrPlay(currentAcceleration);
		
		TurnControlPlayer(goalPosition.position);
		if ((Ball.owner) && (Ball.owner == this.gameObject)) {
			transform.position += transform.forward * speedOfOpponentAttack * Time.deltaTime * stamina * (speed * 0.8f) * currentAcceleration;
		} else {
			transform.position += transform.forward * speedOfOpponentAttack * Time.deltaTime * stamina * (speed) * currentAcceleration;
		}
		
		// Contamos el tiempo que lleva con la pelota de cara a una posible pase
		timeToPass -= Time.deltaTime;
		
		if (timeToPass < 0.0f) {
			// Alguien esta delante? 
			if (SomeoneInFront(gameController.GetAITeam())) {
				timeToPass = UnityEngine.Random.Range(1.0f,3.0f);
				state = Player_State.PASSING;
				GetComponent<Animation>().Play ("pass");
				timeToBeSelectable = 2.0f;
			} else {
				timeToPass = UnityEngine.Random.Range(1.0f,3.0f);
			}
		}
		
		// Ir a la portería disparando cuando estamos lo suficiente cerca
		float distance = (goalPosition.position - this.transform.position).magnitude;
		Vector3 local = transform.InverseTransformPoint(goalPosition.position);
		float angle = Vector3.Angle (transform.forward, goalPosition.position - transform.position);
		
		// This player's position in the goal's own frame. A z below 1 is taken as too close along
		// the goal's forward axis, and the carrier is made to pass.
		Vector3 localGoalPost = goalPosition.InverseTransformPoint(transform.position);
		
		if (localGoalPost.z < 1.0f) {
			timeToPass = UnityEngine.Random.Range(1.0f,3.0f);
			GetComponent<Animation>().Play ("pass");
			timeToBeSelectable = 1.0f;
			SetState(Player_State.PASSING);
		}
		
		
		// local.z representa la distancia en vertical para comprobar si está por delante del jugador.
		// angle es la diferencia angular del forward del jugador con el punto que miramos y, en este caso,
		// difenterá bastante de 0 si el oponente va de lado.
		// Cuando no lo va no importa que la distancia sea desde el jugador hasta el fondo de red, porque el
		// jugador está encarado y centrado con la portería.
		
		// Si den tro de nuestro angulo?
		if (distance < randomDistanceToShoot && local.z > 0.0f && angle < 20.0f) {
			
			// The shot also needs the player more than 4 units out along the goal's forward axis.
			if (goalPosition.InverseTransformPoint(this.transform.position).z > 4.0f) {
				SetRandomDistanceToShoot();
				state = Player_State.SHOOTING;
				
				// The check uses the newly rolled distance, so the longer rolls above 8 play
				// shoot2.
				GetComponent<Animation>().Play (randomDistanceToShoot > 8.0f ? "shoot2" : "shoot");
				timeToBeSelectable = 1.0f;
				temporallyUnselectable = true;
			}
		}

	}
	
	private void SetRandomDistanceToShoot() {
		randomDistanceToShoot = UnityEngine.Random.Range(7.0f, 10.0f);
	}
	
	// Esta fución se llama como si fuera la del ciclo de juego, pero mucho más tarde 
	private void LateUpdate() {
		
		if (Ball) {
			if (Ball.owner == null || Ball.owner != this.gameObject) {
				// A player without the ball gets its normal capsule height back.
				this.GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
			} 
			
			// Example: a teammate carrier at z 10 facing straight down +z gives anchors at z 15
			// for an attacker, 12 for a middler and 8 for a defender. Only z moves. Below 0.6
			// stamina the anchor keeps its last value.
			if ((Ball.owner != null) && (Ball.owner.tag == gameObject.tag)) { 
				if (stamina > 0.6f) {
					if (type == TypePlayer.ATTACKER) {
						
						initialPosition.z = (Ball.owner.transform.position.z + Ball.owner.transform.forward.z * 5.0f);
					}
				
					if (type == TypePlayer.MIDDLER) {
						
						initialPosition.z = (Ball.owner.transform.position.z + Ball.owner.transform.forward.z * 2.0f);
					}
				
					if (type == TypePlayer.DEFENDER) {
						
						initialPosition.z = (Ball.owner.transform.position.z + Ball.owner.transform.forward.z * -2.0f);
					}
				}
			} else {
				// The opponent has the ball or nobody has it, so the anchor goes back to the
				// formation spot.
				initialPosition = originalPosition;
			}
		}
		
		if (Ball) {
			
			Vector3 local = transform.InverseTransformPoint(Ball.gameObject.transform.position);
		
			// The head tracks the ball only while it is more than 1 unit ahead, and not during
			// STOLE_BALL. The roll is then forced to -90 degrees to match the bone's axes.
			if (local.z > 1.0f && GetState() != Player_State.STOLE_BALL) {
		
				Quaternion targetRotation = Quaternion.LookRotation(Ball.transform.position + new Vector3(0.0f,1.0f,0.0f) - headTransform.position);
				headTransform.rotation = targetRotation * initialRotation;
				
				headTransform.eulerAngles = new Vector3(headTransform.eulerAngles.x, headTransform.eulerAngles.y, -90.0f);	
			}
		} 
		
		// The player is kept at its starting height and upright, keeping only yaw.
		transform.position = new Vector3(transform.position.x, player_y_pos, transform.position.z);
		transform.rotation = Quaternion.Euler(new Vector3(0.0f, transform.rotation.eulerAngles.y, 0.0f));
	}
	
	/// <summary>
	/// Picks a movement target from the distance to the ball. Above 5 units, the target is
	/// initialPosition pushed maxDistanceFromPosition toward the ball, in local space. Strictly
	/// between 2 and 5, the target is the player's own position, so the length is 0 and the player
	/// settles. Otherwise info keeps the world coordinates of newPos.
	/// </summary>
	private void MoveInsideLimits(float distBall) {
		
		Vector3 ballPos = Ball.transform.position;	
		Vector3 dir = (ballPos - this.transform.position).normalized;
		Vector3 newPos = initialPosition + dir * maxDistanceFromPosition;
		
		Vector3 info = new Vector3(newPos.x, newPos.y, newPos.z);
		
		if (distBall > 5.0f) {
			info = transform.InverseTransformPoint(new Vector3(newPos.x, newPos.y, newPos.z));
		} else if (distBall > 2.0f && distBall < 5.0f) {
			info = transform.InverseTransformPoint(new Vector3(transform.position.x, transform.position.y, transform.position.z));
		}
		
		// Nos movemos en cooordenadas del jugador hacia el punto calculado anteriormente pero sin exceder maxDistanceFromPosition

		if (info.magnitude < SPEED_MAX) {
			
			// El tiempo se va a reiniciar con cada movimiento del jugador en el intervalo adecuado
			timeToRemove = 0.0f;
			
			// Pequeño fix para replicar el tema de la inercia parando poco a poco
			if (currentAcceleration > 0.0f) {
				actualVelocityPlayer = (this.transform.forward * Time.deltaTime * 2.0f * speed * currentAcceleration);
				transform.position += actualVelocityPlayer;
				SelectWalkOrPlay(currentAcceleration);
			} else {
				Reposo();
				// Stop the particle system
				smoke.Stop();
			}
			
		} else {
			// The target is converted back to world space for TurnControlPlayer.
			TurnControlPlayer(transform.TransformPoint(info));
			
			if (!smoke.isPlaying) {
				smoke.Play();
			}
			
			currentAcceleration += accelerationValue * Time.deltaTime;
			
			SelectWalkOrPlay(currentAcceleration);
			
			transform.position += transform.forward * 5.5f * Time.deltaTime * stamina * speed * currentAcceleration;
		}
	}
	
		
	/// <summary>
	/// Used when the player is farther than maxDistanceFromPosition from its anchor. It turns
	/// toward the anchor and runs back without the walk or run choice.
	/// </summary>
	private void PlayerComeBack() {
		currentAcceleration += accelerationValue * Time.deltaTime;

		TurnControlPlayer(initialPosition);
		GetComponent<Animation>().Play("running");
		transform.position += transform.forward * 5.5f * Time.deltaTime * stamina * speed * currentAcceleration;
	}
	
	/// <summary>
	/// Casts a ray from 0.3 units beyond the capsule's front surface, half a unit above its centre.
	/// On a hit with the Default layer within distance, it pushes the player along the hit normal
	/// by the uncovered distance and stops acceleration.
	/// </summary>
	private void CheckRayCollision(float distance) {
		
		ray = new Ray(transform.position + capsuleCollider.center + new Vector3(0.0f, 0.5f, 0.0f) + transform.forward * (radiusCapsule + 0.3f), transform.forward);		
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(ray, out hit, distance, 1 << LayerMask.NameToLayer("Default"))) {
			if (currentAcceleration > 0.0f) {
				transform.position += hit.normal * (distance - hit.distance);
			}
			currentAcceleration = 0.0f;
		}
    }
    
	// Udpate is called once per frame
    private void Update() {
    
    	timeToChangeOwnerAgain -= Time.deltaTime;

    	
    	// Interpolate accelerationParameter
    	currentAcceleration -= 1.0f * Time.deltaTime;
		
		currentAcceleration = Mathf.Clamp(currentAcceleration, 0.0f, 1.0f);
		
		// The running clip plays at 0.7 to 1.7 speed depending on acceleration.
		GetComponent<Animation>()["running"].speed = 0.7f + currentAcceleration;
		
		if (currentAcceleration < 0.1f) {
			// Example: staminaQ 0.5 recovers 0.095 per second when nearly still, so going from 0.3
			// back to 1 takes about 7.4 seconds. Full acceleration drains 1 / 50, or 0.02 per
			// second, so it takes 20 seconds to fall from 1 to 0.6.
			stamina += (0.05f + 0.09f * staminaQ) * Time.deltaTime;
		} else {
			stamina -= (currentAcceleration /  (25 + 50*staminaQ)) * Time.deltaTime;
		}
		stamina = Mathf.Clamp(stamina, 0.3f, 1.0f);

		switch (state) {
		case Player_State.CELEBRATION:
			smoke.Stop();
			GetComponent<Animation>().Play ("win");
			break;
			
		case Player_State.SAD:
			smoke.Stop();
			GetComponent<Animation>().Play ("lose");
			break;
			
		case Player_State.PREPARE_TO_KICK_OFF: // En este estado el balón aún no tiene dueño
			// Look only on x,z axis
			if (Ball) {
				transform.LookAt(new Vector3(Ball.transform.position.x, transform.position.y, Ball.transform.position.z));
			}
			break;
		
		// AI kickers pass immediately. The human kicker waits for the pass button. Either way, the
		// match state becomes PLAYING.
		case Player_State.KICK_OFFER:
			// If the player presses Z button then we reset the kick off state and give the owner
			// to this player
			
			if (Ball.bPassButton || this.gameObject.tag == gameController.GetAITeamTag()) {
				GetComponent<Animation>().Play("pass");
				timeToBeSelectable = 2.0f;
				state = Player_State.PASSING;
				
				gameManager.SetState(InGameState.PLAYING);
			}
		
			break;
			
		case Player_State.SAQUE_BANDA:
			
			break;
			
		case Player_State.SAQUE_CORNER:
		
			break;
			
		case Player_State.CHANGE_DIRECTION:
		
			break;
			
		case Player_State.CONTROLLING:
			
			// CONTROLLING is handled only for the human team.
			if (this.gameObject.tag == gameController.GetPlayerTeamTag()) {
				Case_Controlling();
			}
					
			break;
		
		case Player_State.OPONENT_ATTACK:
			
			Case_Oponent_Attack();
			
			break;
			
		case Player_State.PICK_BALL:
			
			// The player slides forward until the "entrada" clip ends. AI players then attack and
			// human players return to automatic movement.
			transform.position += transform.forward * Time.deltaTime * 5.0f;
			
			// Si terminamos la animación pasamos a dominarla o a obedecer al autómata
			if (!GetComponent<Animation>().IsPlaying("entrada")) {
				state = this.gameObject.tag == gameController.GetAITeamTag() ? Player_State.OPONENT_ATTACK : Player_State.MOVE_AUTOMATIC;
			}
			
			break;
			
		case Player_State.SHOOTING:
			smoke.Stop();			
			// Ownership is released by _eventShoot. This branch only waits for both shoot clips to
			// finish.
			if ((!GetComponent<Animation>().IsPlaying("shoot")) && (!GetComponent<Animation>().IsPlaying("shoot2"))) {
				Ball.timeShootButtonPressed = 0.0f;
				state = Player_State.MOVE_AUTOMATIC;
				GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
			}
			break;
		
		case Player_State.PASSING:
			smoke.Stop();	
			if (!GetComponent<Animation>().IsPlaying("pass")) {
				// When the clip ends, ownership is released here as well, in case the event found
				// no owned ball.
				Ball.NullBallOwner();
				state = Player_State.MOVE_AUTOMATIC;
			}
			break;
		
		case Player_State.GO_ORIGIN:
		
			currentAcceleration += accelerationValue * Time.deltaTime;
			SelectWalkOrPlay(currentAcceleration);
			
			// Distance to the anchor is measured before this frame's step. Within 1 unit, the
			// player goes back to MOVE_AUTOMATIC.
			Vector3 local = transform.InverseTransformPoint(new Vector3(initialPosition.x, initialPosition.y, initialPosition.z));
			
			TurnControlPlayer(initialPosition);
			
			transform.position += transform.forward * 3.0f * Time.deltaTime * stamina * speed * currentAcceleration;
			
			if (local.magnitude < 1.0f) {
				state = Player_State.MOVE_AUTOMATIC;
			}
			break;
		
		case Player_State.MOVE_AUTOMATIC:
			
			timeToWaitStole = 0.0f; 
			
			timeToRemove += Time.deltaTime;
			
			float distOrigin = (transform.position - initialPosition).magnitude;
			
			float distBall = (transform.position - Ball.transform.position).magnitude;
            
			// Nos alejamos mucho de la posición de salida -> Volvemos
			if (distOrigin > maxDistanceFromPosition) {
				PlayerComeBack();
			} else {
				MoveInsideLimits(distBall);
			}
			
			break;
		
		case Player_State.RESTING:
			smoke.Stop();
			transform.LookAt(new Vector3(Ball.GetComponent<Transform>().position.x, transform.position.y, Ball.GetComponent<Transform>().position.z));
			
			Reposo();
			break;
		
		case Player_State.ONE_STEP_BACK:			
			if (!GetComponent<Animation>().IsPlaying("retroceder_bucle")) {
				state = Player_State.MOVE_AUTOMATIC;
			}
			
			transform.position -= transform.forward * Time.deltaTime * 4.0f;
			break;
		
		case Player_State.STOLE_BALL:		
			// x and z are rounded to whole units, which moves the point used in the 1 unit arrival
			// test by up to half a unit per axis.
			Vector3 playerPos = new Vector3(Mathf.Round(transform.position.x), transform.position.y, Mathf.Round(transform.position.z));
	
			Vector3 posBallTargetGoal = goalPosition.position;
			Vector3 posGoalFrom = transform.position;
			
			// Nos vamos a dirigir hacia un punto que esté entre la portería y el player que tiene el balón
			dirGeneral = (posBallTargetGoal - posGoalFrom).normalized;
			
			currentAcceleration += accelerationValue * Time.deltaTime;
			
			GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
			
			Vector3 ballPlayer;
			if (Ball.owner && (Ball.owner.tag == gameController.GetPlayerTeamTag())) {
				
				// Si el target player controla la pelota nos vamos hacia él controlando la distancia con él
				// mediante la altura del balón, converted to the way to the goal and with defensive skill
				float DefenseFactor = 1.0f + defense * 3.0f;
				
				// Example: defense 0.5 gives a factor of 2.5, so the defender aims 1.6 units
				// goal-side of the carrier. Higher defense marks tighter.
				ballPlayer = (Ball.owner.transform.position + dirGeneral * 4.0f / DefenseFactor);
			} else {
				// Si no el target player es la propia pelota a la que nos vamos y nos pararemos al llegar a ella
				ballPlayer = Ball.transform.position;
			}
			
			// Ball inside the penaltyArea
			Vector3 ballInfo = transform.InverseTransformPoint(Ball.transform.position);
			
			// After waiting periodTimeToWaitStole seconds at the marking spot, the defender goes
			// for the ball itself.
			if (timeToWaitStole > periodTimeToWaitStole) {
				ballPlayer = Ball.transform.position;
			}
			
			if ((ballPlayer - playerPos).magnitude > 1.0f) {
			
				if (smoke.isStopped) {
					smoke.Play();
				}
				
				TurnControlPlayer(ballPlayer);
		
				SelectWalkOrPlay(currentAcceleration);
								
				transform.position += transform.forward * speedOfOpponent * Time.deltaTime * stamina * speed * currentAcceleration;
				
			} else {
				
				smoke.Stop();
				
				timeToWaitStole += Time.deltaTime;
				
				// While marking a human carrier, the defender stands still in an alert pose,
				// regains stamina at 0.5 + staminaQ per second and turns to face the carrier over
				// half a second.
				if (Ball.owner && (Ball.owner.tag == gameController.GetPlayerTeamTag())) {
					// Espera para poder hacer un tackle con dirección al balón esquivabl.
					
					currentAcceleration = 0.0f;
					stamina += (0.5f + 1.0f*staminaQ) * Time.deltaTime;
					GetComponent<Animation>().Play( "alert" );
					iTween.LookTo(this.gameObject, Ball.owner.transform.position, 0.5f);
				}
				
				if (!Ball.owner) {
					TurnControlPlayer(ballPlayer);
		
					SelectWalkOrPlay(currentAcceleration);
					
					transform.position += transform.forward * speedOfOpponent * Time.deltaTime * stamina * speed * currentAcceleration;
				}
			}

			// The ball must be inside a small box just ahead of the defender and within 1 unit.
			// Range(0, 3) returns 0, 1 or 2, so each qualifying frame has a one in three chance to
			// tackle.
			if ((Ball.owner != null) && (Ball.owner != this.gameObject) && Ball.owner.tag == gameController.GetPlayerTeamTag() && ballInfo.z > 0.0f && ballInfo.z < 1.0f && ballInfo.x > -2.0f && ballInfo.x < 2.0f &&  ballInfo.magnitude < 1.0f) {
				
				int rand = UnityEngine.Random.Range(0, 3);
				if (rand == 2) {
					timeToWaitStole = 0.0f;
					GetComponent<Animation>().Play( "tackle" );
					
					Singleton<AudioManager>.Instance.playSFX(this.gameObject, skid);
					state = Player_State.TACKLE;
				}
			}
			
			break;
		
		case Player_State.TACKLE:
			if (!smoke.isPlaying) {
				smoke.Play();
			}
			if (GetComponent<Animation>().IsPlaying("tackle")) {
			
				// The slide slows as the clip plays. Example: at the start with full acceleration
				// it moves 10 units per second, halfway through 5. The acceleration factor is
				// clamped to at least 0.5.
				transform.position += transform.forward * (Time.deltaTime * (1 - GetComponent<Animation>()["tackle"].normalizedTime) * 10.0f * Mathf.Clamp(currentAcceleration, 0.5f, 1.0f));
			} else {
				Ball.NullBallOwner();
				GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
				Reposo();
				
				temporallyUnselectable = false;
				// After the tackle, human players return to automatic movement and AI players go
				// back to chasing the ball.
				state = (this.gameObject.tag == gameController.GetPlayerTeamTag() ? Player_State.MOVE_AUTOMATIC : Player_State.STOLE_BALL);
			}
			break;
			
		case Player_State.WAITING_FOR_PASS:
			// Si el jugador está esperando un pase (lo cual lleva el estado de la pelota asociado para saber si el jugador que lo ha lanzado es aliado o enemigo)
			// el estado se cambia a estado de pase por parte del player. El jugador se mueve en la misma dirección que el controlador y si pasa un segundo (tiempo que le tomará
			// a la pelota llegar hasta el destino con la fuerza suficiente), Q vuelve a la normalidad.
			smoke.Stop();
			
			// The receiver waits until this countdown runs out, then returns to MOVE_AUTOMATIC. A
			// touch on the ball in OnCollisionStay ends the wait sooner.
			timeToFinishWaitForPass -= Time.deltaTime;
			if (timeToFinishWaitForPass < 0.0f) {
				timeToFinishWaitForPass = periodTimeToFinishWaitForPass;
				state = Player_State.MOVE_AUTOMATIC;
			}
			
			Vector3 info = transform.InverseTransformPoint(Ball.transform.position);
			// The receiver turns toward the side the ball is on at 180 degrees per second.
			if (info.x > 0.0f) {
				transform.Rotate(new Vector3(0.0f, 180.0f*Time.deltaTime, 0.0f));
			} else {
				transform.Rotate(new Vector3(0.0f, -180.0f*Time.deltaTime, 0.0f));
			}
			
			GetComponent<Animation>().Play ("rest");
			break;
		}
		
		// Every action that sets timeToBeSelectable keeps the player unselectable until it counts
		// below zero.
		timeToBeSelectable -= Time.deltaTime;
		if (timeToBeSelectable < 0.0f) {
			temporallyUnselectable = false;
		} else {
			temporallyUnselectable = true;
		}
    }
    
    // Función intrísica
    private void OnCollisionStay(Collision coll) {
    
    	// Continuous ball contact clears any pass in flight and records this player as the last to
    	// touch the ball. A selectable player takes ownership if the ball is below 0.55 in its
    	// local height.
    	if (coll.collider.transform.gameObject.tag == "Ball" && !gameObject.GetComponent<SS_Player>().temporallyUnselectable) {
		    Ball.isPassing = false;
			Ball.passingDest = null;
			
			gameController.lastTouched = this.gameObject;
		    
			
			if (state == Player_State.TACKLE) {
				// During a tackle, the ball is pushed one unit along the player's facing.
				Ball.transform.position += transform.forward;
			}
		    
			Vector3 local = transform.InverseTransformPoint(Ball.gameObject.transform.position);
			
			if (GetState() != Player_State.WAITING_FOR_PASS) {
				
				if (local.y < 0.55f) {	
			
					coll.rigidbody.rotation = Quaternion.identity;            
					GameObject tempGO = coll.collider.transform.gameObject;
					tempGO.GetComponent<SS_Ball>().owner = this.gameObject;      
					
					// An AI player who gains the ball switches to attacking, unless it is
					// mid-tackle.
					if (this.gameObject.tag == gameController.GetAITeamTag() && !GetComponent<Animation>().IsPlaying("tackle")) {
						state = Player_State.OPONENT_ATTACK;
					}
					
				}	
			} else {
				// prevState is whatever the last SetState call replaced. WAITING_FOR_PASS itself
				// is assigned directly in _eventPass.
				SetState(prevState);
			}
		}
	}
	
	/// <summary>
	/// Handles contact events: the online ownership timer, the save event, clearing a pass in
	/// flight, and pushing out of scenery and other players.
	/// </summary>
	private void OnCollisionEnter(Collision coll) {
		
		// Handle situation ownership conflicts (ball, not receiving the owner)
		if (gameController.kindCompetition == eKindCompetition.ONLINE && timeToChangeOwnerAgain < 0.0f && !photonView.isMine) {
		
			if ((coll.collider.transform.gameObject.tag == "Ball")) {
				timeToChangeOwnerAgain = TIME_TO_CHANGE_OWNER_ALLOWED;
			}
		}
		
		
		// La cuestion del dueño del balón la dejó con el que primero colisiona, no siendo necesario en cualquing caso que lo
	    // controle en todo momento.
		if (coll.collider.transform.gameObject.tag == "Ball" && gameObject.tag == gameController.GetPlayerTeamTag()) {
			// A human-team touch on the ball raises SaveEvent at most once every five seconds of
			// wall-clock time.
			if ((DateTime.Now - saveCoolOff).TotalSeconds > 5) {
				Events.instance.Raise(new SaveEvent());
				saveCoolOff = DateTime.Now;
			}
		}
		
		// Balón en movimiento de pase siendo parado por otro jugador
		if (coll.collider.transform.gameObject.tag == "Ball") {
			// A touch on a ball that is in flight during a pass releases the intended receiver to
			// MOVE_AUTOMATIC, even when the receiver is the one touching it.
			if (Ball.passingDest) {
					Ball.passingDest.gameObject.GetComponent<SS_Player>().SetState(Player_State.MOVE_AUTOMATIC);
					Ball.isPassing = false;
					Ball.passingDest = null;
			}
			
		}
		
		// Si chocamos con algo que es parte del escenario nos desplazamos de manera que podamos
		// seguir avanzando sin quedarnos en una situación incomoda.
		// Esto se lleva obteniendo la coordenada de colisión y el vector normal de forma que podemos
		// movernos convenientemente.
		// HAY QUE TENER CUIDADO CON LA REALIZACIÓN DE LAS CAPSULAS PARA QUE, DESGRACIADAMENTE
		// NO TE LLEGUEN A HACER PASAR, EN ALGUNA CONDICIÓN, POR OTRO COLISIONADOR QUE NO SE PUDIERA
		// RESOLVER ADECUADAMENTE
		if (coll.collider.tag == "Scenary" || coll.collider.tag == Tags.HomeTeam || coll.collider.tag == Tags.AwayTeam) {
			
			// Uses only the first contact. It pushes the player out along the horizontal normal by
			// the capsule radius minus the contact's horizontal distance, plus 0.1. Example:
			// radius 0.5 and contact 0.3 away gives a push of 0.3.
			ContactPoint contactP = coll.contacts[0];
			
			Vector3 normalVec = new Vector3(contactP.normal.x, 0.0f, contactP.normal.z);
			Vector3 virtualXZPos = new Vector3(transform.position.x + capsuleCollider.center.x, contactP.point.y, transform.position.z + capsuleCollider.center.z);
			float invismag = (contactP.point - virtualXZPos).magnitude;
			
			if (currentAcceleration > 0.0f) {
				transform.position += normalVec * (radiusCapsule - invismag + 0.1f);
			}
			
			// Scenery stops the player dead, while contact with other players only pushes.
			if (coll.collider.tag == "Scenary") {
				currentAcceleration = 0.0f;
			}
			
			// Dejamos de tener el balón si nos caemos al fuera y chocamos con un elemento del escenario.
			if (Ball.owner == this.gameObject && coll.collider.tag == "Scenary") {
				Ball.NullBallOwner();
			}
		}		
	}
	
	/// <summary>
	/// Acceleration above 0.5 runs, or runs tired below 0.5 stamina. Anything else walks.
	/// </summary>
	private void SelectWalkOrPlay(float result) {
		if (result > 0.5f) {
				
			if (stamina < 0.5f) {
				GetComponent<Animation>().CrossFade("runtired");
			} else {
				GetComponent<Animation>().CrossFade("running");
			}
					
		} else {
			GetComponent<Animation>().CrossFade("walk");
		}
	}
	
	/// <summary>
	/// Draws bars above the head in screen space. GUI y is flipped with Screen.height because GUI
	/// space starts at the top left.
	/// </summary>
	private void OnGUI() {
		
		if (gameManager.GetState() == InGameState.PLAYING) {
			if (Ball)  {
				Vector3 head = mainCamera.WorldToScreenPoint(new Vector3(headTransform.position.x, headTransform.position.y + 0.8f, headTransform.position.z));
				
				if ((Ball.timeShootButtonPressed > 0.0f) && (Ball.owner == this.gameObject) && (Ball.inputPlayer == this.gameObject)) {
					if ((Ball.pressiPhoneShootButton) || Input.GetKey(KeyCode.X)) {						
						GUI.DrawTexture(new Rect(head.x - 30, Screen.height - head.y, barPosition, 10), barTexture);
						// Width grows at 128 pixels per second of shot-button hold, so it reaches
						// the 63 pixel cap after about 0.49 seconds. It is drawn before being
						// updated, so the bar shows the previous frame's value.
						barPosition = (int)(Ball.timeShootButtonPressed * 128);
						
						if (barPosition >= 63) {
							barPosition = 63;
						}
					}
				}
				
				if ((Ball.owner == this.gameObject) || (Ball.inputPlayer == this.gameObject)) {
					Vector3 head2 = mainCamera.WorldToScreenPoint(new Vector3(headTransform.position.x, headTransform.position.y + 1.0f, headTransform.position.z));
					
					// Green above 0.7, yellow between 0.4 and 0.7, red below 0.4. At exactly 0.7
					// or 0.4, GUI.color keeps its previous value.
					if (stamina > 0.7f) {
						GUI.color = Color.green;
					} else if (stamina < 0.7f && stamina > 0.4f) {
						GUI.color = Color.yellow;
					} else if (stamina < 0.4f) {
						GUI.color = Color.red;
					}
					
					// Stamina in 0.3 to 1 gives a bar of about 19 to 64 pixels.
					GUI.DrawTexture(new Rect(head2.x - 30, Screen.height - head2.y, (int)(stamina * 64), 4), barStaminaTexture);
					
				}
			}
		}
	}
	
	/// <summary>
	/// Restores the pose captured in Start, stops the rigidbody, returns to PREPARE_TO_KICK_OFF and
	/// re-reads the difficulty speeds.
	/// </summary>
	public void Reset() {
		transform.position = new Vector3(resetPosition.x, resetPosition.y, resetPosition.z);
		
		transform.rotation = new Quaternion (resetRotation.x, resetRotation.y, resetRotation.z, resetRotation.w);
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		SetState(Player_State.PREPARE_TO_KICK_OFF);
		SetDifficultySpeed();
	}
	
	/// <summary>
	/// A difficulty level not listed here leaves the previous speeds in place, which start at 0.
	/// </summary>
	public void SetDifficultySpeed() {
	// La velocidad de la ai estará en función del nivel de la misma que el
		// jugador deberá elegir a través de scouting
		if (gameManager.difficulty == GameManager.LevelOfDifficulty.LOCAL) {
			speedOfOpponentAttack = 3.0f;
			speedOfOpponent = 3.0f;
		} else if (gameManager.difficulty == GameManager.LevelOfDifficulty.STATE) {
			speedOfOpponentAttack = 4.0f;
			speedOfOpponent = 4.0f;
		} else if (gameManager.difficulty == GameManager.LevelOfDifficulty.CONTINENTAL) {
			speedOfOpponentAttack = 5f;
			speedOfOpponent = 4.5f;
		} else if (gameManager.difficulty == GameManager.LevelOfDifficulty.INTERNATIONAL) {
			speedOfOpponentAttack = 6f;
			speedOfOpponent = 5.5f;
		}
	}
	
	/// <summary>
	/// Example: speedQ 0.6 gives speed 1.2. Defense 0.5 gives a range of 2.5 for most players and
	/// 2.25 for LAST_MAN, whose range shrinks as defense rises.
	/// </summary>
	public void SetPlayerAbilities() {
		speed = 0.75f + speedQ * 0.75f;
		
		if (type != TypePlayer.LAST_MAN) {
			maxDistanceFromPosition = 1.0f + defense*3.0f;
		} else {
			maxDistanceFromPosition = 3.0f - defense*1.5f;
		}
	}
}
