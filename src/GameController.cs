/*
 * Runs a single match: it loads both teams' kits, positions and abilities, then steps the match
 * through its states each frame until the final whistle. Awake collects the players, formation
 * markers and stats by tag, and Start finds the GameManager and ScreenManager. LoadPlayersTeam
 * reads kindCompetition, so initGame has to run before LoadTeams for eSports upgrades to apply,
 * and initGameUI shows the short names that LoadTeams sets. Update reads the shared
 * gameManager.state and moves it through PRE_GOAL, GOAL, PREPARE_TO_KICK_OFF and KICK_OFF back to
 * PLAYING, or to BLOW_FINAL_WHISTLE and MATCH_OVER. Pause, resume and exit control Time.timeScale,
 * and ResetGame clears the match so it can be played again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Random=UnityEngine.Random;

public class GameController : MonoBehaviour
{
	
		
	//HUD
	[HideInInspector] public Text homeTeamName;
	/// <summary>
	/// Filled in initGameUI by looking up the UI object that carries each HUD tag.
	/// </summary>
	[HideInInspector] public Text awayTeamName;	
	[HideInInspector] public Text scoreLine;
	
	//PLAYERS
	public SS_Player[] playersHome;
	public SS_Player[] playersAway;
	public Material localTeam;
	public Material visitTeam;
	[HideInInspector] public bool playerIsHome;
	/// <summary>
	/// Update only reads these flags and clears them. They pick who celebrates in PRE_GOAL and
	/// which side gets the ball in PREPARE_TO_KICK_OFF.
	/// </summary>
	[HideInInspector] public bool scoredbyhome = false;
	[HideInInspector] public bool scoredbyaway = false;
	
	//SCENE OBJECTS
	[HideInInspector] public List<GameObject> homeTeam;
	[HideInInspector] public List<GameObject> awayTeam;
	[HideInInspector] public List<GameObject> homeTeamPositions;
	[HideInInspector] public List<GameObject> awayTeamPositions;			
	public Transform awayTeamGoal;
	public Transform homeTeamGoal;
	public GameObject lastTouched;
	/// <summary>
	/// Update ignores the state machine until this drops below zero. It is only ever decremented
	/// here, so after that the state machine runs on every frame.
	/// </summary>
	public float timeToChangeState;
	public SS_Ball Ball;
	public Transform center;
	string whoLastTouched;
	public GameObject lastCandidate;
	//SCORE
	public int score_home; 
	public int score_away;
	public Transform target_oponent_goal;
	[HideInInspector] public GameClock gameClock;
	/// <summary>
	/// Set to 0 in initGame. The final whistle can only be triggered while this is 0.
	/// </summary>
	public int bFirstHalf;
	public eKindCompetition kindCompetition;
	public  AudioClip finalSound;
	 
	/// <summary>
	/// Length of the pause in the GOAL state. It is restored to 4 seconds each time it runs out.
	/// </summary>
	float timeToKickOff = 4.0f;
	
		
	private GameManager gameManager;
	private ScreenManager screenManager;

	[HideInInspector] public MatchStats matchStats { get; private set; }
	/// <summary>
	/// The online spawn loop reads indices 0 to 3, so this array needs at least four entries to
	/// match the four-entry type and number arrays below.
	/// </summary>
	public Vector3[] onlinePostionPlayers;
	public SS_Player.TypePlayer[] onlineTypePlayers = { SS_Player.TypePlayer.ATTACKER, SS_Player.TypePlayer.DEFENDER , SS_Player.TypePlayer.MIDDLER, SS_Player.TypePlayer.MIDDLER };
	public string[] onlineNumbers = { "2", "3", "4", "9" };
	
	/// <summary>
	/// Eight slots, one colour for each kit material. A ninth colour or material slot throws
	/// IndexOutOfRangeException while the colours are loaded or applied.
	/// </summary>
	Color[] colorsTeamLocal = new Color[8];
	Color[] colorsTeamVisit = new Color[8];	

	//PAUSE MENU
	[HideInInspector] public bool isPaused;
	private GameObject pauseMenu;
	private GameObject gameHUD;
	
	public static string[] teamTypes = {"Home", "Away"};
		
	/// <summary>
	/// One-shot guard, so the match-over event and sound fire only once while the clock passes
	/// minute 44.
	/// </summary>
	private bool playedFinalSound = false;

	[HideInInspector] public string _playerTeamName;
	string _playerShortTeamName;
	[HideInInspector] public string _aiTeamName;
	string _aiShortTeamName;

	
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key. The default team pair is
	/// written only when both keys are missing; if just one is missing, neither is filled in.
	/// </summary>
	void Awake()
	{
        string teamPlayer = PlayerPrefs.GetString("Player");
        string teamAI = PlayerPrefs.GetString("AI");

        if (teamPlayer == string.Empty && teamAI == string.Empty)
        {
            teamPlayer = "Agege FC"; teamAI = "Apapa Pillars";
            PlayerPrefs.SetString("Player", teamPlayer);
            PlayerPrefs.SetString("AI", teamAI);
        }
        
        // Only active tagged objects are found, so players or markers that are disabled at Awake
        // are left out of these lists.
        this.homeTeam = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.HomeTeam));
		this.awayTeam = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.AwayTeam));
		this.homeTeamPositions = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.HomePositions));
		this.awayTeamPositions = new List<GameObject>(GameObject.FindGameObjectsWithTag(Tags.AwayPositions));
		this.matchStats = GetComponent<MatchStats>();	
		// Starts the one-second countdown that paces Ball.SetTime calls in online play.
		this.timeToChangeTimeMatch = 1.0f;
	}

	
	void Nothing()
	{
		
	}
	
	void Start()
	{
		// Requires an object tagged GameManager that carries both GameManager and ScreenManager.
		// Update, initGame and initGameUI all use these references.
		GameObject gameManager = GameObject.FindWithTag(Tags.GameManager);			
		this.gameManager = gameManager.GetComponent<GameManager>();
		this.screenManager = gameManager.GetComponent<ScreenManager>();
	}
	
	//HUD

	
	public void initGameUI()
	{
		// Needs LoadTeams to have run, because the labels use the short names it stores. When the
		// player is away, the two names change sides.
		this.homeTeamName = GameObject.FindWithTag(Tags.HomeTeamNameUI).GetComponent<Text>();
		this.awayTeamName = GameObject.FindWithTag(Tags.AwayTeamNameUI).GetComponent<Text>();
		this.scoreLine = GameObject.FindWithTag(Tags.ScoreLineUI).GetComponent<Text>();
		
	    MyTeam currentTeam = Singleton<MyTeam>.Instance;
		
		if (playerIsHome)
		{
			this.homeTeamName.text = this._playerShortTeamName;
			this.awayTeamName.text = this._aiShortTeamName;
		}
		else
		{
			this.homeTeamName.text = this._aiShortTeamName;
			this.awayTeamName.text = this._playerShortTeamName;
		}
		
		// Uses screenManager, so Start must have run before this.
		this.pauseMenu = screenManager.pauseMenuAnimator.gameObject;
		this.gameHUD = GameObject.FindWithTag(Tags.GameHUD);
		this.gameClock = GameObject.FindWithTag(Tags.GameClock).GetComponent<GameClock>();
	}
	
	
	
	//GAME
	
	
	public void initGame()
	{
		// A value that matches no case, including a missing key, leaves kindCompetition at its
		// serialized value.
		string _kindCompetition = PlayerPrefs.GetString("KindCompetition");
		if(_kindCompetition == "Friendly")
		{
			this.kindCompetition = eKindCompetition.FRIENDLY;
		}		
		else if(_kindCompetition == "Tournament")
		{
			this.kindCompetition = eKindCompetition.TOURNAMENT;
		}		
		else if(_kindCompetition == "League")
		{
			this.kindCompetition = eKindCompetition.LEAGUE;
		}		
		else if(_kindCompetition == "eSports")
		{
			this.kindCompetition = eKindCompetition.ESPORTS;
		}		

		// In online play each client removes the scene ball and players and spawns four networked
		// players of its own.
		if(_kindCompetition == "Online")
		{
			kindCompetition = eKindCompetition.ONLINE;	

			Destroy(Ball.gameObject);
			foreach (GameObject player in homeTeam)
			{
				DestroyImmediate(player);
			}
			foreach (GameObject player in awayTeam)
			{
				DestroyImmediate(player);
			}
			homeTeam.Clear();
			awayTeam.Clear();

			// Both the master and the other client add their four players to homeTeam and tag them
			// HomeTeam. The non-master mirrors z, so a spawn point at (1, 0, 5) ends up at (1, 0,
			// -5).
			for(int i =0; i<4; i++)
			{
				GameObject temp=null;
				if (PhotonNetwork.isMasterClient)
				{
					// The spawn position only matters for the instantiate call; it is overwritten
					// from onlinePostionPlayers right after.
					temp = PhotonNetwork.Instantiate("Player_Online", new Vector3(0.0f, 0.0f, 4.0f), Quaternion.identity, 0);
					homeTeam.Add(temp);
				}
				else
				{
					temp = PhotonNetwork.Instantiate("Player_Online", new Vector3(0.0f, 0.0f, -4.0f), Quaternion.identity, 0);
					homeTeam.Add(temp);
				}
				temp.transform.position = onlinePostionPlayers[i];
				temp.GetComponent<SS_Player>().type = onlineTypePlayers[i];
				if(!PhotonNetwork.isMasterClient) {
					temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y, -temp.transform.position.z);
				}

				if (PhotonNetwork.isMasterClient)
				{
					// The master dresses its players from the Player_1 kit file and the other
					// client from Player_2, with numbers taken from onlineNumbers.
					SetTeamColorsToPlayer(temp, "Player_1", onlineNumbers[i]);
				}
				else
				{
					SetTeamColorsToPlayer(temp, "Player_2", onlineNumbers[i]);
				}
				temp.tag = Tags.HomeTeam;
			}
					
	
			// Only the master spawns the ball. The other client finds it by tag, so the networked
			// ball must already exist in its scene.
			if (PhotonNetwork.isMasterClient)
			{												
				GameObject temp = PhotonNetwork.Instantiate("Ball_Online", new Vector3(-2.0f, 4.0f, 1f), Quaternion.identity, 0);
				this.Ball = temp.GetComponent<SS_Ball>();
			}
			else
			{
				this.Ball = GameObject.FindWithTag(Tags.Ball).GetComponent<SS_Ball>();
			}
		}

		// Online matches skip any pre-match state and start in PLAYING at once.
		if(kindCompetition== eKindCompetition.ONLINE)
		{
			gameManager.state = InGameState.PLAYING;
		}
		this.bFirstHalf = 0;
	}
	
	/// <summary>
	/// Loops finalSound on this object's AudioSource. The wait at the end comes after Play, so it
	/// does not delay the sound.
	/// </summary>
	IEnumerator PlayFinalSound()
	{		
		gameObject.GetComponent<AudioSource>().clip = finalSound;
		gameObject.GetComponent<AudioSource>().loop = true;
		gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(10);
	}

	/// <summary>
	/// Counts down only while the state is PLAYING, because it is decremented only in that case.
	/// </summary>
	float timeToChangeTimeMatch { get; set;   }
	void Update()
	{
		timeToChangeState -= Time.deltaTime;	
			
		if(timeToChangeState < 0)
		{
			switch(gameManager.state)
			{
				case InGameState.TRAINING: 
				
				break;
				
				case InGameState.TRAINING_FINISH: 
				break;
				
				// At 60 fps the countdown reaches zero after about 60 frames, so online play calls
				// Ball.SetTime about once per second.
				case InGameState.PLAYING:					
					this.timeToChangeTimeMatch -= Time.deltaTime;					
					if(kindCompetition== eKindCompetition.ONLINE)
					{
						if(timeToChangeTimeMatch < 0)
						{
							Ball.SetTime();
							timeToChangeTimeMatch = 1.0f;
						}
					}

					// In the 45th clock minute this raises MatchOverEvent and plays the final
					// sound once. The whistle state follows when the clock passes 45.
					if(gameClock.minutes > 44 &&  !playedFinalSound)
					{
						playedFinalSound = true;
						Events.instance.Raise(new MatchOverEvent());
						Singleton<AudioManager>.Instance.playSFX(gameObject, finalSound);										
					}
					// The scores are saved to PlayerPrefs before the whistle. This is the only
					// transition in this class that leaves the PLAYING loop.
					if(gameClock.minutes > 45 && bFirstHalf == 0)
					{
						PlayerPrefs.SetInt("ScoreLocal", score_home);
						PlayerPrefs.SetInt("ScoreVisit", score_away);
						gameManager.state = InGameState.BLOW_FINAL_WHISTLE;
					}
					

				break;	
					
				// Runs for one frame. If scoredbyhome is false, the home side is sad and the away
				// side celebrates, even when neither flag is set.
				case InGameState.PRE_GOAL:
					if(kindCompetition != eKindCompetition.ONLINE) {
						foreach (GameObject player in homeTeam)
						{
							player.GetComponent<Animation>().Play("rest");

							if(scoredbyhome)
								player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.CELEBRATION);
							else
								player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.SAD);

						}
						foreach (GameObject player in awayTeam)
						{
							player.GetComponent<Animation>().Play("rest");

							if(scoredbyhome)
								player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.SAD);
							else
								player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.CELEBRATION);
						}
					}
					gameManager.state = InGameState.GOAL;
				break;
								
				// Holds the goal scene for 4 seconds of game time before the kick-off is set up.
				case InGameState.GOAL:
				this.timeToKickOff -= Time.deltaTime;					
				if(timeToKickOff < 0)
				{
					timeToKickOff = 4.0f;
					gameManager.state = InGameState.PREPARE_TO_KICK_OFF;
				}
				break;
				
				// This puts every player back at initialPosition and returns to PLAYING. Index 4 of
				// the side given the ball in PREPARE_TO_KICK_OFF keeps its current state instead of
				// being set to MOVE_AUTOMATIC. This requires at least five players per team.
				case InGameState.KICK_OFF: 
				// ni and j count each player's position in its list, so the kick-off taker at
				// index 4 can be told apart.
				int ni = 0;
				foreach (GameObject player in homeTeam)
				{
					// A player is left in its state only if it is at index 4 and holds the ball.
					// Every other player, index 4 included when not holding the ball, switches to
					// MOVE_AUTOMATIC.
					if(ni != 4 || Ball.owner != player)
					{
						player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.MOVE_AUTOMATIC);					
					}
					// initialPosition comes from the formation marker chosen in LoadTeamPlayer or
					// ChooseOponentSingle.
					player.transform.position = player.GetComponent<SS_Player>().initialPosition;
					ni++;
				}
				
				int j = 0;
				foreach (GameObject player in awayTeam)
				{
					if(j != 4 || Ball.owner != player)
					{
						player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.MOVE_AUTOMATIC);					
					}
					player.transform.position = player.GetComponent<SS_Player>().initialPosition;
					j++;
				}
				
				gameManager.state = InGameState.PLAYING;	
				break;				
				
				// Online play only moves the ball 10 units from the centre, to -z after a home
				// goal and to +z otherwise. Offline play hands the ball to index 4 of the side
				// that conceded.
				case InGameState.PREPARE_TO_KICK_OFF:
					if(kindCompetition == eKindCompetition.ONLINE) {
						if (scoredbyhome)
						{
							Ball.transform.position = center.position + new Vector3(0.0f, 0.0f, -10.0f);
						}
						else
						{
							Ball.transform.position = center.position + new Vector3(0.0f, 0.0f, 10.0f);
						}
						scoredbyhome = false;
						scoredbyaway = false;
					} else {
			
						foreach (GameObject player in homeTeam)
						{
							player.transform.LookAt(this.Ball.transform);
						}
						foreach (GameObject player in awayTeam)
						{
							player.transform.LookAt(this.Ball.transform);					
						}																
						
						// The human's side gets CONTROLLING and the AI's side gets PICK_BALL. For
						// example, with the player at home and an away goal, homeTeam[4] takes the
						// ball under control. If both flags are set, the away side gets the ball
						// because that check runs last.
						if(scoredbyaway)
						{
							Ball.owner = homeTeam[4];
							
							if(playerIsHome)
							{
								homeTeam[4].GetComponent<SS_Player>().SetState(SS_Player.Player_State.CONTROLLING);
							}
							else
							{
								homeTeam[4].GetComponent<SS_Player>().SetState(SS_Player.Player_State.PICK_BALL);
							}
							
						}
						
						if(scoredbyhome)
						{
							Ball.owner = awayTeam[4];
							if(playerIsHome)
							{
								awayTeam[4].GetComponent<SS_Player>().SetState(SS_Player.Player_State.PICK_BALL);
							}
							else
							{
								awayTeam[4].GetComponent<SS_Player>().SetState(SS_Player.Player_State.CONTROLLING);
							}
						}
						
						// The scoreline is refreshed only on this offline path.
						scoreLine.text = score_home + " - " + score_away;
						scoredbyhome = false;
						scoredbyaway = false;
					}
					// Plays whatever clip is currently assigned to this object's AudioSource.
					GetComponent<AudioSource>().Play();
					gameManager.state = InGameState.KICK_OFF;
				break;	
				
				// Runs for a single frame, because it moves straight to MATCH_OVER, which does
				// nothing. That also means ShowGameOver is called once.
				case InGameState.BLOW_FINAL_WHISTLE:

					Debug.Log("Match is over!!!");
					if (GetComponent<AudioSource>())
					{
						GetComponent<AudioSource>().Stop();
					}


					foreach (GameObject player in homeTeam)
					{
						player.GetComponent<Animation>().Play("rest");
						// A draw makes both sides sad. At 2 - 2, neither score_home > score_away
						// nor the reverse holds.
						if(score_home > score_away)
						{
							player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.CELEBRATION);
						}
						else
						{
							player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.SAD);
						}	
					}
					foreach (GameObject player in awayTeam)
					{
						player.GetComponent<Animation>().Play("rest");
						if(score_away > score_home)
						{
							player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.CELEBRATION);		
						}
						else
						{							
							player.GetComponent<SS_Player>().SetState(SS_Player.Player_State.SAD);
						}
					}	
					screenManager.ShowGameOver();
					gameManager.state = InGameState.MATCH_OVER;
				break;					
				
				case InGameState.MATCH_OVER: 
				break;

			}
		}
			
	}
		
	/// <summary>
	/// Returns the selectable player nearest the ball, or null if the list is empty or every player
	/// is temporallyUnselectable. Players beyond 1000 units are never picked. Distance is measured
	/// in the ball's local space, so the ball's scale changes it. On a tie the earlier player wins,
	/// because the comparison is strict.
	/// </summary>
	public GameObject SearchPlayerNearBall(List<GameObject> arrayPlayers)
	{
		GameObject nearBallPlayer = null;
		float ballDistance = 1000.0f;
			
		foreach (GameObject player in arrayPlayers)
		{
			if(!player.GetComponent<SS_Player>().temporallyUnselectable)
			{
				Vector3 relativePoint = Ball.transform.InverseTransformPoint(player.transform.position);
				float magnitude = relativePoint.magnitude;
				
				if(magnitude < ballDistance)
				{
					ballDistance = magnitude;
					nearBallPlayer = player;
				}	
			}
		}
		
		return nearBallPlayer; 
	}
	
	public void SetTeamColorsToPlayer(GameObject _player, string _team, string number)
	{
		// Loads the kit from Resources/Teams/<_team>. ChildNodes[1] assumes the root element comes
		// second, after an XML declaration.
		TextAsset _xml = (TextAsset)Resources.Load("Teams/" + _team);
		
		//Parse colors
		XmlDocument doc = new XmlDocument();	        
		doc.Load(new StringReader(_xml.text));
		Color[] colorTeam = new Color[8];
		
		int i = 0;
		XmlNodeList nodeColors = doc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;												
		foreach (XmlNode _color in nodeColors) {																	
			float r = float.Parse(_color.Attributes["red"].Value);
			float g = float.Parse(_color.Attributes["green"].Value);
			float b = float.Parse(_color.Attributes["blue"].Value);
			// The XML channels are on a 0-255 scale: red="255" becomes 1.0 and red="51" becomes
			// 0.2.
			colorTeam[i] = new Color(r / 255f , g / 255f, b / 255f);
			i++;
		}
		
		Texture _number = new Texture();		
		_number = Resources.Load("Textures/Numbers/" + number) as Texture2D;

		// Renderer.materials hands back this renderer's own material instances, so the colours and
		// numbers change only this player.
		Material[] _materials = _player.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		int j = 0;
		foreach (Material _material in _materials) {										
			_material.SetColor("_Color", colorTeam[j]);
			_material.SetColor("_UnlitColor", colorTeam[j]); 												
			_material.SetTexture("_DetailMaskTex", _number);
			j++;
		}
	}

	/// <summary>
	/// Dresses and rates the human team from the MyTeam singleton, on the home or away arrays
	/// depending on playerIsHome.
	/// </summary>
	void LoadPlayersTeam(bool playerIsHome)
	{
		this.playerIsHome = playerIsHome;
	    LeagueManager leagues = GameObject.FindWithTag(Tags.GameManager).GetComponent<LeagueManager>();
		MyTeam currentTeam = Singleton<MyTeam>.Instance;

		if (playerIsHome)
		{
			this._playerTeamName = currentTeam.teamName;
			this._playerShortTeamName = currentTeam.shortTeamName;
		}
		else
		{
			this._playerTeamName = currentTeam.teamName;
			this._playerShortTeamName = currentTeam.shortTeamName;
		}

		//Load Team Colors
		int i = 0;
		// Colours must be stored before the player loop, because LoadTeamPlayer reads
		// colorsTeamLocal.
		foreach(TeamColor color in currentTeam.colours) {
			colorsTeamLocal[i] = color.color;
			i++;
		}

		//Load Players Infos
		i = 0;
		foreach(TeamPlayer player in currentTeam.players) {
			string _name = player.name;
			string _skin = null;
			float _speed = player.speed;
			float _stamina = player.stamina;
			float _attack = player.attack;
			float _defense = player.defense;
			string _type = player.type;

			// In eSports, the league-level upgrade replaces the stored stats. An upgrade of 0.8
			// gives attack and stamina 0.55, and defense and speed 0.8.
			if(kindCompetition == eKindCompetition.ESPORTS) {
				int leagueIndex = leagues.getCurrentLeagueIndex(false);
				float playerUpgrade = player.GetUpgradeForLevel(leagueIndex);

				_attack = playerUpgrade - 0.25f;
				_stamina = playerUpgrade - 0.25f;
				_defense = playerUpgrade;
				_speed = playerUpgrade;
			}

			LoadTeamPlayer(i, _name, _skin , _type, playerIsHome);

			//Abilities
			if(playerIsHome)
			{
				// SetPlayerAbilities is called after all four values are assigned, so it sees the
				// final numbers.
				this.playersHome[i].speedQ = _speed;
				this.playersHome[i].attack = _attack;
				this.playersHome[i].defense = _defense;
				this.playersHome[i].staminaQ = _stamina;
				this.playersHome[i].SetPlayerAbilities();
			}
			else
			{
				this.playersAway[i].speedQ = _speed;
				this.playersAway[i].attack = _attack;
				this.playersAway[i].defense = _defense;
				this.playersAway[i].staminaQ = _stamina;
				this.playersAway[i].SetPlayerAbilities();
			}
			i++;
		}
	}
	
	/// <summary>
	/// Reads the AI team from Resources/Teams/&lt;current league&gt;/&lt;_aiTeam&gt;. From that
	/// file it takes the names from the parameters attributes, the kit colours, and each player's
	/// stats and position type.
	/// </summary>
	public void LoadAISTeam(string _aiTeam, bool playerIsHome)
	{
		MyTeam teamData = Singleton<MyTeam>.Instance;
		int currentLeague = teamData.currentLeague;

		LeagueManager leagues = GameObject.FindWithTag(Tags.GameManager).GetComponent<LeagueManager>();
		eTournamentManager eTournaments = GameObject.FindWithTag(Tags.GameManager).GetComponent<eTournamentManager>();

		string currentLeagueName = leagues.getCurrentLeague();

		TextAsset _xml = (TextAsset)Resources.Load("Teams/" + currentLeagueName + "/" + _aiTeam);
		Debug.Log("Visit Team: " + currentLeagueName + "/" + _aiTeam);
	    XmlDocument document = new XmlDocument();	        
	    document.Load(new StringReader(_xml.text));
		XmlNode parameters = document.ChildNodes[1].SelectSingleNode("parameters");

		if(playerIsHome) { 
			this._aiTeamName = parameters.Attributes["name_team"].Value; 
			this._aiShortTeamName = parameters.Attributes["short_name"].Value;
		} else {
			this._aiTeamName = parameters.Attributes["name_team"].Value;
			this._aiShortTeamName = parameters.Attributes["short_name"].Value; 
		}

		XmlNodeList nodePlayers = document.ChildNodes[1].SelectSingleNode("players").ChildNodes;
		int i = 0;		
	    
		//Load Team Colors				
		XmlNodeList nodeColors = document.ChildNodes[1].SelectSingleNode("colors").ChildNodes;												
		foreach (XmlNode _color in nodeColors) {																	
			float r = float.Parse(_color.Attributes["red"].Value);
			float g = float.Parse(_color.Attributes["green"].Value);
			float b = float.Parse(_color.Attributes["blue"].Value);
			colorsTeamVisit[i] = new Color(r / 255f , g / 255f, b / 255f);
			i++;
		}
		
		//Load Players Infos		
		i = 0;
		foreach(XmlNode node in nodePlayers)
		{															
			string _name = node.Attributes["name"].Value;
			string _skin = node.Attributes["skin"].Value;									
			// Each player node needs name, skin, speed, stamina, attack, defense and type
			// attributes. A missing one throws NullReferenceException.
			float _speed = float.Parse(node.Attributes["speed"].Value);
			float _stamina = float.Parse(node.Attributes["stamina"].Value);
			float _attack = float.Parse(node.Attributes["attack"].Value);
			float _defense = float.Parse(node.Attributes["defense"].Value);
			string _type = node.Attributes["type"].Value;	
															
			// skin names the number texture for that player's shirt.
			ChooseOponentSingle(i, _name, _skin,  _type,  playerIsHome);

			//Abilities
			if(playerIsHome)
			{
				// The AI team takes whichever side the human does not occupy.
				this.playersAway[i].speedQ = _speed;
				this.playersAway[i].attack = _attack;
				this.playersAway[i].defense = _defense;
				this.playersAway[i].staminaQ = _stamina;
				this.playersAway[i].SetPlayerAbilities();
			}
			else
			{
				this.playersHome[i].speedQ = _speed;
				this.playersHome[i].attack = _attack;
				this.playersHome[i].defense = _defense;
				this.playersHome[i].staminaQ = _stamina;
				this.playersHome[i].SetPlayerAbilities();
			}
								
			i++;
		}
	}	
		
	/// <summary>
	/// The human team loads before the AI team. By default the human plays at home.
	/// </summary>
	public void LoadTeams(string _aiTeam, bool playerIsHome = true)
	{	
		LoadPlayersTeam(playerIsHome);
		LoadAISTeam(_aiTeam, playerIsHome);
	}
	
	/// <summary>
	/// Switches the first two material slots of the model to the Specular shader, with light grey
	/// colour, white specular and zero shininess. The model must have at least two materials.
	/// </summary>
	void ChangeMaterialMacOX(GameObject _go)
	{
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].shader = Shader.Find ("Specular");
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].shader = Shader.Find ("Specular");
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_Color", new Color(0.8f, 0.8f, 0.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_SpecColor", new Color(1.0f, 1.0f, 1.0f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetFloat("_Shininess", 0.0f);
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_Color", new Color(0.8f, 0.8f, 0.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_SpecColor", new Color(1.0f, 1.0f, 1.0f));
		_go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_Shininess", 0.0f);		
	}
	
	/// <summary>
	/// Applies local colours and number to player i and picks its formation marker by type.
	/// Hyphenated types such as "Mid-Fielder 1" map to markers named "MidFielder1", and so on. A
	/// type with no match leaves position null, and the first line that reads position then throws.
	/// </summary>
	void LoadTeamPlayer(int i, string name, string skin, string type, bool playerIsHome)
	{       			
		Texture _number = new Texture();
		_number= Resources.Load("Textures/Numbers/" + skin) as Texture2D;	
		Material[] _materials = null;
		if(playerIsHome)
		{
			_materials = playersHome[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		}
		else
		{
			_materials = playersAway[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		}
		
		int j = 0;
		foreach (Material _material in _materials) {										
			_material.SetColor("_Color", colorsTeamLocal[j]);
			_material.SetColor("_UnlitColor", colorsTeamLocal[j]); 												
			_material.SetTexture("_DetailMaskTex", _number);
			j++;
		}
		
		List<GameObject> _positions = null;
		GameObject position = null;
		SS_Player[] _players = null;
		if(playerIsHome)
		{
			_players = this.playersHome;
			_positions = homeTeamPositions;
		}
		else
		{
			_players = this.playersAway;
			_positions = awayTeamPositions;
		}
	
			
		if (type == "Striker") {
				_players[i].type = SS_Player.TypePlayer.ATTACKER;
				position = _positions.Find(x => x.name == "Striker");
		}  else if (type == "Mid-Fielder 1") {			
				_players[i].type = SS_Player.TypePlayer.MIDDLER;						
				position = _positions.Find(x => x.name == "MidFielder1");
		}else if (type == "Mid-Fielder 2") {
				_players[i].type = SS_Player.TypePlayer.MIDDLER;						
				position = _positions.Find(x => x.name == "MidFielder2");
		} else if (type == "Defender") {
				_players[i].type = SS_Player.TypePlayer.DEFENDER;						
				position = _positions.Find(x => x.name == "Defender1");
		} else if (type == "Last-Man") {
				_players[i].type = SS_Player.TypePlayer.LAST_MAN;						
				position = _positions.Find(x => x.name == "Defender2");
		}	
		_players[i].initialPosition = new Vector3(position.transform.position.x, position.transform.position.y, position.transform.position.z);		
		// Copies the marker's world position into initialPosition and its rotation into the
		// player's transform.
		_players[i].transform.rotation = new Quaternion(position.transform.rotation.x, position.transform.rotation.y, position.transform.rotation.z, position.transform.rotation.w);
		_players[i].Name = name;
	}
	
	/// <summary>
	/// Works like LoadTeamPlayer but uses the AI colours, and here the type strings equal the
	/// marker names. It also sets goalPosition to homeTeamGoal when the AI is away and awayTeamGoal
	/// when it is home.
	/// </summary>
	void ChooseOponentSingle(int i, string name, string skin, string type, bool playerIsHome)
	{	
        Texture _number = new Texture();
        _number= Resources.Load("Textures/Numbers/" + skin) as Texture2D;
		
		Material[] _materials = null;
		if(playerIsHome)
		{
			_materials = playersAway[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		}
		else
		{
			_materials = playersHome[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
		}

		int j = 0;
		foreach (Material _material in _materials) {										
			_material.SetColor("_Color", colorsTeamVisit[j]);
			_material.SetColor("_UnlitColor", colorsTeamVisit[j]); 												
			_material.SetTexture("_DetailMaskTex", _number);
			j++;
		}
						
		List<GameObject> _positions = null;
		GameObject position = null;
		SS_Player[] _players = null;
		if(playerIsHome)
		{
			_positions = awayTeamPositions;
			_players = this.playersAway;	
			_players[i].goalPosition = homeTeamGoal;
		}		
		else
		{
			_positions = homeTeamPositions;
			_players = this.playersHome;	
			_players[i].goalPosition = awayTeamGoal;
		}
						
		
		if (type == "Striker") {
				_players[i].type = SS_Player.TypePlayer.ATTACKER;
				position = _positions.Find(x => x.name == "Striker");
		}  else if (type == "MidFielder1") {			
				_players[i].type = SS_Player.TypePlayer.MIDDLER;						
				position = _positions.Find(x => x.name == "MidFielder1");
		}else if (type == "MidFielder2") {
				_players[i].type = SS_Player.TypePlayer.MIDDLER;						
				position = _positions.Find(x => x.name == "MidFielder2");
		} else if (type == "Defender1") {
				_players[i].type = SS_Player.TypePlayer.DEFENDER;						
				position = _positions.Find(x => x.name == "Defender1");
		} else if (type == "Defender2") {
				_players[i].type = SS_Player.TypePlayer.LAST_MAN;						
				position = _positions.Find(x => x.name == "Defender2");
		}	

		_players[i].initialPosition = new Vector3(position.transform.position.x, position.transform.position.y, position.transform.position.z);		
		_players[i].transform.rotation = new Quaternion(position.transform.rotation.x, position.transform.rotation.y, position.transform.rotation.z, position.transform.rotation.w);
		_players[i].Name = name;						
	}

	/// <summary>
	/// Uses gameClock and the HUD texts, so initGameUI must have run. It also stores 0 - 0 in
	/// PlayerPrefs, replacing any saved score.
	/// </summary>
	public void ResetGame()
	{
		this.Ball.Reset();
		this.gameClock.Reset();
		this.matchStats.Reset();
		foreach(GameObject player in homeTeam)
		{
			player.GetComponent<SS_Player>().Reset();
		}
		foreach(GameObject player in awayTeam)
		{
			player.GetComponent<SS_Player>().Reset();
		}
		
		score_home = 0; score_away = 0;
		
		PlayerPrefs.SetInt("ScoreLocal", score_home);
		PlayerPrefs.SetInt("ScoreVisit", score_away);
		
		
		this.homeTeamName.text = string.Empty;
		this.awayTeamName.text = string.Empty;	
		this.scoreLine.text = score_home + " - " + score_away; 
	}
	
	//PAUSE
	public void ResumeGame()
	{
		// A resume within the pause's 0.5 s also cancels its stop of time.
		CancelInvoke("ZeroTimeScale");
		Time.timeScale = 1f;
		
		screenManager.OpenPanel(this.gameHUD.GetComponent<Animator>());

		isPaused = false;		
	}
	
	public void ExitGame()
	{
		// Cancels a pending freeze from PauseGame and restores normal time before the reset.
		CancelInvoke("ZeroTimeScale");
		Time.timeScale = 1f;
		
		ResetGame();
	}
	
	/// <summary>
	/// Time stops only 0.5 s after the pause panel opens. ResumeGame and ExitGame cancel that
	/// pending call.
	/// </summary>
	public void PauseGame()
	{
		isPaused = true;
		screenManager.OpenPanel(pauseMenu.GetComponent<Animator>());
		Invoke("ZeroTimeScale", 0.5f);



	}
	
	public void UnloadGameScene()
	{
			
		// Unused assets are freed only when the scene unload reports success.
		bool bSceneUnloaded = UnityEngine.SceneManagement.SceneManager.UnloadScene("GameScene");
		if(bSceneUnloaded)
		{
			Resources.UnloadUnusedAssets();
		}
	}

	void ZeroTimeScale()
	{
		Time.timeScale = 0;
	}

	/// <summary>
	/// Returns the tag of the human's side, chosen by playerIsHome.
	/// </summary>
	public string GetPlayerTeamTag()
	{
		string tag = "";
		if(playerIsHome)
		{
			tag = Tags.HomeTeam;
		}
		else
		{
			tag = Tags.AwayTeam;
		}
		return tag;
	}
	
	/// <summary>
	/// Returns the team list itself, not a copy, so changes made by callers change homeTeam or
	/// awayTeam.
	/// </summary>
	public List<GameObject> GetAITeam()
	{
		List<GameObject> AITeam;
		if(playerIsHome)
		{
			AITeam = awayTeam;
		}
		else
		{
			AITeam = homeTeam;			
		}
		return AITeam;
	}
	
	public string GetAITeamTag()
	{
		string tag = "";
		if(playerIsHome)
		{
			tag = Tags.AwayTeam;
		}
		else
		{
			tag = Tags.HomeTeam;			
		}
		return tag;
	}

}
