using UnityEngine;
using static Host.MainScene;

namespace Host
{
	/// <summary>The start panel's Cup button and the cup panel: the next contender, the cup's progress, Play (to the match intro) and Back.</summary>
	public static class CupScene
	{
		public static void Build(ScreenManager sm, Transform start)
		{
			var tm = sm.GetComponent<TournamentManager>();
			var panel = sm.tournamentPAnimator.transform;
			tm.contenderText = Label("Contender", panel);
			tm.progressText = Label("Progress", panel);
			tm.playButton = MakeButton("Play", panel, "Play", tm.PlayNextMatch);
			MakeButton("Back", panel, "Back", () => sm.GetComponent<GameManager>().BackToMainMenu(false));
			var cup = MakeButton("Cup", start, "Cup");
			cup.onClick.AddListener(cup.gameObject.AddComponent<PlayTournament>().OnClick);
		}
	}
}
