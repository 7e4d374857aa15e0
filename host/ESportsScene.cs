/*
 * Builds the eSports part of the main scene onto panels that ScreenManager already holds. Build
 * adds the start panel's button and wallet, then fills the tournament list panel and the bracket
 * panel, and finally makes the dialogs on the canvas. Row and message prefabs go under an inactive
 * ESportsTemplates object, so they never show and the controls can copy them. Build must run after
 * the panel animators on sm are set, because every builder takes its parent from them; BuildList
 * also writes sm's ranking tab control and eSports control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Host.MainScene;

namespace Host
{
	/// <summary>The main scene's eSports objects: the menu button and the wallet, the tournament list with its ranking, the bracket, the match intro and the dialogs.</summary>
	public static class ESportsScene
	{
		public static void Build(ScreenManager sm, Transform canvas)
		{
			var start = sm.startScnAnimator.transform;
			var play = MakeButton("ESports", start, "ESports");
			// The PlayESports component goes on the button's own object, and its OnClick becomes
			// the listener, so the handler travels with the button.
			play.onClick.AddListener(play.gameObject.AddComponent<PlayESports>().OnClick);
			Wallet(start);

			// Made inactive, so nothing under it is active in the hierarchy. HostGame.Find and
			// Show look only at active objects and never reach these templates.
			var templates = Make("ESportsTemplates", canvas, false).transform;
			BuildList(sm, templates);
			BuildBracket(sm, templates);
			BuildDialogs(canvas);
		}

		/// <summary>The HUD's credits and tickets.</summary>
		static void Wallet(Transform parent)
		{
			// Wallet is called for both the start panel and the list panel, so each gets its own
			// pair of labels; each manager's balance is the Text on its own object.
			var credits = Label("Credits", parent);
			credits.gameObject.AddComponent<AlvatecCreditsManager>().balance = credits;
			var tickets = Label("Tickets", parent);
			tickets.gameObject.AddComponent<AlvatecTicketsManager>().balance = tickets;
		}

		/// <summary>
		/// Casts the new object's transform for the control fields that take a RectTransform.
		/// </summary>
		static RectTransform Rect(string name, Transform parent) { return (RectTransform)Make(name, parent).transform; }

		/// <summary>The tournament list and the ranking, two tabs of one panel; the list lies on top (sibling 1) at first.</summary>
		static void BuildList(ScreenManager sm, Transform templates)
		{
			var panel = sm.eSportsTListAnimator.transform;
			MakeButton("Back", panel, "Back", sm.ShowMainMenu);
			Wallet(panel);
			var invite = MakeButton("FreeTickets", panel, "Invite Friends");
			invite.onClick.AddListener(invite.gameObject.AddComponent<FreeTicketsControl>().OnClick);
			var tournamentsTab = MakeButton("TournamentsTab", panel, "Tournaments");
			var rankingTab = MakeButton("RankingTab", panel, "Ranking");
			// RankingPage is made before TournamentsPage, so the tournaments page is the later
			// sibling (index 1) and lies on top at first.
			var pages = Make("Pages", panel).transform;
			var rankingPage = Make("RankingPage", pages);
			var tournamentsPage = Make("TournamentsPage", pages);

			// panel1 and tab1 are the tournaments page and tab, panel2 and tab2 the ranking ones;
			// the Images added to the tab buttons are what the control gets as tabs.
			var tabs = panel.gameObject.AddComponent<TabbedPanelToggleControl>();
			tabs.panel1 = (RectTransform)tournamentsPage.transform;
			tabs.panel2 = (RectTransform)rankingPage.transform;
			tabs.tab1 = tournamentsTab.gameObject.AddComponent<Image>();
			tabs.tab2 = rankingTab.gameObject.AddComponent<Image>();
			sm.eTournamentRankingPanel = tabs;

			// The details control sits on the tournaments page. Its default panel holds the
			// loading message, and its table carries the scroll snap.
			var details = tournamentsPage.AddComponent<TournamentDetailsPanelControl>();
			details.panelAnimator = sm.eSportsTListAnimator;
			details.defaultPanel = Rect("Loading", tournamentsPage.transform);
			Label("Message", details.defaultPanel, "Loading tournaments...");
			details.tournamentsTable = Rect("Tournaments", tournamentsPage.transform);
			details.tournamentScrollSnap = details.tournamentsTable.gameObject.AddComponent<HorizontalScrollSnap>();
			details.rowTemplate = TournamentRow(templates);
			var none = Make("NoTournaments", templates);
			none.AddComponent<eTournamentTemplate>().message = Label("Message", none.transform, "There are no tournaments open at this time...");
			details.noTournamentsTemplate = none;

			var ranking = rankingPage.AddComponent<eSportsRankingControl>();
			ranking.panelAnimator = sm.eSportsTListAnimator;
			// The ranking control gets the tournament table's scroll snap, not one of its own.
			ranking.tournamentScrollSnap = details.tournamentScrollSnap;
			ranking.dateIndicator = Label("Date", rankingPage.transform);
			ranking.ranking = Label("YourRank", rankingPage.transform);
			// The day buttons call the ranking control's date methods directly; no other handler
			// runs.
			MakeButton("PrevDay", rankingPage.transform, "<", ranking.FetchScoresOnPrevDate);
			MakeButton("NextDay", rankingPage.transform, ">", ranking.FetchScoresOnNextDate);
			ranking.rankingTable = Rect("Rows", rankingPage.transform);
			var row = Make("RankingRow", templates);
			var rowControl = row.AddComponent<eLeaderboardRow>();
			rowControl.sn = Label("Rank", row.transform);
			rowControl.playerName = Label("Name", row.transform);
			rowControl.score = Label("Score", row.transform);
			// Each text field the row reports gets an Outline that starts disabled.
			foreach (var field in rowControl.getTextFields()) field.gameObject.AddComponent<Outline>().enabled = false;
			ranking.rowTemplate = row;
			var message = Make("RankingMessage", templates);
			message.AddComponent<eLeaderboardRowDefault>().message = Label("Message", message.transform);
			ranking.rowMessage = message;
			sm.eSportsControl = ranking;

			// Each tab first switches the visible page and then asks that page's control to load.
			// Nothing in this method loads either page, so a click is what starts a load.
			tournamentsTab.onClick.AddListener(() => { tabs.ShowPanel1(); details.LoadPanel(); });
			rankingTab.onClick.AddListener(() => { tabs.ShowPanel2(); ranking.LoadPanel(); });
		}

		/// <summary>One tournament's row, as the prefab the list copies for each tournament.</summary>
		static GameObject TournamentRow(Transform templates)
		{
			var row = Make("TournamentRow", templates);
			var panel = row.AddComponent<eTournamentPanel>();
			panel.tournamentName = Label("Name", row.transform);
			panel.tournamentDescription = Label("Description", row.transform);
			panel.prizePool = Label("Prize", row.transform);
			panel.noticeMsg = Label("Notice", row.transform);
			panel.countDown = Label("Countdown", row.transform);
			panel.enterButton = MakeButton("Enter", row.transform, "Enter");
			// The button object itself has no Text, so the first Text found under it is the Label
			// child that MakeButton adds.
			panel.enterButtonText = panel.enterButton.GetComponentsInChildren<Text>(true)[0];
			panel.enterButtonDescription = Label("EnterFees", row.transform);
			panel.ticketsButton = MakeButton("UseTickets", row.transform, "Tickets");
			panel.ticketsButtonDescription = Label("TicketFees", row.transform);
			// The entry handlers are named by string here rather than passed as delegates, so
			// renaming either method on eTournamentPanel means changing these strings too.
			ClickWiring.Wire(panel.enterButton, panel, "OnNormalEntrySelected");
			ClickWiring.Wire(panel.ticketsButton, panel, "OnTicketEntrySelected");
			return row;
		}

		static void BuildBracket(ScreenManager sm, Transform templates)
		{
			var panel = sm.eSportsPanelAnimator.transform;
			// The bracket control sits on the panel object itself, beside its animator.
			var bracket = panel.gameObject.AddComponent<eTournamentPaneControl>();
			bracket.teamName = Label("TeamName", panel);
			bracket.playerPanel = Rect("PlayerPanel", panel);
			// The VS text's transform is cast so it can fill a RectTransform field.
			bracket.versusSymbol = (RectTransform)Label("Versus", panel, "VS").transform;
			bracket.opponents = Rect("Opponents", panel);
			// The opponent item prefab is a bare Label under the inactive templates object.
			bracket.listItemTemplate = Label("Opponent", templates).gameObject;
			// Play opens the match intro, and Back returns to the tournament list.
			MakeButton("Play", panel, "Play", sm.ShowMatchIntro);
			MakeButton("Back", panel, "Back", sm.ShowETournamentsList);
		}

		static void BuildDialogs(Transform canvas)
		{
			// The login dialog comes from Dialog, so it has an Animator and an AudioSource; its
			// two buttons call the dialog component directly.
			var login = Dialog("FBLoginDialog", canvas);
			var fb = login.AddComponent<FBLoginPopUpDialog>();
			Label("Message", login.transform, "Sign in with Facebook to compete in online tournaments");
			MakeButton("Login", login.transform, "Log in with Facebook", fb.FBLogin);
			MakeButton("Close", login.transform, "Close", fb.Dismiss);

			BuildPopUpDialog<PopUpDialog2>("PopUpDialog2", canvas);

			// Made with Make rather than Dialog, so it gets an Animator but no AudioSource. Its
			// Cancel button gets no listener here.
			var progress = Make("ProgressDialog", canvas);
			progress.AddComponent<Animator>();
			var progressDialog = progress.AddComponent<ProgressPopUpDialog>();
			progressDialog.title = Label("Title", progress.transform);
			progressDialog.message = Label("Message", progress.transform);
			progressDialog.cancelButton = MakeButton("Cancel", progress.transform, "Cancel");
		}
	}
}
