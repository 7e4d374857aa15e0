using UnityEngine;
using UnityEngine.UI;

public class CompleteSkillBtnControl : MonoBehaviour {

	public Text timer;

	// Use this for initialization
	void Start () {
	}
}
