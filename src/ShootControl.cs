/*
 * Turns pressing and releasing this control into flags on the ball, which it finds by tag on
 * enable. The held flag is true while pressed, and release sets the ended flag before clearing the
 * held flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    
    [HideInInspector]
    public SS_Ball Ball;

    void OnEnable(){
        
        Ball = GameObject.FindGameObjectWithTag (Tags.Ball).GetComponent<SS_Ball>();
        
    }
    
    
    public void OnPointerUp(PointerEventData data)
    {
        Ball.pressiPhoneShootButtonEnded = true;
        Ball.pressiPhoneShootButton = false;
        Debug.Log("Shoot...");
    }

    public void OnPointerDown(PointerEventData data)
    {
        Ball.pressiPhoneShootButton = true;
    }


}
