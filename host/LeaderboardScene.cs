/*
 * Adds the leaderboard button to the start panel and fills the leaderboard panel's
 * LeaderboardController. It builds one toggle per league and one per time range, each set in its
 * own ToggleGroup, then the rank label, the rows container, the page buttons and an inactive row
 * template. It also gives the controller to the match-over panel's MatchOverPanelControl, so it
 * runs after MatchOverScene.Build in MainScene.Build.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.MainScene;

namespace Host
{
	/// <summary>The main menu's leaderboard button and the leaderboard panel: a toggle for each league's board, the day, week and month toggles, the player's rank, the rows and the page buttons.</summary>
	public static class LeaderboardScene
	{
		static readonly string[] leagues = { "Local", "State", "Continental", "International" };
		static readonly string[] ranges = { "Daily", "Weekly", "Monthly" };

		public static void Build(ScreenManager sm)
		{
			var button = MakeButton("Leaderboards", sm.startScnAnimator.transform, "Leaderboards");
			button.onClick.AddListener(button.gameObject.AddComponent<LBButtonControl>().OnClick);

			var panel = sm.leaderboardAnimator.transform;
			var lbc = panel.gameObject.AddComponent<LeaderboardController>();
			sm.matchOverAnimator.GetComponent<MatchOverPanelControl>().lbc = lbc;

			var leagueGroup = Make("Leagues", panel).AddComponent<ToggleGroup>();
			lbc.leaderboardToggles = new LBLeagueToggle[leagues.Length];
			for (int i = 0; i < leagues.Length; i++)
			{
				// Each league toggle reports back to the same controller and carries its league
				// name in lower case as the board id: "Continental" becomes "continental".
				var toggle = lbc.leaderboardToggles[i] = Toggle(leagues[i], leagueGroup).AddComponent<LBLeagueToggle>();
				toggle.toggle = toggle.GetComponent<Toggle>();
				// The label is the "Label" Text that Toggle adds as the first child.
				toggle.label = toggle.GetComponentsInChildren<Text>(true)[0];
				toggle.lbc = lbc;
				toggle.leaderboardId = leagues[i].ToLower();
				toggle.toggle.onValueChanged.AddListener(toggle.isToggled);
			}

			var rangeGroup = Make("Ranges", panel).AddComponent<ToggleGroup>();
			lbc.timeRangeToggles = new LBTimeRangeToggle[ranges.Length];
			for (int i = 0; i < ranges.Length; i++)
			{
				var toggle = lbc.timeRangeToggles[i] = Toggle(ranges[i], rangeGroup).AddComponent<LBTimeRangeToggle>();
				toggle.toggle = toggle.GetComponent<Toggle>();
				toggle.label = toggle.GetComponentsInChildren<Text>(true)[0];
				toggle.lbc = lbc;
				// The range id is the lower-cased name, such as "daily".
				toggle.range = ranges[i].ToLower();
				toggle.toggle.onValueChanged.AddListener(toggle.isToggled);
			}

			lbc.ranking = Label("YourRank", panel);
			lbc.scoreTable = (RectTransform)Make("Rows", panel).transform;
			MakeButton("Prev", panel, "<", lbc.prevScores);
			MakeButton("Next", panel, ">", lbc.nextScores);

			// The row prefab: kept out of the scene, copied for each row.
			var row = Make("LeaderboardRow", Make("Prefabs", null, false).transform).AddComponent<LeaderboardRow>();
			row.sn = Label("Rank", row.transform);
			row.playerName = Label("Name", row.transform);
			row.score = Label("Score", row.transform);
			lbc.rowTemplate = row.gameObject;
		}

		static GameObject Toggle(string name, ToggleGroup group)
		{
			var toggle = Make(name, group.transform).AddComponent<Toggle>();
			// Sharing the group keeps at most one toggle on among a group's toggles.
			toggle.group = group;
			Label("Label", toggle.transform, name);
			return toggle.gameObject;
		}
	}
}
