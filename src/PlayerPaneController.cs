/*
 * Shows one team player at a time from the shared team singleton: name, position, a four-axis
 * skill chart animated toward the player's stats, and per-skill buttons whose state comes from
 * that player's trainings. The shown player is the index field, and every redraw goes through
 * PopulatePlayerStats, which resets the buttons and then derives them again. Buying an upgrade
 * raises SkillUpgradedEvent, whose handler creates a Training on both the player and the training
 * manager; that training can be finished early for currency_boot items or applied once its timer
 * ends. Event listeners exist only while the pane is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Soomla.Store;
using Soomla;
using UnityEngine.Events;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class PlayerPaneController : MonoBehaviour {

	public InputField playerNameInput;
	public Text PlayerPos;
	/// <summary>
	/// Each polygon gets its own animation coroutine; value slots 0 to 3 are written as stamina,
	/// attack, speed and defense.
	/// </summary>
	public RadarPolygon[] playerSkills;
	public GameObject attackUpgradeBtn;
	public GameObject defenseUpgradeBtn;
	public GameObject speedUpgradeBtn;
	public GameObject staminaUpgradeBtn;
	public CompleteSkillBtnControl attackCompleteBtn;
	public CompleteSkillBtnControl defenseCompleteBtn;
	public CompleteSkillBtnControl speedCompleteBtn;
	public CompleteSkillBtnControl staminaCompleteBtn;
	public GameObject attackUseBtn;
	public GameObject defenseUseBtn;
	public GameObject speedUseBtn;
	public GameObject staminaUseBtn;
	/// <summary>
	/// Indexed by player index, so it needs an entry for every player in players.
	/// </summary>
	public Toggle[] playerToggles;

	private ScreenManager sm;
	private TrainingManager tm;
	public Image shirtStripe1;
	public Image shirtStripe2;
	public Image shorts;

	/// <summary>
	/// Never reset on enable, so reopening the pane shows the last selected player.
	/// </summary>
	private int index;

	private MyTeam myTeam;
	/// <summary>
	/// Holds the team's own list, so name edits and new trainings made here are in the data that
	/// SaveTeamData writes.
	/// </summary>
	public List<TeamPlayer> players;

	/// <summary>
	/// sm is used only by OpenStore and tm only by the training handlers.
	/// </summary>
	void Start () {
		GameObject gameManager = GameObject.FindWithTag (Tags.GameManager);
		sm = gameManager.GetComponent<ScreenManager>();
		tm = gameManager.GetComponent<TrainingManager>();
	}

	void OnEnable(){
		myTeam = Singleton<MyTeam>.Instance;
		players = myTeam.players;

		playerNameInput.interactable = false;
		PopulatePlayerStats(index);
		// Added after the first redraw and removed in OnDisable, so events reach the pane only
		// while it is active.
		Events.instance.AddListener<SkillUpgradedEvent>(OnSkillsUpgraded);
		Events.instance.AddListener<TrainingCompletedEvent>(OnTrainingCompleted);
		loadTeamColors();
	}

	void loadTeamColors(){
		TeamColor shirt1 = myTeam.colours.Find(x => x.name == "TShirt1");
		shirtStripe1.color = shirt1.color;

		TeamColor shirt2 = myTeam.colours.Find(x => x.name == "TShirt2");
		shirtStripe2.color = shirt2.color;

		TeamColor pants = myTeam.colours.Find(x => x.name == "Pants");
		shorts.color = pants.color;
	}

	void OnDisable(){
		Events.instance.RemoveListener<SkillUpgradedEvent>(OnSkillsUpgraded);
		Events.instance.RemoveListener<TrainingCompletedEvent>(OnTrainingCompleted);
	}

	/// <summary>
	/// Each frame, writes the countdown of every training of the shown player into that skill's
	/// complete button. The skill is the first of attack, defense, speed or stamina found in the
	/// good id, so an id holding two of these words only updates the first.
	/// </summary>
	void Update(){
		if(players[index].trainings.Count > 0){
			foreach(Training training in players[index].trainings){
				if(training.timer >= 0){					
					if(training.goodId.Contains("attack")){
						attackCompleteBtn.timer.text = training.GetTimerStringFormat1();
					}else if(training.goodId.Contains("defense")){
						defenseCompleteBtn.timer.text = training.GetTimerStringFormat1();
					}else if(training.goodId.Contains("speed")){
						speedCompleteBtn.timer.text = training.GetTimerStringFormat1();
					}else if(training.goodId.Contains("stamina")){
						staminaCompleteBtn.timer.text = training.GetTimerStringFormat1();
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts all four skill rows back to upgrade shown, complete and use hidden;
	/// PlayerTrainingStatus must run after it to reflect trainings.
	/// </summary>
	void ResetButtons(){
		attackUpgradeBtn.SetActive(true);
		defenseUpgradeBtn.SetActive(true);
		speedUpgradeBtn.SetActive(true);
		staminaUpgradeBtn.SetActive(true);

		attackCompleteBtn.gameObject.SetActive(false);
		defenseCompleteBtn.gameObject.SetActive(false);
		speedCompleteBtn.gameObject.SetActive(false);
		staminaCompleteBtn.gameObject.SetActive(false);

		attackUseBtn.SetActive(false);
		defenseUseBtn.SetActive(false);
		speedUseBtn.SetActive(false);
		staminaUseBtn.SetActive(false);
	}

	public void PopulatePlayerStats(){
		PopulatePlayerStats(index);
	}

	public void PopulatePlayerStats(int _index) {

		index = _index;	
		// Stops chart animations toward the previous player, so two coroutines never lerp the same
		// polygon toward different stats.
		StopAllCoroutines ();

		playerNameInput.text = players [index].name;		
		PlayerPos.text = players [index].type;

		for(int i = 0; i < playerSkills.Length; i++){
			StartCoroutine (AnimatePlayerStats (playerSkills [i], index));
		}

		// reset button views;
		ResetButtons();
		// Setting isOn raises the toggle's value-changed event only when the value changes, so a
		// toggle already on triggers nothing.
		playerToggles[index].isOn = true;
		PlayerTrainingStatus(players[index]);
	}

	/// <summary>
	/// Every 0.05 seconds moves each value by Time.deltaTime*10 of its remaining gap: at 60 frames
	/// per second, about 17 percent per step; below 10 frames per second Lerp clamps t to 1 and the
	/// values jump to the stats. It runs until all four equal the stats or PopulatePlayerStats
	/// stops it.
	/// </summary>
	IEnumerator AnimatePlayerStats(RadarPolygon playerSkills, int index){
		
		while(playerSkills.value[0] != players[index].stamina ||
			playerSkills.value[1] != players[index].attack ||
			playerSkills.value[2] != players[index].speed ||
			playerSkills.value[3] != players[index].defense){

			yield return new WaitForSeconds(0.05f);
			playerSkills.value[0] = Mathf.Lerp(playerSkills.value[0],players [index].stamina,Time.deltaTime*10);
			playerSkills.value[1] = Mathf.Lerp(playerSkills.value[1],players [index].attack,Time.deltaTime*10);
			playerSkills.value[2] = Mathf.Lerp(playerSkills.value[2],players [index].speed,Time.deltaTime*10);
			playerSkills.value[3] = Mathf.Lerp(playerSkills.value[3],players [index].defense,Time.deltaTime*10);
			playerSkills.SetAllDirty ();
		}		
		yield return null;
	}

	/// <summary>
	/// For each training, hides that skill's upgrade button and shows complete while the timer is
	/// above 0, or use once it is 0 or less.
	/// </summary>
	void PlayerTrainingStatus (TeamPlayer player)
	{
		if(player.trainings.Count > 0){
			foreach(Training training in player.trainings){
				if(training.goodId.Contains("attack")){
					attackUpgradeBtn.SetActive(false);
					if(training.timer > 0){
						attackCompleteBtn.gameObject.SetActive(true);
					}else{
						attackUseBtn.SetActive(true);
					}
				}else if(training.goodId.Contains("defense")){
					defenseUpgradeBtn.SetActive(false);
					if(training.timer > 0){
						defenseCompleteBtn.gameObject.SetActive(true);
					}else{
						defenseUseBtn.SetActive(true);
					}
				}else if(training.goodId.Contains("speed")){
					speedUpgradeBtn.SetActive(false);
					if(training.timer > 0){
						speedCompleteBtn.gameObject.SetActive(true);
					}else{
						speedUseBtn.SetActive(true);
					}
				}else if(training.goodId.Contains("stamina")){
					staminaUpgradeBtn.SetActive(false);
					if(training.timer > 0){
						staminaCompleteBtn.gameObject.SetActive(true);
					}else{
						staminaUseBtn.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Wraps around both ways: with 5 players, left from 0 gives 4 and right from 4 gives 0.
	/// </summary>
	public void OnLeftButtonPressed(){	
		if(index > 0){
			index--;
		}else{
		 	index = players.Count -1;
		}
		PopulatePlayerStats(index);
	}

	public void OnRightButtonPressed(){		
		if(index < players.Count-1){
			index++;
		}else{
		 	index = 0;
		}
		PopulatePlayerStats(index);
	}

	public void UpdatePlayerName(string newPlayerName){
		players[index].name = newPlayerName;
		Singleton<MyTeam>.Instance.SaveTeamData ();
	}

	/// <summary>
	/// The store good id is the sanitised type, an underscore and the postfix, e.g. type T with
	/// attack gives T_attack.
	/// </summary>
	public void UpgradePlayerSkill(string postfix){
		string vgId = players[index].GetSanitizedType() + "_" + postfix;
		Debug.Log ("Selected Player Skill: " + vgId);
		EquippableVG vg = (EquippableVG)StoreInfo.GetItemByItemId(vgId);
		
		int level = StoreInventory.GetGoodUpgradeLevel(vgId);
		// The next level may not exceed the league: level 1 in league 2 may upgrade, level 2 in
		// league 2 may not.
		if(level + 1 <= myTeam.currentLeague){
			string nextUpgradeId = StoreInventory.GetGoodCurrentUpgrade(vgId);
			UpgradeVG currentUpgrade;
			// An empty id means no upgrade owned yet, so the first upgrade is offered; otherwise
			// the item after the owned one.
			if(nextUpgradeId == string.Empty){
				currentUpgrade = StoreInfo.GetFirstUpgradeForVirtualGood(vgId);
			}else{
				UpgradeVG nextUpgrade = (UpgradeVG)StoreInfo.GetItemByItemId(nextUpgradeId);
				currentUpgrade = (UpgradeVG)StoreInfo.GetItemByItemId(nextUpgrade.NextItemId);
			}
			// The cast expects a virtual-item price; the dialog receives the ids and performs the
			// purchase itself.
			if(currentUpgrade.CanAfford()){
				Debug.Log("Show buy dialog");
				BuyPopUpDialog dialog = Singleton<BuyPopUpDialog>.Instance;
				PurchaseWithVirtualItem virType = (PurchaseWithVirtualItem)currentUpgrade.PurchaseType;
				dialog.ShowBuyPopup(currentUpgrade.Name, currentUpgrade.Description, virType.Amount.ToString(), currentUpgrade.GoodItemId, currentUpgrade.ItemId);
			}else{
				UnityAction leftAction = DoNothing;
				UnityAction rightAction = OpenStore;
			
				PopUpDialog sorry = Singleton<PopUpDialog>.Instance;
				sorry.ShowDialog("Sorry!!!", "You don't have enough coins to make this purchase, would you like to buy some?", "OK", rightAction,"No Thanks", leftAction);
			}


		}else if(level >= 4){
			UnityAction leftAction = DoNothing;

			PopUpDialog sorry = Singleton<PopUpDialog>.Instance;
			sorry.ShowDialog("Sorry!!!", "There are no more upgrades available for this skill...", "ok", leftAction); 
		}else if(level >= myTeam.currentLeague){
			UnityAction leftAction = DoNothing;
			
			PopUpDialog sorry = Singleton<PopUpDialog>.Instance;
			sorry.ShowDialog("Sorry!!!", "You need to unlock level "+(level+1)+" before upgrading this skill", "ok", leftAction);
		}
	}

	/// <summary>
	/// The cost comes from getSpeedUpCost at the good's upgrade level; the dialog appears only if
	/// the currency_boot balance covers it, and the charge happens later in SpeedUpTraining.
	/// </summary>
	public void CompletePlayerTraining(string postfix){
		string vgId = players[index].GetSanitizedType() + "_" + postfix;
		Debug.LogError("virtual good id: "+vgId);
		
		Training training = players[index].trainings.Find(x => x.goodId == vgId);
		int progress = StoreInventory.GetGoodUpgradeLevel(vgId);
		int speedUpCost = players[index].getSpeedUpCost(progress);
		Debug.LogError("speedup Cost: "+speedUpCost+", virtual good id: "+vgId);
		if(StoreInventory.GetItemBalance("currency_boot") >= speedUpCost){

			SpeedUpDialog dialog = Singleton<SpeedUpDialog>.Instance;
			UnityAction<int, Training> action = new UnityAction<int, Training>(this.SpeedUpTraining);
			dialog.ShowSpeedUpDialog("x "+speedUpCost, action, speedUpCost, training);

		}else{
			UnityAction leftAction = new UnityAction(this.DoNothing);
			UnityAction rightAction = OpenStore;
			
			PopUpDialog sorry = Singleton<PopUpDialog>.Instance;
			sorry.ShowDialog("Sorry!!!", "You don't have enough golden boots to make this purchase, would you like to purchase some?", "Ok", rightAction, "No Thanks", leftAction);
		}
	}

	public void UsePlayerTraining(string postfix){
		string vgId = players[index].GetSanitizedType() + "_" + postfix;

		Training training = players[index].trainings.Find(x => x.goodId == vgId);
		players [index].ApplyTraining (training);
		UpgradeVG upgrade = (UpgradeVG)StoreInfo.GetItemByItemId(training.currentUpgradeId);
		Analytics.CustomEvent ("Apply Training", new Dictionary<string, object>
			{
				{"publisher", GameManager.publisher},
				{"good", upgrade.Name}
			});
		// Reads index when OK is pressed, so the redraw happens as the dialog closes.
		UnityAction action = new UnityAction(() => {
			PopulatePlayerStats(index);
		});
		
		PopUpDialog dialog = Singleton<PopUpDialog>.Instance;
		dialog.ShowDialog("Great Work!!!", "Your "+players[index].GetSanitizedType()+" is ready to use his newly acquired skills", "Ok", action);
		
	}

	/// <summary>
	/// Marks the training done and has the manager drop it and re-register the rest before taking
	/// the boots. The training stays in the player's list with timer 0, which makes
	/// PlayerTrainingStatus show its use button.
	/// </summary>
	private void SpeedUpTraining(int speedUpCost, Training training){
		UpgradeVG upgrade = (UpgradeVG)StoreInfo.GetItemByItemId(training.currentUpgradeId);
		Analytics.CustomEvent ("Speed Up Training", new Dictionary<string, object>
			{
				{"publisher", GameManager.publisher},
				{"good", upgrade.Name},
				{"price", speedUpCost}
			});

		training.timer = 0;
		training.isCompleted = true;
		
		tm.trainings.Remove (training);
		tm.ReregisterTrainings();
		
		StoreInventory.TakeItem ("currency_boot", speedUpCost);
		Debug.LogError("speedup Cost: "+speedUpCost+", virtual good id: "+training.currentUpgradeId);
		
		PopulatePlayerStats(index);
		myTeam.SaveTeamData();
	}

	void DoNothing(){}

	void OpenStore(){
		sm.ShowStorePanel();
	}

	/// <summary>
	/// The new training is tied to the current index, so it goes to whichever player is on screen;
	/// its duration comes from the good's upgrade level.
	/// </summary>
	private void OnSkillsUpgraded(SkillUpgradedEvent skillUpgraded){
		int progress = StoreInventory.GetGoodUpgradeLevel(skillUpgraded.skill.ItemId);
		Training newTraining = new Training(index, skillUpgraded.skill.ItemId, skillUpgraded.currentUpgrade.ItemId, players[index].getTrainingDuration(progress));
		players[index].trainings.Add(newTraining);
		tm.Add(newTraining);

		PopUpDialog dialog = Singleton<PopUpDialog>.Instance;
		UnityAction leftAction = new UnityAction(DoNothing);
		// Speed UP reuses CompletePlayerTraining with the postfix read back from the new training.
		UnityAction rightAction = new UnityAction(()=>{
			CompletePlayerTraining(newTraining.getPostFix());
		});
		dialog.ShowDialog("Speed Up Training", "Your players will ready to use his new skills in "+newTraining.GetTimerStringFormat2()+". Or you could use your golden boots to speed up training?", "Speed UP" , rightAction, "No Thanks", leftAction);

		PopulatePlayerStats(index);
		myTeam.SaveTeamData ();
	}

	/// <summary>
	/// The buttons are redrawn for the player shown, whichever player's training completed.
	/// </summary>
	private void OnTrainingCompleted(TrainingCompletedEvent tce){
		TeamPlayer player = players[index];
		ResetButtons();
		PlayerTrainingStatus(player);
	}
}
