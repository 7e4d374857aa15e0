/*
 * Starts a match from the match button. For eSports it opens the loading panel and notifies the
 * tournament manager; otherwise it spends one energy point before opening it. With no energy left,
 * a dialog offers to buy energy or wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LoadMatchButton : MonoBehaviour {

	public LoadingPanelControl lpc;
	GameController gameController;
	public EnergyResourceManager erm;

	ScreenManager sm;
	eTournamentManager etm;
	// Use this for initialization
	void Start () {
		GameObject gm = GameObject.FindGameObjectWithTag (Tags.GameManager);
		sm = gm.GetComponent<ScreenManager> ();
		etm = gm.GetComponent<eTournamentManager> ();
	}

	public void OnClick()
	{
		string gameType = PlayerPrefs.GetString ("KindCompetition");

		if (gameType == "eSports") {
			sm.OpenPanel (lpc.GetComponent<Animator> ());
			etm.MatchStarted ();
		} else {
			// Energy is checked before it is reduced, so a zero balance opens the dialog instead
			// of the panel.
			if (erm.energy > 0) {
				erm.ReduceEnergy (1);
				sm.OpenPanel (lpc.GetComponent<Animator> ());
			} else {
				UnityAction noneYet = DoNothing;
				UnityAction okay = BuyEnergy;
				PopUpDialog pudlc = Singleton<PopUpDialog>.Instance;
				pudlc.ShowDialog ("Your players are tired...", "Give them some time to recuperate or you could buy some energy...", "Buy Energy", okay, "I'll wait", noneYet);
			}
		}
	}

	void BuyEnergy(){
		BuyEnergyPopUpDialog bepudlc = Singleton<BuyEnergyPopUpDialog>.Instance;
		bepudlc.ShowBuyEnergyPopup ();
	}

	void DoNothing(){}




}
