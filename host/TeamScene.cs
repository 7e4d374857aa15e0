/*
 * Builds the team screen on ScreenManager's objects. A TabbedPanelToggleControl on the team panel,
 * also stored as sm.teamPanel, switches between a player card and a team stats page made under
 * Pages. The card ties a name input, a skill radar, kit images, five player toggles in one
 * ToggleGroup and a three-by-four grid of training buttons to its PlayerPaneController. A separate
 * colour picker panel edits five kit parts, with a hex field kept in step through Hex and Byte.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ColorPicker;

namespace Host
{
	/// <summary>The team panel (the squad's cards, the team's statistics), the kit colour picker and the leaderboard's back button, wired as the scene wires them.</summary>
	public static class TeamScene
	{
		/// <summary>
		/// Order matters: column i of the training grid and the attack, defense, speed and stamina
		/// fields set below follow this order, and the lowercased name is the postfix the card
		/// receives.
		/// </summary>
		static readonly string[] skills = { "Attack", "Defense", "Speed", "Stamina" };
		/// <summary>
		/// One toggle is made per entry, and the entry is also that toggle's label text and name.
		/// </summary>
		static readonly string[] kitParts = { "TShirt1", "TShirt2", "Pants", "Socks", "Boots" };

		public static void Build(ScreenManager sm)
		{
			var panel = sm.teamAnimator.transform;
			var tabs = sm.teamPanel = panel.gameObject.AddComponent<TabbedPanelToggleControl>();
			var pages = MainScene.Make("Pages", panel).transform;
			var players = BuildPlayerPanel(pages);
			var stats = BuildStatsPanel(pages);
			tabs.panel1 = (RectTransform)players.transform;
			tabs.panel2 = (RectTransform)stats.transform;
			tabs.tab1 = MainScene.MakeButton("PlayersTab", panel, "Players", tabs.ShowPanel1).gameObject.AddComponent<Image>();
			// LoadPanel is called on every press of this tab, after ShowPanel2, not once at build
			// time.
			tabs.tab2 = MainScene.MakeButton("StatsTab", panel, "Team Stats", () => { tabs.ShowPanel2(); stats.LoadPanel(); }).gameObject.AddComponent<Image>();
			BackButton(panel);
			BackButton(sm.leaderboardAnimator.transform);
			BuildColorPicker(sm);
		}

		static void BackButton(Transform panel)
		{
			var back = MainScene.MakeButton("Back", panel, "Back");
			back.onClick.AddListener(back.gameObject.AddComponent<HandleBackPressFromTeamAndLB>().OnClick);
		}

		static PlayerPaneController BuildPlayerPanel(Transform pages)
		{
			var card = MainScene.Make("PlayerPanel", pages).transform;
			var ppc = card.gameObject.AddComponent<PlayerPaneController>();
			ppc.playerNameInput = MainScene.Make("PlayerNameInput", card).AddComponent<InputField>();
			var nameControl = ppc.playerNameInput.gameObject.AddComponent<PlayerNameInputControl>();
			// The name control gets the card so that its OnEditted, hooked to end of edit, can
			// reach it; the Edit button's component below is given the same input field.
			nameControl.ppc = ppc;
			ppc.playerNameInput.onEndEdit.AddListener(nameControl.OnEditted);
			var edit = MainScene.MakeButton("EditPlayerName", card, "Edit");
			var editName = edit.gameObject.AddComponent<EditPlayerName>();
			editName.playerNameInput = ppc.playerNameInput;
			edit.onClick.AddListener(editName.OnClick);
			ppc.PlayerPos = MainScene.Label("Position", card);
			ppc.playerSkills = new[] { MainScene.Make("Skills", card).AddComponent<RadarPolygon>() };
			MainScene.MakeButton("Left", card, "<", ppc.OnLeftButtonPressed);
			MainScene.MakeButton("Right", card, ">", ppc.OnRightButtonPressed);
			ppc.shirtStripe1 = MainScene.Make("ShirtStripe1", card).AddComponent<Image>();
			ppc.shirtStripe2 = MainScene.Make("ShirtStripe2", card).AddComponent<Image>();
			ppc.shorts = MainScene.Make("Shorts", card).AddComponent<Image>();

			var group = MainScene.Make("PlayerToggles", card).AddComponent<ToggleGroup>();
			var toggleControl = group.gameObject.AddComponent<PlayerToggleControl>();
			ppc.playerToggles = new Toggle[5];
			// Five toggles, fixed: named Player1 to Player5, labelled 1 to 5, with index 0 to 4 on
			// their PlayerSelectToggle.
			for (int i = 0; i < 5; i++)
			{
				var toggle = ppc.playerToggles[i] = MainScene.Make("Player" + (i + 1), group.transform).AddComponent<Toggle>();
				toggle.group = group;
				var select = toggle.gameObject.AddComponent<PlayerSelectToggle>();
				select.toggle = toggle;
				select.label = MainScene.Label("Label", toggle.transform, (i + 1).ToString());
				select.ppc = ppc;
				select.index = i;
				// Two listeners per toggle, added in this order: the group control is told which
				// toggle changed, ignoring the bool, then the toggle's own PlayerSelectToggle gets
				// the bool.
				toggle.onValueChanged.AddListener(on => toggleControl.NotifyToggleOn(toggle));
				toggle.onValueChanged.AddListener(select.isToggled);
			}

			// The training buttons: the card shows or hides them; each passes its skill's postfix to the card.
			var buttons = new GameObject[3, 4];
			// Grid rows are upgrade, complete and use, and columns follow skills; only the
			// complete buttons get a CompleteSkillBtnControl, kept in complete, with a Timer
			// label.
			var complete = new CompleteSkillBtnControl[4];
			for (int i = 0; i < 4; i++)
			{
				// postfix is declared inside the loop, so each lambda captures its own value: for
				// i = 2 all three buttons pass "speed", not the last skill's name.
				string postfix = skills[i].ToLower();
				buttons[0, i] = MainScene.MakeButton(skills[i] + "Upgrade", card, "Upgrade", () => ppc.UpgradePlayerSkill(postfix)).gameObject;
				buttons[1, i] = MainScene.MakeButton(skills[i] + "Complete", card, "Complete", () => ppc.CompletePlayerTraining(postfix)).gameObject;
				complete[i] = buttons[1, i].AddComponent<CompleteSkillBtnControl>();
				complete[i].timer = MainScene.Label("Timer", buttons[1, i].transform);
				buttons[2, i] = MainScene.MakeButton(skills[i] + "Use", card, "Use", () => ppc.UsePlayerTraining(postfix)).gameObject;
			}
			// Column index maps to field by the skills order: 0 attack, 1 defense, 2 speed, 3
			// stamina.
			ppc.attackUpgradeBtn = buttons[0, 0]; ppc.defenseUpgradeBtn = buttons[0, 1]; ppc.speedUpgradeBtn = buttons[0, 2]; ppc.staminaUpgradeBtn = buttons[0, 3];
			ppc.attackCompleteBtn = complete[0]; ppc.defenseCompleteBtn = complete[1]; ppc.speedCompleteBtn = complete[2]; ppc.staminaCompleteBtn = complete[3];
			ppc.attackUseBtn = buttons[2, 0]; ppc.defenseUseBtn = buttons[2, 1]; ppc.speedUseBtn = buttons[2, 2]; ppc.staminaUseBtn = buttons[2, 3];
			return ppc;
		}

		static TeamPanelController BuildStatsPanel(Transform pages)
		{
			var page = MainScene.Make("TeamStatsPanel", pages).transform;
			var stats = page.gameObject.AddComponent<TeamPanelController>();
			stats.teamNameInput = MainScene.Make("TeamNameInput", page).AddComponent<InputField>();
			stats.teamNameInput.onEndEdit.AddListener(stats.teamNameInput.gameObject.AddComponent<TeamNameInputControl>().OnEditted);
			var edit = MainScene.MakeButton("EditTeamName", page, "Edit");
			var editName = edit.gameObject.AddComponent<EditTeamNameBtn>();
			editName.teamNameInput = stats.teamNameInput;
			edit.onClick.AddListener(editName.OnClick);
			var colours = MainScene.MakeButton("EditColours", page, "Team Colours");
			colours.onClick.AddListener(colours.gameObject.AddComponent<EditTeamColours>().OnClick);
			stats.teamIcon = MainScene.Make("TeamIcon", page).AddComponent<Image>();
			stats.statsPanel = (RectTransform)MainScene.Make("Rows", page).transform;

			// The row prefab: kept out of the scene, copied for each row.
			var row = MainScene.Make("TeamStatsRow", MainScene.Make("Prefabs", null, false).transform).AddComponent<TeamStatsRow>();
			row.stat = MainScene.Label("Stat", row.transform);
			row.count = MainScene.Label("Count", row.transform);
			stats.teamStatsRow = row.gameObject;
			return stats;
		}

		static void BuildColorPicker(ScreenManager sm)
		{
			var panel = sm.colorPickerAnimator.transform;
			var tcp = panel.gameObject.AddComponent<TeamColorPicker>();
			var picker = tcp.colorPicker = MainScene.Make("ColorPicker", panel).AddComponent<ColorPickerControl>();
			// The picker's hex field: it shows the picked colour, and a colour typed in is picked.
			var hex = MainScene.Make("Hex", picker.transform).AddComponent<InputField>();
			// The field starts at the picker's current colour, and every change the picker reports
			// rewrites it.
			hex.text = Hex(picker.CurrentColor);
			picker.onValueChanged.AddListener(c => hex.text = Hex(c));
			// Typed text must start with six hex digits RRGGBB and no leading #: "FF8000" gives r
			// 1, g 128/255 (about 0.502), b 0, with alpha 1. Fewer than six characters make
			// Substring throw, and a non-hex character makes int.Parse throw.
			hex.onEndEdit.AddListener(s => picker.CurrentColor = new Color(Byte(s, 0), Byte(s, 2), Byte(s, 4)));

			var group = MainScene.Make("KitParts", panel).AddComponent<ToggleGroup>();
			tcp.teamColorToggles = new TeamColorToggle[kitParts.Length];
			for (int i = 0; i < kitParts.Length; i++)
			{
				var toggle = MainScene.Make(kitParts[i], group.transform).AddComponent<Toggle>();
				toggle.group = group;
				var part = tcp.teamColorToggles[i] = toggle.gameObject.AddComponent<TeamColorToggle>();
				part.toggle = toggle;
				part.label = MainScene.Label("Label", toggle.transform, kitParts[i]);
				part.tcp = tcp;
				part.name = kitParts[i];
				part.refImage = MainScene.Make("Swatch", toggle.transform).AddComponent<Image>();
				toggle.onValueChanged.AddListener(part.isToggled);
			}
			MainScene.MakeButton("Save", panel, "Save", tcp.SaveChanges);
			MainScene.MakeButton("Back", panel, "Back", sm.OpenPreviousPanel);
		}

		static string Hex(Color c)
		{
			// Each channel is scaled by 255, rounded and written as two uppercase hex digits, and
			// alpha is dropped: (1, 0.5, 0) gives 255, 128 and 0, so "FF8000".
			return Mathf.RoundToInt(c.r * 255).ToString("X2") + Mathf.RoundToInt(c.g * 255).ToString("X2") + Mathf.RoundToInt(c.b * 255).ToString("X2");
		}

		static float Byte(string hex, int at)
		{
			// Reads two hex characters starting at at, in either case, and scales them to 0..1:
			// "80" gives 128 / 255, about 0.502.
			return int.Parse(hex.Substring(at, 2), NumberStyles.HexNumber) / 255f;
		}
	}
}
