/*
 * Turns a click on this control into the ball's pass flag, looking up the tagged ball each time it
 * is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PassControl : MonoBehaviour, IPointerClickHandler {

	[HideInInspector]
	public SS_Ball Ball;
	void OnEnable(){
		
		Ball = GameObject.FindGameObjectWithTag (Tags.Ball).GetComponent<SS_Ball>();

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Ball.pressiPhonePassButton = true;
		Debug.Log("Pass...");

	}
	
	
}
