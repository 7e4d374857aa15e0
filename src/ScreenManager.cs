/*
 * Switches between UI panels that are each driven by an Animator with an "open" bool. Opening a
 * panel sets its bool, brings it to the front, closes the current panel and selects the new
 * panel's first usable control. A coroutine deactivates a closed panel once its animator reaches
 * the Closed state, unless the panel is reopened in the meantime. The previous panel is remembered
 * so the user can go back, except while the colour picker is current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;


public class ScreenManager : MonoBehaviour {

	private const string openTransitionName = "open";
	private const string closedStateName = "Closed";

	public Animator startScnAnimator;
	public Animator gameOverAnimator;
	public Animator hudAnimator;
	public Animator tournamentPAnimator;
	public Animator eSportsTListAnimator;
	public Animator eSportsPanelAnimator;
	public Animator leaguePAnimator;
	public Animator leagueSelectAnimator;
	public Animator storeAnimator;
	public Animator teamAnimator;
	public Animator pauseMenuAnimator;
	public Animator leaderboardAnimator;
	public Animator matchIntroAnimator;
	public Animator matchOverAnimator;

	public TabbedPanelToggleControl teamPanel;
	public TabbedPanelToggleControl leaguePanel;
	public TabbedPanelToggleControl eTournamentRankingPanel;
	public eSportsRankingControl eSportsControl;
	public LeagueStatsControl leagueStatsControl;

	public Animator colorPickerAnimator;

	private Animator currScnAnimator;
	private Animator prevScnAnimator;
	private int openParamAnimHash;
	private GameObject prevSelectBtn;

	public void OnEnable()
	{
		// The hash must exist before the first OpenPanel, since every SetBool and GetBool call
		// uses it.
		openParamAnimHash = Animator.StringToHash(openTransitionName);
		OpenPanel(startScnAnimator);
	}

	public void OpenPanel(Animator anim)
	{
		// Opening the panel that is already open returns early and leaves the history and
		// selection unchanged.
		if (currScnAnimator == anim)
		{
			return;
		}

		// The picker is never stored as the previous panel, so going back from a panel opened
		// after it returns to the panel before the picker.
		if(currScnAnimator != colorPickerAnimator)
		{
			prevScnAnimator = currScnAnimator;
		}
		
		anim.gameObject.SetActive(true);
		var analyticsParameters = new System.Collections.Generic.Dictionary <string, object> { {"publisher", GameManager.publisher}};
		Analytics.CustomEvent( anim.gameObject.name + " Opened", analyticsParameters);
		
		// The selection is read before CloseCurrent, because CloseCurrent resets it to the older
		// prevSelectBtn and the control that opened this panel would be lost.
		GameObject go = EventSystem.current.currentSelectedGameObject;
		// As the last sibling, the panel is drawn above the others.
		anim.transform.SetAsLastSibling();

		CloseCurrent();

		prevSelectBtn = go;
		currScnAnimator = anim;
		currScnAnimator.SetBool (openParamAnimHash, true);
		// This is null when no child is both active and interactable, and SetSelected then clears
		// the selection.
		GameObject newGameObj = FindFirstEnabledSelectable(anim.gameObject);
		SetSelected(newGameObj);
	}

	static GameObject FindFirstEnabledSelectable(GameObject gameObject)
	{
		GameObject go = null;
		// Inactive children are included, so IsActive filters them out; the first match in
		// hierarchy order wins.
		var selectables = gameObject.GetComponentsInChildren<Selectable> (true);
		foreach (var selectable in selectables) {
			if (selectable.IsActive () && selectable.IsInteractable ()) {
				go = selectable.gameObject;
				break;
			}
		}
		return go;
	}

	public void CloseCurrent()
	{
		if (currScnAnimator == null)
		{
			return;
		}

		currScnAnimator.SetBool (openParamAnimHash, false);
		// This brings back the control that was selected when this panel was opened.
		SetSelected(prevSelectBtn);

		StartCoroutine(DisablePanelDeleyed(currScnAnimator));
		currScnAnimator = null;
	}

	IEnumerator DisablePanelDeleyed(Animator anim)
	{
		bool closedStateReached = false;
		bool wantToClose = true;
		// Polls once per frame until layer 0 settles in the Closed state or the open bool is set
		// again by a reopen.
		while(!closedStateReached && wantToClose)
		{
			// The state name is checked only outside a transition, so the loop does not end
			// mid-blend.
			if(!anim.IsInTransition(0))
				closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(closedStateName);

			wantToClose = !anim.GetBool(openParamAnimHash);
			
			yield return new WaitForEndOfFrame();
		}
		
		// A panel reopened before it finished closing stays active.
		if(wantToClose)
		{
			anim.gameObject.SetActive(false);
		}
	}

	private void SetSelected(GameObject go)
	{
		EventSystem.current.SetSelectedGameObject(go);
		var standaloneInputModule = EventSystem.current.currentInputModule as StandaloneInputModule;
		// In Buttons input mode the selection is kept for navigation; otherwise it is cleared
		// right after being set.
		if(standaloneInputModule != null && standaloneInputModule.inputMode == StandaloneInputModule.InputMode.Buttons)
			return;
		
		EventSystem.current.SetSelectedGameObject(null);
	}

	public void ShowGameOver()
	{
		OpenPanel(gameOverAnimator);
	}

	public void ShowMainMenu()
	{
		OpenPanel(startScnAnimator);
	}

	public void GoToGame()
	{
		OpenPanel (hudAnimator);
	}

	public void ShowTournamentPanel()
	{
		OpenPanel(tournamentPAnimator);
	}

	public void ShowETournamentsList()
	{
		OpenPanel(eSportsTListAnimator);
	}

	public void ShowETournamentsLB()
	{
		OpenPanel(eSportsTListAnimator);
		// The ranking tab is shown 0.5 seconds after the list panel starts opening, with the
		// method called by its name string.
		Invoke("ShowTournamentLBPanel", 0.5f);
		eSportsControl.LoadPanel ();
	}

	void ShowTournamentLBPanel()
	{
		eTournamentRankingPanel.ShowPanel2();
	}

	public void ShowLeaguePanel(bool showLeagueStats=false)
	{
		OpenPanel(leaguePAnimator);
		if(showLeagueStats)
		{
			Invoke("ShowLeagueStatsPanel", 0.5f);
		}
	}

	void ShowLeagueStatsPanel()
	{
		leaguePanel.ShowPanel2();
	}

	public void ShowLeagueSelectPanel()
	{
		OpenPanel(leagueSelectAnimator);
	}

	public void OpenESportsPanel()
	{
		OpenPanel(eSportsPanelAnimator);
	}

	public void ShowStorePanel()
	{
		OpenPanel(storeAnimator);
	}

	public void ShowTeamPlayerPanel()
	{
		OpenPanel(teamAnimator);
		Invoke("ShowPlayerPanel", 0.5f);
	}

	public void ShowTeamColoursPanel()
	{
		OpenPanel(colorPickerAnimator);
	}
	void ShowPlayerPanel()
	{
		teamPanel.ShowPanel1();
	}

	public void ShowLeaderboards()
	{
		OpenPanel(leaderboardAnimator);
	}

	public void ShowMatchIntro()
	{
		OpenPanel(matchIntroAnimator);
	}

	public void OpenPreviousPanel()
	{
		// Falls back to the start panel when there is no previous panel or the previous panel is
		// the current one.
		if(prevScnAnimator != null && prevScnAnimator != currScnAnimator)
		{
			Debug.LogError("Hello Prev Panel");
			OpenPanel(prevScnAnimator);
		}
		else
		{
			Debug.LogError("Goodbye Prev Panel");
			OpenPanel(startScnAnimator);
		}
	}

	public bool isPreviousPanelMatchOver()
	{
		return prevScnAnimator == matchOverAnimator;
	}

	public bool isPreviousPanelStore()
	{
		return prevScnAnimator == storeAnimator;
	}
}
