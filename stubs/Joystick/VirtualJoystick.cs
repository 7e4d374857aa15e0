// Plain stand-in for the on-screen joystick asset (an outside asset with no class in the game's
// code): it holds the axes a finger sets, here set by the host.
using UnityEngine;

public class VirtualJoystick : MonoBehaviour
{
	public float Horizontal;
	public float Vertical;
}
