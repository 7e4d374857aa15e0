/*
 * Fills the start panel's League button, the league-select panel and the league panel with its
 * fixtures and table pages, then builds the unlock dialog on the canvas. The two pages are driven
 * by a TabbedPanelToggleControl stored on sm, and each tab switches its page before asking that
 * page's control to load. Row templates live under an inactive Prefabs object, out of view.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.MainScene;

namespace Host
{
	/// <summary>The start panel's League button, the league-select buttons, the league panel with its fixtures and table tabs and their row templates, and the league-unlock dialog, wired as the scene wires them.</summary>
	public static class LeagueScene
	{
		static readonly string[] levels = { "Local", "State", "Continental", "International" };

		public static void Build(ScreenManager sm, Transform canvas)
		{
			var league = MakeButton("League", sm.startScnAnimator.transform, "League");
			league.onClick.AddListener(league.gameObject.AddComponent<PlayLeague>().OnClick);

			var select = sm.leagueSelectAnimator.transform;
			for (int i = 0; i < levels.Length; i++)
			{
				// Buttons get empty captions, and leagueLevel is one-based: Local is 1 and
				// International is 4.
				var button = MakeButton(levels[i], select, "");
				var level = button.gameObject.AddComponent<LeagueSelectButton>();
				level.leagueLevel = i + 1;
				button.onClick.AddListener(level.OnClick);
			}
			MakeButton("Back", select, "Back", sm.ShowMainMenu);

			// The two pages lie over a background; the last one is drawn on top, the fixtures at first.
			var panel = sm.leaguePAnimator.transform;
			var prefabs = Make("Prefabs", null, false).transform;
			var week = Label("Week", panel);
			// Children are added as Background, then LeagueTable, then Fixtures, so Fixtures is
			// last and on top at first.
			var pages = Make("Pages", panel).transform;
			Make("Background", pages).AddComponent<Image>();
			var stats = sm.leagueStatsControl = Make("LeagueTable", pages).AddComponent<LeagueStatsControl>();
			Label("Heading", stats.transform, "League table");
			// The week label sits on the panel, outside the pages, so it stays in view on both
			// tabs.
			stats.weekIndicator = week;
			stats.leagueTable = (RectTransform)Make("Rows", stats.transform).transform;
			stats.rollover = new AudioClip { name = "rollover" };
			stats.rowTemplate = TableRow(prefabs);
			var fixtures = Make("Fixtures", pages).AddComponent<LeagueFixturesControl>();
			Label("Heading", fixtures.transform, "This week's fixtures");
			fixtures.fixturesTable = (RectTransform)Make("Rows", fixtures.transform).transform;
			// Both pages share the one rollover clip made for the table.
			fixtures.rollover = stats.rollover;
			var fixture = Make("Fixture", prefabs).AddComponent<FixtureMatchup>();
			fixture.team1 = Label("Home", fixture.transform);
			fixture.team2 = Label("Away", fixture.transform);
			fixtures.rowTemplate = fixture.gameObject;
			// When there are no fixtures, the template is a single Label rather than a
			// FixtureMatchup row.
			fixtures.noFixturesTemplate = Label("NoFixtures", prefabs, "The season is over: no fixtures this week.").gameObject;

			var tabs = sm.leaguePanel = panel.gameObject.AddComponent<TabbedPanelToggleControl>();
			tabs.panel1 = (RectTransform)fixtures.transform;
			tabs.panel2 = (RectTransform)stats.transform;
			// Each tab shows its page first and then loads it, so switching tabs reloads that
			// page.
			tabs.tab1 = MakeButton("FixturesTab", panel, "Fixtures", () => { tabs.ShowPanel1(); fixtures.LoadPanel(); }).gameObject.AddComponent<Image>();
			tabs.tab2 = MakeButton("TableTab", panel, "Table", () => { tabs.ShowPanel2(); stats.LoadPanel(); }).gameObject.AddComponent<Image>();
			// The Play button carries DisableOnLeagueOver beside its listener.
			MakeButton("Play", panel, "Play", sm.ShowMatchIntro).gameObject.AddComponent<DisableOnLeagueOver>();
			MakeButton("Back", panel, "Back", sm.ShowLeagueSelectPanel);

			BuildUnlockDialog(canvas);
		}

		/// <summary>A row of the table; a count of zero keeps the template's 0.</summary>
		static GameObject TableRow(Transform prefabs)
		{
			var row = Make("LeagueRow", prefabs).AddComponent<LeagueRow>();
			// Pos and Team start empty; only the counts start at "0".
			row.sN = Label("Pos", row.transform);
			row.teamName = Label("Team", row.transform);
			row.gamesPlayed = Label("P", row.transform, "0");
			row.wins = Label("W", row.transform, "0");
			row.draw = Label("D", row.transform, "0");
			row.losses = Label("L", row.transform, "0");
			row.goalDifference = Label("GD", row.transform, "0");
			row.totalPoints = Label("Pts", row.transform, "0");
			return row.gameObject;
		}

		static void BuildUnlockDialog(Transform canvas)
		{
			var go = Dialog("LeagueUnlockDialog", canvas);
			var dialog = go.AddComponent<LeagueUnlockDialog>();
			dialog.title = Label("Title", go.transform);
			dialog.message = Label("Message", go.transform);
			dialog.art = Make("Trophy", go.transform).AddComponent<Image>();
			// The OK button gets a DialogButtonControl but no listener here; only Close is wired
			// to Dismiss.
			dialog.okButton = MakeButton("OK", go.transform, "OK").gameObject.AddComponent<DialogButtonControl>();
			MakeButton("Close", go.transform, "X", dialog.Dismiss);
		}
	}
}
