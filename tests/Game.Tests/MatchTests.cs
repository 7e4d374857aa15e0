/*
 * Drives whole exhibition matches through the Play host. Each test issues command strings such as
 * click, wait, show, joystick, pass and shoot, then checks game components found by object name
 * and the text that "show" returns. KickOff seeds Unity's random generator before its clicks, so
 * tests that use the same seed see the same match. PlayToFullTime and PlayToFullTimeTackling poll
 * GameManager.state between waits until MATCH_OVER, with an iteration cap so a match that never
 * ends cannot loop forever. Controller and Manager look their objects up again on every read
 * instead of caching them.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MatchTests
	{
		static GameController Controller { get { return Play.Find<GameController>("GameController"); } }
		static GameManager Manager { get { return Play.Find<GameManager>("GameManager"); } }

		/// <summary>From the start panel to kick-off of an exhibition.</summary>
		static void KickOff(Play play, int seed)
		{
			// Seeding before the clicks makes the match's random choices repeat for a given seed.
			// The same click-and-wait sequence reaches PLAYING in the first exhibition test.
			UnityEngine.Random.InitState(seed);
			play.Do("click Exhibition", "wait 1", "click Play", "wait 3.5");
		}

		/// <summary>Runs the match until the final whistle (goals stop the clock, so it takes a while), and a second at most after it.</summary>
		public static void PlayToFullTime(Play play)
		{
			// The cap of 600 one-second waits bounds the loop at ten simulated minutes. The state
			// is checked before each wait, so the loop ends within one wait of the whistle.
			for (int i = 0; i < 600 && Manager.state != InGameState.MATCH_OVER; i++) play.Do("wait 1");
		}

		/// <summary>The same, tapping pass (a tackle without the ball) every half second.</summary>
		public static void PlayToFullTimeTackling(Play play)
		{
			// 1200 half-second steps give the same ten-minute bound. Each step also sends "pass",
			// which acts as a tackle when the user's player lacks the ball.
			for (int i = 0; i < 1200 && Manager.state != InGameState.MATCH_OVER; i++) play.Do("wait 0.5", "pass");
		}

		[Fact]
		public void AnExhibitionShowsTheIntroSpendsOneEnergyAndKicksOff()
		{
			using (var play = new Play())
			{
				string intro = play.Do("click Exhibition", "wait 1", "show");
				Assert.StartsWith("open: MatchIntroPanel", intro);
				Assert.Contains("MatchType: \"Exhibition\"", intro);
				Assert.Contains("HomeTeam: \"Home Team\"", intro);
				// The AI team name kept in PlayerPrefs must occur in GameManager.teams[0] and must
				// also be shown as the intro's away team.
				Assert.Contains(PlayerPrefs.GetString("AI"), GameManager.teams[0]);
				Assert.Contains("AwayTeam: \"" + PlayerPrefs.GetString("AI") + "\"", intro);
				Assert.Matches("Rating: \"(Easy|Challenging!|Hard!!!)\"", intro);

				play.Do("click Play", "wait 3.5");
				// ReduceEnergy(5) empties the energy in the no-energy test, so a fresh game starts
				// at 5 and one kick-off leaves 4.
				Assert.Equal(4, Play.Find<EnergyResourceManager>("GameManager").energy);
				Assert.Equal(InGameState.PLAYING, Manager.state);
				// The HUD shows the away side by a three-capital-letter short name.
				Assert.Matches("AwayTeamName: \"[A-Z]{3}\"", play.Do("show GameHUD"));
			}
		}

		[Fact]
		public void LeftAloneAMatchRunsToFullTimeAndOpensTheMatchOverPanel()
		{
			using (var play = new Play())
			{
				KickOff(play, 2);
				var controller = Controller;
				// After the other side's goal, the restart ends its scorer's celebration.
				for (int i = 0; i < 600 && (controller.score_away == 0 || Manager.state != InGameState.PLAYING); i++) play.Do("wait 0.5");
				// The loop above waits up to 600 half-seconds for an away goal followed by a
				// return to PLAYING. By then awayTeam[4] must no longer be in CELEBRATION.
				Assert.NotEqual(SS_Player.Player_State.CELEBRATION, controller.awayTeam[4].GetComponent<SS_Player>().state);
				PlayToFullTime(play);
				// MatchStats is counted from the home side. goalsScored follows score_home and
				// goalConceded follows score_away, and the same two scores are saved as ScoreLocal
				// and ScoreVisit.
				var stats = Play.Find<MatchStats>("GameController");
				Assert.True(controller.score_away > 0);
				Assert.Equal(controller.score_away, stats.goalConceded);
				Assert.Equal(controller.score_home, stats.goalsScored);
				Assert.Equal(controller.score_away, PlayerPrefs.GetInt("ScoreVisit"));
				Assert.Equal(controller.score_home, PlayerPrefs.GetInt("ScoreLocal"));
				// A clock past 45 minutes shows the match ran its length rather than the loop
				// stopping at its cap.
				Assert.True(controller.gameClock.minutes > 45);
				Assert.Equal(InGameState.MATCH_OVER, Manager.state);

				// A ball rolling over the line after the whistle scores nothing and restarts nothing.
				int conceded = controller.score_away;
				// The ball is freed from its owner and sent towards z = -19 at 10 units per
				// second, so half a second of physics carries it over that line.
				controller.Ball.NullBallOwner();
				controller.Ball.transform.position = new Vector3(0, 0.5f, -19);
				controller.Ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -10);
				play.Do("wait 0.5");
				Assert.Equal(conceded, controller.score_away);
				Assert.Equal(InGameState.MATCH_OVER, Manager.state);
				string shown = play.Do("show");
				Assert.StartsWith("open: MatchOverPanel", shown);
				// The score line puts the home score first, and the home side has scored nothing
				// in this seeded match.
				Assert.Contains("ScoreLine: \"0-" + controller.score_away + "\"", shown);
			}
		}

		[Fact]
		public void ThePlayerMovesPassesShootsAndTackles()
		{
			using (var play = new Play())
			{
				KickOff(play, 2);
				var ball = Controller.Ball;
				var striker = HostGame.Find("Home5");
				// Setting ball.owner directly hands Home5 the ball without playing for it.
				ball.owner = striker;
				// "shoot 0.1" puts the owner into SHOOTING. Half a second later the ball has no
				// owner and moves faster than 1 unit per second.
				play.Do("shoot 0.1");
				Assert.Equal(SS_Player.Player_State.SHOOTING, striker.GetComponent<SS_Player>().state);
				play.Do("wait 0.5");
				Assert.Null(ball.owner);
				Assert.True(ball.GetComponent<Rigidbody>().velocity.magnitude > 1);

				play.Do("wait 1");
				ball.owner = striker;
				float x = striker.transform.position.x;
				// Holding the joystick right for one second must move the owner more than one unit
				// along +x, while the user's control (inputPlayer) stays on him.
				play.Do("joystick 1 0", "wait 1", "joystick 0 0");
				Assert.True(striker.transform.position.x > x + 1);
				Assert.Equal(striker, ball.inputPlayer);

				// A pass moves both the ball and the user's control away from the striker.
				play.Do("pass", "wait 0.5");
				Assert.NotEqual(striker, ball.inputPlayer);
				Assert.NotEqual(striker, ball.owner);

				// The user now controls the pass receiver. With the ball given to Away1, the same
				// pass button makes that player tackle.
				var tackler = ball.inputPlayer.GetComponent<SS_Player>();
				ball.owner = HostGame.Find("Away1");
				play.Do("pass", "wait 0.1");
				Assert.Equal(SS_Player.Player_State.TACKLE, tackler.state);

				// The other team's pass leaves the user steering their own player.
				play.Do("wait 2");
				// An away pass in flight is made by clearing the owner, setting isPassing and
				// aiming at Away2. Within 0.1 s inputPlayer must still be a home-team player.
				ball.owner = null;
				ball.isPassing = true;
				ball.passingDest = HostGame.Find("Away2").transform;
				play.Do("wait 0.1");
				Assert.Equal(Tags.HomeTeam, ball.inputPlayer.tag);
			}
		}

		[Fact]
		public void WithNoEnergyLeftPlayStartsNothing()
		{
			using (var play = new Play())
			{
				// Taking 5 energy leaves none, so Play opens the tired dialog over the intro and
				// no GameController ever appears.
				Play.Find<EnergyResourceManager>("GameManager").ReduceEnergy(5);
				string shown = play.Do("click Exhibition", "wait 1", "click Play", "wait 2", "show");
				Assert.StartsWith("open: MatchIntroPanel, PopUpDialog", shown);
				Assert.Contains("Title: \"Your players are tired...\"", shown);
				Assert.Null(GameObject.FindWithTag(Tags.GameController));
			}
		}

		[Fact]
		public void PausingStopsTimeResumingRunsItAndLeavingResetsTheGame()
		{
			using (var play = new Play())
			{
				KickOff(play, 2);
				var clock = Controller.gameClock;
				// Pause sets Time.timeScale to 0. The clock read one second later must not move
				// during the next two seconds of waiting.
				play.Do("click Pause", "wait 1");
				Assert.Equal(0f, Time.timeScale);
				// Clock times are compared in total seconds, minutes * 60 + seconds; for example,
				// 1:05 is 65.
				int seconds = clock.minutes * 60 + clock.seconds;
				Assert.StartsWith("open: PauseMenu", play.Do("wait 2", "show"));
				Assert.Equal(seconds, clock.minutes * 60 + clock.seconds);

				play.Do("click Resume", "wait 1");
				Assert.Equal(1f, Time.timeScale);
				Assert.True(clock.minutes * 60 + clock.seconds > seconds);

				// A resume right after the pause leaves time running.
				play.Do("click Pause", "click Resume", "wait 1");
				Assert.Equal(1f, Time.timeScale);

				// Exit from the pause menu must restore timeScale to 1, reset the saved away score
				// to 0, remove the GameController and return to StartPanel.
				play.Do("click Pause", "wait 1", "click Exit", "wait 1");
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(0, PlayerPrefs.GetInt("ScoreVisit"));
				Assert.Null(GameObject.FindWithTag(Tags.GameController));
				Assert.StartsWith("open: StartPanel", play.Do("show"));
			}
		}
	}
}
