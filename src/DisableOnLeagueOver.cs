using UnityEngine;
using UnityEngine.UI;

public class DisableOnLeagueOver : MonoBehaviour {

	private LeagueManager lm;

	private void OnEnable(){
	}
	
}
