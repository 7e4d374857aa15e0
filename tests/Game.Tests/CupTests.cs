/*
 * Drives the Cup competition through the Play harness, where clicks and waits go to the running
 * game and "show" returns a text dump of panels for the asserts to search. Each test reads
 * TournamentManager.tournament on the GameManager object for contenders and results. Most call
 * MoveToNextContender directly to record a played match, and seed Unity's random generator where
 * the draw matters. The five-match run is checked for opponent order, its end on a loss, draw or
 * final win, its state after a restart, and the side each match is played on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CupTests
	{
		static TournamentManager Cup { get { return Play.Find<TournamentManager>("GameManager"); } }

		[Fact]
		public void TheCupDrawsTheLeaguesTeamsAndItsIntroNamesTheNextOpponentEvenAfterAnotherMatch()
		{
			using (var play = new Play())
			{
				UnityEngine.Random.InitState(1);
				string shown = play.Do("click Cup", "wait 1", "show TournamentPanel");
				var contenders = Cup.tournament.contenders.ToList();
				// Both sides are sorted before comparing, so the cup must hold exactly the teams
				// of the first entry of GameManager.teams, drawn in any order.
				Assert.Equal(GameManager.teams[0].OrderBy(t => t), contenders.OrderBy(t => t));
				Assert.Contains("Contender: \"" + contenders[0] + "\"\n  Progress: \"Match 1 of 5\"\n  Play: (Play)", shown);

				// An exhibition in between picks its own opponent; the cup goes on with its own.
				play.Do("click TournamentPanel/Back", "wait 1", "click Exhibition", "wait 1");
				// The exhibition stores its own opponent under the "AI" key, and with seed 1 that
				// opponent differs from the cup's first contender. The intro below, still naming
				// contenders[0], shows the cup keeps its own opponent.
				Assert.NotEqual(contenders[0], PlayerPrefs.GetString("AI"));
				Play.Find<GameManager>("GameManager").BackToMainMenu(false);
				shown = play.Do("wait 1", "click Cup", "wait 1", "click TournamentPanel/Play", "wait 1", "show MatchIntroPanel");
				// Reopening the panel must not redraw: the contender sequence is the same as
				// before the exhibition.
				Assert.Equal(contenders, Cup.tournament.contenders);
				Assert.Contains("MatchType: \"Tournament\"\n  HomeTeam: \"Home Team\"\n  AwayTeam: \"" + contenders[0] + "\"", shown);
			}
		}

		[Fact]
		public void AWinMovesOnToTheNextOpponentAndALossOrADrawEndsTheCup()
		{
			using (var play = new Play())
			{
				UnityEngine.Random.InitState(5);
				play.Do("click Cup", "wait 1");
				var contenders = Cup.tournament.contenders;
				// Records a won first match, 2 scored and 1 conceded: progress goes from "Match 1
				// of 5" to "Match 2 of 5" and the second contender comes up.
				Cup.MoveToNextContender(2, 1);
				Assert.Contains("Contender: \"" + contenders[1] + "\"\n  Progress: \"Match 2 of 5\"", play.Do("show TournamentPanel"));

				play.Do("click TournamentPanel/Play", "wait 1", "click MatchIntroPanel/Play", "wait 4");
				MatchTests.PlayToFullTime(play);
				play.Do("wait 30");
				// The played match may end either way, so the pattern accepts the loss message
				// naming the opponent or the draw message; both must end the cup.
				Assert.Matches("SubText: \"(" + contenders[1] + " Wins!!! You need to try harder|It's a draw!!! you need a win to get to the next round)\"", play.Do("show SubText"));
				Assert.Contains("Progress: \"Out of the cup\"\n  Play: (not interactable: Play)", play.Do("click Done", "wait 1", "show TournamentPanel"));

				// Leaving and reopening after the cup has ended starts a fresh run at match 1.
				Assert.Contains("Progress: \"Match 1 of 5\"", play.Do("click TournamentPanel/Back", "wait 1", "click Cup", "wait 1", "show TournamentPanel"));
			}
		}

		[Fact]
		public void BeatingTheLastOpponentWinsTheCupAndItsTrophy()
		{
			using (var play = new Play())
			{
				play.Do("click Cup", "wait 1");
				// Five 1-0 wins clear all five contenders, and the last one awards the only trophy
				// the team then holds.
				for (int i = 0; i < 5; i++) Cup.MoveToNextContender(1, 0);
				var trophy = Singleton<MyTeam>.Instance.trophys.Single();
				// The cup trophy is level 1 with 0.5 points, which the trophy bar then shows as
				// 50%.
				Assert.Equal(("Local Cup", TROPYTYPE.TOURNAMENT, 1, 0.5f), (trophy.name, trophy.tropyType, trophy.leagueLevel, trophy.points));
				string shown = play.Do("wait 1", "show");
				Assert.Contains("Progress: \"Cup won!\"\n  Play: (not interactable: Play)", shown);
				Assert.Contains("TrophyBar: 50%", shown);

				Assert.Contains("Progress: \"Match 1 of 5\"", play.Do("click TournamentPanel/Back", "wait 1", "click Cup", "wait 1", "show TournamentPanel"));
			}
		}

		[Fact]
		public void AHalfPlayedCupGoesOnAfterARestartWithItsSecondHalfPlayedAway()
		{
			using (var play = new Play())
			{
				play.Do("click Cup", "wait 1");
				var contenders = Cup.tournament.contenders;
				// Three 2-0 wins finish the first half; the restart below must reload this
				// progress from saved data.
				for (int i = 0; i < 3; i++) Cup.MoveToNextContender(2, 0);

				play.game.Restart();
				string shown = play.Do("wait 1", "click Cup", "wait 1", "show TournamentPanel");
				Assert.Contains("Contender: \"" + contenders[3] + "\"\n  Progress: \"Match 4 of 5\"", shown);
				var first = Cup.tournament.matchResults[0];
				// The first result was saved with the player as home team: Home Team 2,
				// contenders[0] 0.
				Assert.Equal(("Home Team", 2, contenders[0], 0), (first.homeTeam, first.homeScore, first.awayTeam, first.awayScore));

				shown = play.Do("click TournamentPanel/Play", "wait 1", "show MatchIntroPanel");
				// From the fourth match the contender is at home and the player away, and the
				// loaded match agrees with playerIsHome false.
				Assert.Contains("HomeTeam: \"" + contenders[3] + "\"\n  AwayTeam: \"Home Team\"", shown);
				play.Do("click MatchIntroPanel/Play", "wait 3.5");
				Assert.False(Play.Find<GameController>("GameController").playerIsHome);
			}
		}

		[Fact]
		public void EachMatchLoadsOnTheSideItsIntroShowsWhateverTheOtherCompetitionsRound()
		{
			using (var play = new Play())
			{
				var lm = Play.Find<LeagueManager>("GameManager");
				play.Do("click League", "wait 1", "click Local", "wait 1");
				// Five saved league weeks end the league's first round, after which league
				// fixtures put the player away; the cup's first match must still load with the
				// player at home.
				for (int week = 0; week < 5; week++) lm.SaveMatchResults(1, 0, true);
				Assert.True(lm.leagues[0].isFirstRoundOfMatchesOver());
				Play.Find<GameManager>("GameManager").BackToMainMenu(false);
				play.Do("wait 1", "click Cup", "wait 1", "click TournamentPanel/Play", "wait 1", "click MatchIntroPanel/Play", "wait 3.5");
				Assert.True(Play.Find<GameController>("GameController").playerIsHome);
			}
			using (var play = new Play())
			{
				play.Do("click Cup", "wait 1");
				// The reverse case: three cup wins end the cup's first round, yet the league's
				// first week still shows and loads the player at home.
				for (int i = 0; i < 3; i++) Cup.MoveToNextContender(2, 0);
				Assert.True(Cup.tournament.isFirstRoundOfMatchesOver());
				Play.Find<GameManager>("GameManager").BackToMainMenu(false);
				string intro = play.Do("wait 1", "click League", "wait 1", "click Local", "wait 1", "click LeaguePanel/Play", "wait 1", "show MatchIntroPanel");
				Assert.Contains("HomeTeam: \"Home Team\"", intro);
				play.Do("click MatchIntroPanel/Play", "wait 3.5");
				Assert.True(Play.Find<GameController>("GameController").playerIsHome);
			}
		}
	}
}
