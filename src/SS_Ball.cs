using UnityEngine;

/// <summary>
/// The ball.
/// </summary>
public class SS_Ball : Photon.MonoBehaviour
{
	public GameObject owner;
	public GameObject lastOwner;
	public GameObject inputPlayer;
	public GameObject playerPressing;
	public float fHorizontal;
	public float fVertical;
	public float timeShootButtonPressed;
	public bool pressiPhonePassButton;
	public bool bPassButton;
	public bool pressiPhoneShootButton;
	public bool pressiPhoneShootButtonEnded;
	public bool isPassing;
	public Transform passingDest;

	public void NullBallOwner()
	{
	}

	public void FindJoystick()
	{
	}

	public void Reset()
	{
	}

	public void SetTime()
	{
	}
}
