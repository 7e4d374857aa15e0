/*
 * Fills the pre-match intro panel each time it is enabled: it plays a whoosh, labels the
 * competition kind, rates difficulty and places both teams' names and logos. The competition kind
 * and the opponent come from PlayerPrefs, while league and round state come from managers cached
 * from the GameManager-tagged object. The player's strength is compared with the AI's, which is
 * summed from the opponent's XML team file under Resources. Once the first round of the current
 * league or tournament is over, the AI team is shown as home.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Xml;

[RequireComponent(typeof(AudioSource))]
public class MatchIntroController : MonoBehaviour {
	public Image homeTeamIcon;
	public Image awayTeamIcon;
	public Text homeTeamName;
	public Text awayTeamName;
	public Text matchType;
	public Text matchRating;
	private int nowPlayingLeague;

	public AudioClip woosh;
	
	private LeagueManager lm;
	private TournamentManager tm;
	private eTournamentManager etm;
	
	void OnEnable() {
		Singleton<AudioManager>.Instance.playSFX(this.gameObject, woosh);
		nowPlayingLeague = PlayerPrefs.GetInt("NowPlayingLeague", 1);
		// Managers are looked up once and kept for later enables; the null check on lm alone gates
		// all three.
		if(lm == null){
			GameObject gameManagerObject = GameObject.FindWithTag(Tags.GameManager);
			lm = gameManagerObject.GetComponent<LeagueManager>();
			tm = gameManagerObject.GetComponent<TournamentManager>();
			etm = gameManagerObject.GetComponent<eTournamentManager>();

		}

		// A kind matching none of the four strings leaves the match type label unchanged.
		string kindCompetition = PlayerPrefs.GetString("KindCompetition");
		
		if(kindCompetition == "Friendly") {
			matchType.text = "Exhibition";
		} else if(kindCompetition ==  "Tournament") {
			matchType.text = "Tournament";
		} else if(kindCompetition ==  "League") {
			matchType.text = "League";
		}else if(kindCompetition ==  "eSports") {
			matchType.text = "ESports";
		}

		MyTeam myTeam = Singleton<MyTeam>.Instance;
		string league = lm.getCurrentLeague();
		int currentLeague = lm.getCurrentLeagueIndex(false);
		
		string aiTeamName = string.Empty;
		float ourTeamStrength = myTeam.CalculateTeamStrength(); 
		// Entry level and league index are 1-based, so subtracting one picks the row; the first
		// team in that row is the fallback opponent when no AI name is stored.
		if (kindCompetition ==  "eSports") {
			aiTeamName = PlayerPrefs.GetString("AI", GameManager.teams[etm.currTournament.entryLevel-1][0]);
			ourTeamStrength = myTeam.GetESportsTeamStrength(currentLeague);
		} else {
			aiTeamName = PlayerPrefs.GetString("AI", GameManager.teams[currentLeague-1][0]);
		}

		float aiTeamStrength = CalculateAITeamStrength(league, aiTeamName);
		
		RateMatchDifficulty(ourTeamStrength, aiTeamStrength);

		// After the first round the sides swap: the AI becomes home and the player's team away.
		if((kindCompetition ==  "League" && lm.leagues[nowPlayingLeague - 1].isFirstRoundOfMatchesOver()) || (PlayerPrefs.GetString("KindCompetition") == "Tournament" && tm.tournament.isFirstRoundOfMatchesOver())) {
			homeTeamIcon.sprite = Resources.Load<Sprite>("Logos/" + league +  "/" + aiTeamName);
			homeTeamName.text = aiTeamName;

			// An empty icon path falls back to the bundled default logo; otherwise the image is
			// loaded from persistent storage.
			if(myTeam.iconPath == string.Empty){
				awayTeamIcon.sprite = Resources.Load<Sprite>("Logos/" + "default_icon");
			}else{
				OpenGalleryPlugin opl = GameObject.FindWithTag(Tags.ImageLoader).GetComponent<OpenGalleryPlugin>();
				opl.LoadImageFromFile(Application.persistentDataPath + myTeam.iconPath, awayTeamIcon);
			}
            awayTeamName.text = myTeam.teamName;
        } else {
			awayTeamName.text = aiTeamName;
			awayTeamIcon.sprite = Resources.Load<Sprite>("Logos/" + league +  "/" + aiTeamName);
			homeTeamName.text = myTeam.teamName;

			if(myTeam.iconPath == string.Empty){
				homeTeamIcon.sprite = Resources.Load<Sprite>("Logos/" + "default_icon");
			}else{
				OpenGalleryPlugin opl = GameObject.FindWithTag(Tags.ImageLoader).GetComponent<OpenGalleryPlugin>();
				opl.LoadImageFromFile(Application.persistentDataPath + myTeam.iconPath, homeTeamIcon);
			}
		}
	}
	
	/// <summary>
	/// Sums speed, stamina, attack and defense over every player node; e.g. a single player with 5,
	/// 6, 7 and 8 gives 26.
	/// </summary>
	private float CalculateAITeamStrength(string league, string aiTeamName)
	{
		float aiTeamStrength = 0;
		TextAsset file = Resources.Load("Teams/" + league + "/" + aiTeamName) as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(new StringReader(file.text));
		// Uses the document's second top-level child node as the team root.
		XmlNodeList players = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
		foreach(XmlNode node in players)
		{
			float speed = float.Parse(node.Attributes["speed"].Value);
			float stamina = float.Parse(node.Attributes["stamina"].Value);
			float attack = float.Parse(node.Attributes["attack"].Value);
			float defense = float.Parse(node.Attributes["defense"].Value);
			
			aiTeamStrength += attack+defense+speed+stamina;
		}
		
		return aiTeamStrength;
	}
	
	private void RateMatchDifficulty(float playerTeamStrength, float aiTeamStrength)
	{
		// A gap of at least 2 in the player's favour is Easy and one of at most -2 is Hard; e.g.
		// 30 vs 29 gives 1, so Challenging.
		float difference = playerTeamStrength - aiTeamStrength;
		if(difference >= 2.0f)
		{
			matchRating.color = new Color(0f, 128f/255f, 13f/255f, 1f);
			matchRating.text = "Easy";
		}
		else
		if(difference <= -2.0f)
		{
			matchRating.color = Color.red;
			matchRating.text = "Hard!!!";
		}
		else
		{
			matchRating.color = new Color(1f, 99f/255f, 0f, 1f);
			matchRating.text = "Challenging!";
		}
	}
}
