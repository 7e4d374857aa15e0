using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A title, a message and up to three buttons; a button runs its action and closes the dialog.
/// Opened and closed through its Animator's "open" bool. A dialog asked for while one is open
/// waits its turn.
/// </summary>
public class PopUpDialog : MessageDialog<PopUpDialog>
{
}

/// <summary>
/// The layout and queue PopUpDialog and PopUpDialog2 share.
/// </summary>
public class MessageDialog<T> : Singleton<T> where T : MonoBehaviour
{
	private const string openTransitionName = "open";

	public Text title;
	public Text message;
	public Button[] buttons;

	public AudioClip click;

	private readonly Queue<UnityAction> waiting = new Queue<UnityAction>();
	private bool isOpen;

	public void ShowDialog(string title, string message, string button1, UnityAction action1)
	{
		Show(title, message, new[] { button1 }, new[] { action1 });
	}

	public void ShowDialog(string title, string message, string button1, UnityAction action1, string button2, UnityAction action2)
	{
		Show(title, message, new[] { button1, button2 }, new[] { action1, action2 });
	}

	public void ShowDialog(string title, string message, string button1, UnityAction action1, string button2, UnityAction action2, string button3, UnityAction action3)
	{
		Show(title, message, new[] { button1, button2, button3 }, new[] { action1, action2, action3 });
	}

	private void Show(string titleText, string messageText, string[] labels, UnityAction[] actions)
	{
		if (isOpen)
		{
			waiting.Enqueue(() => Show(titleText, messageText, labels, actions));
			return;
		}

		isOpen = true;
		transform.SetAsLastSibling();
		title.text = titleText;
		message.text = messageText;
		for (int i = 0; i < buttons.Length; i++)
		{
			Button button = buttons[i];
			button.onClick.RemoveAllListeners();
			button.gameObject.SetActive(i < labels.Length);
			if (i < labels.Length)
			{
				UnityAction action = actions[i];
				button.GetComponentInChildren<Text>().text = labels[i];
				button.onClick.AddListener(() =>
				{
					Dismiss();
					if (action != null)
					{
						action();
					}
				});
			}
		}
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), true);
	}

	public void Dismiss()
	{
		isOpen = false;
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), false);
		Singleton<AudioManager>.Instance.playSFX(gameObject, click);
		if (waiting.Count > 0)
		{
			waiting.Dequeue()();
		}
	}
}
