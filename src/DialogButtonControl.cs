using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A dialog's button: the actions added since the last RemoveActions run on a click.
/// </summary>
[RequireComponent(typeof(Button))]
public class DialogButtonControl : MonoBehaviour
{
	public void AddAction(UnityAction action)
	{
		GetComponent<Button>().onClick.AddListener(action);
	}

	public void RemoveActions()
	{
		GetComponent<Button>().onClick.RemoveAllListeners();
	}
}
