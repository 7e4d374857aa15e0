/*
 * Builds the match scene when it is loaded by the name HostGame.Start registers. It makes a tagged
 * GameController object, then the walls, goals, position markers, ball, ten players and HUD, and
 * hands each to a field of the controller. Away positions come from the home ones through Away, a
 * half turn about the centre, so the two layouts stay mirrored. A separate inactive Prefabs object
 * holds an online player and ball, registered in Resources under names the online match creates
 * them by.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.MainScene;

namespace Host
{
	/// <summary>
	/// The objects "GameScene" holds: the GameController, a pitch 24 wide and 40 long with walls,
	/// two goals, the position markers, the ball, ten players and the match HUD. Home defends the
	/// goal at z = -20.
	/// </summary>
	public static class GameScene
	{
		/// <summary>
		/// Every player gets the same clip set: the first list with WrapMode.Loop, the second with
		/// WrapMode.Once.
		/// </summary>
		static readonly string[] loopingClips = { "rest", "tired", "running", "runtired", "walk", "retroceder_bucle" };
		static readonly string[] onceClips = { "pass", "tackle", "shoot", "shoot2", "start-run", "arranque_balon", "change-direction", "win", "lose", "entrada", "alert" };
		/// <summary>
		/// Index-matched with markerPositions: Defender2 sits at (0,0,-15) and Striker at (0,0,-1).
		/// Every z is negative, so each home marker lies in the home half.
		/// </summary>
		static readonly string[] markers = { "Defender2", "Defender1", "MidFielder1", "MidFielder2", "Striker" };
		static readonly Vector3[] markerPositions = { new Vector3(0, 0, -15), new Vector3(-5, 0, -10), new Vector3(5, 0, -6), new Vector3(-5, 0, -3), new Vector3(0, 0, -1) };

		public static void Build()
		{
			var gc = Make("GameController");
			gc.tag = Tags.GameController;
			gc.AddComponent<AudioSource>();
			gc.AddComponent<MatchStats>();
			var controller = gc.AddComponent<GameController>();
			// The whistle clip is made by name only and has no sample data.
			controller.finalSound = new AudioClip { name = "whistle" };
			gc.AddComponent<TeamTester>().image = Make("TeamLogo", gc.transform).AddComponent<Image>();
			controller.center = Make("Center").transform;

			// Side walls are 2 thick at x = ±13, so their inner faces are at ±12, the pitch's
			// 24-unit width. End walls are 2 thick at z = ±23, so their inner faces are at ±22,
			// two units behind each goal line. The end walls are 28 wide to overlap the side
			// walls, and every wall runs from the ground (30 − 60/2 = 0) up to 60.
			Wall("LeftWall", new Vector3(-13, 30, 0), new Vector3(2, 60, 48));
			Wall("RightWall", new Vector3(13, 30, 0), new Vector3(2, 60, 48));
			Wall("HomeEnd", new Vector3(0, 30, -23), new Vector3(28, 60, 2));
			Wall("AwayEnd", new Vector3(0, 30, 23), new Vector3(28, 60, 2));
			// The home goal stands at z = -20 unrotated; the away goal is turned 180° at z = 20,
			// so both face the pitch.
			controller.homeTeamGoal = Goal("HomeGoal", "Home", -20, Quaternion.identity);
			controller.awayTeamGoal = Goal("AwayGoal", "Away", 20, Quaternion.Euler(0, 180, 0));

			for (int i = 0; i < markers.Length; i++)
			{
				Marker(markers[i], Tags.HomePositions, markerPositions[i], Quaternion.identity);
				// The away marker is the mirrored home one: Defender1 at (-5,0,-10) becomes
				// (5,0,10), turned to face the other way.
				Marker(markers[i], Tags.AwayPositions, Away(markerPositions[i]), Quaternion.Euler(0, 180, 0));
			}

			// A null parent puts the ball at the scene root.
			controller.Ball = Ball("Ball", null);

			// Home in the order of the team's squad, away in the order of a team file.
			controller.playersHome = new SS_Player[5];
			controller.playersAway = new SS_Player[5];
			// Home1 to Home5 stand on Defender2 through Striker. Away takes the markers in
			// reverse, so Away1 stands at the Striker's mirror (0,0,1) and Away5 at Defender2's
			// mirror (0,0,15).
			for (int i = 0; i < 5; i++)
				controller.playersHome[i] = Player("Home" + (i + 1), Tags.HomeTeam, markerPositions[i], Quaternion.identity);
			for (int i = 0; i < 5; i++)
				controller.playersAway[i] = Player("Away" + (i + 1), Tags.AwayTeam, Away(markerPositions[4 - i]), Quaternion.Euler(0, 180, 0));

			Make("Selector").AddComponent<SS_Rotate_Selector>();

			// What an online match makes through Photon: four players each side of the centre.
			var prefabs = Make("Prefabs", null, false).transform;
			// Both online objects hang under the inactive Prefabs object. The player is tagged
			// HomeTeam and stands at the origin until it is created.
			Resources.Register("Player_Online", Player("Player_Online", Tags.HomeTeam, Vector3.zero, Quaternion.identity, prefabs).gameObject);
			Resources.Register("Ball_Online", Ball("Ball_Online", prefabs).gameObject);
			// Four spots, all at positive z, from (0,0,3) out to (0,0,14).
			controller.onlinePostionPlayers = new[] { new Vector3(0, 0, 3), new Vector3(-5, 0, 8), new Vector3(5, 0, 8), new Vector3(0, 0, 14) };
			BuildHud(controller);
		}

		/// <summary>
		/// Negates x and z and keeps y, which is a half turn about the vertical axis through the
		/// centre.
		/// </summary>
		static Vector3 Away(Vector3 home) { return new Vector3(-home.x, home.y, -home.z); }

		static void Wall(string name, Vector3 position, Vector3 size)
		{
			var wall = Make(name);
			// The tag string is spelled exactly as written here.
			wall.tag = "Scenary";
			wall.transform.position = position;
			wall.AddComponent<BoxCollider>().size = size;
		}

		/// <summary>A goal on its line, facing the pitch, with the trigger of its mouth behind the line.</summary>
		static Transform Goal(string name, string teamType, float z, Quaternion rotation)
		{
			var goal = Make(name);
			goal.transform.position = new Vector3(0, 0, z);
			goal.transform.rotation = rotation;
			goal.AddComponent<AudioSource>();
			// The mouth is a 6 × 2.5 × 2 trigger whose local centre (0,1.25,-1) puts its floor on
			// the ground and its depth from local z -2 to 0. For the home goal that spans world z
			// -22 to -20. The away goal's half turn maps it to 20 to 22, so each mouth lies behind
			// its own line.
			var mouth = goal.AddComponent<BoxCollider>();
			mouth.isTrigger = true;
			mouth.size = new Vector3(6, 2.5f, 2);
			mouth.center = new Vector3(0, 1.25f, -1);
			goal.AddComponent<SS_Goal>().teamType = teamType;
			return goal.transform;
		}

		static void Marker(string name, string tag, Vector3 position, Quaternion rotation)
		{
			var marker = Make(name);
			marker.tag = tag;
			marker.transform.position = position;
			marker.transform.rotation = rotation;
		}

		static SS_Ball Ball(string name, Transform parent)
		{
			var ball = Make(name, parent);
			ball.tag = Tags.Ball;
			// A height of 0.25 equals the sphere's radius, so the ball starts resting on the
			// ground at the centre spot.
			ball.transform.position = new Vector3(0, 0.25f, 0);
			var body = ball.AddComponent<Rigidbody>();
			body.mass = 2f;
			body.drag = 0.1f;
			var sphere = ball.AddComponent<SphereCollider>();
			sphere.radius = 0.25f;
			sphere.bounciness = 0.5f;
			sphere.friction = 0.4f;
			ball.AddComponent<AudioSource>();
			ball.AddComponent<PlayBallSound>();
			return ball.AddComponent<SS_Ball>();
		}

		static SS_Player Player(string name, string tag, Vector3 position, Quaternion rotation, Transform parent = null)
		{
			var go = Make(name, parent);
			go.tag = tag;
			go.transform.position = position;
			go.transform.rotation = rotation;
			var animation = go.AddComponent<Animation>();
			foreach (var clip in loopingClips) animation.AddClip(new AnimationClip { name = clip, length = 1f, wrapMode = WrapMode.Loop }, clip);
			// Only shoot2 lasts 1.8 seconds; every other clip lasts 1 second.
			foreach (var clip in onceClips) animation.AddClip(new AnimationClip { name = clip, length = clip == "shoot2" ? 1.8f : 1f, wrapMode = WrapMode.Once }, clip);
			var capsule = go.AddComponent<CapsuleCollider>();
			capsule.radius = 0.5f;
			capsule.height = 1.8f;
			capsule.center = new Vector3(0, 0.9f, 0);
			var body = go.AddComponent<Rigidbody>();
			// Kinematic with no gravity, so the physics step never moves players; only code
			// placing the transform does.
			body.isKinematic = true;
			body.useGravity = false;
			go.AddComponent<AudioSource>();
			Make("Smoke", go.transform).AddComponent<ParticleSystem>();
			// The head marker sits 1.7 up, just under the 1.8-tall capsule's top.
			Make("Bip001 Head", go.transform).transform.localPosition = new Vector3(0, 1.7f, 0);
			var mesh = Make("Body", go.transform).AddComponent<SkinnedMeshRenderer>();
			mesh.materials = new Material[8];
			for (int i = 0; i < 8; i++) mesh.materials[i] = new Material();
			var player = go.AddComponent<SS_Player>();
			player.skid = new AudioClip { name = "skid" };
			player.pass_sound = new AudioClip { name = "kick" };
			return player;
		}

		/// <summary>The match HUD: team names, score, clock, the goal overlay, the joystick, pass, shoot and pause.</summary>
		static void BuildHud(GameController controller)
		{
			var hud = Make("GameHUD");
			hud.tag = Tags.GameHUD;
			// Setting "open" to true makes HostGame.Show treat the HUD as an open panel as soon as
			// it is active.
			hud.AddComponent<Animator>().SetBool("open", true);
			Label("HomeTeamName", hud.transform).tag = Tags.HomeTeamNameUI;
			Label("AwayTeamName", hud.transform).tag = Tags.AwayTeamNameUI;
			var score = Label("ScoreLine", hud.transform);
			score.tag = Tags.ScoreLineUI;
			score.gameObject.AddComponent<ScoreLine>();
			var clock = Label("Clock", hud.transform);
			clock.tag = Tags.GameClock;
			clock.gameObject.AddComponent<GameClock>();
			Label("Overlay", hud.transform).gameObject.AddComponent<TextOverlayController>();
			var stick = Make("Joystick", hud.transform);
			stick.tag = Tags.Joystick;
			stick.AddComponent<VirtualJoystick>();
			Make("Pass", hud.transform).AddComponent<PassControl>();
			Make("Shoot", hud.transform).AddComponent<ShootControl>();
			// Pause is wired straight to the controller made in Build, so the HUD must be built
			// after it.
			MakeButton("Pause", hud.transform, "Pause", controller.PauseGame);
		}
	}
}
