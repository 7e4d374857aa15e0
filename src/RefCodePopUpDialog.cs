/*
 * A single dialog opened and closed through its Animator's "open" bool. Each ShowDialog call
 * replaces both buttons' listeners, so actions from an earlier showing never run, and returns the
 * dialog itself. OK clears errorShown, runs its action, and closes only if ShowError was not
 * called during that action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Asks for a referral code on the first payment. The code field's edits go to
/// PagaIAPHandler.OnEnterRefCode. OK stays open when its action shows an error.
/// </summary>
public class RefCodePopUpDialog : Singleton<RefCodePopUpDialog>
{
	private const string openTransitionName = "open";

	public Text title;
	public Text message;
	public Text error;
	public Button okButton;
	public Button noButton;

	/// <summary>
	/// Set only by ShowError; OK's click clears it first, so only an error from its own action
	/// keeps the dialog open.
	/// </summary>
	private bool errorShown;

	public RefCodePopUpDialog ShowDialog(string titleText, string messageText, string okLabel, UnityAction okAction, string noLabel, UnityAction noAction)
	{
		transform.SetAsLastSibling();
		title.text = titleText;
		message.text = messageText;
		// An error left from an earlier showing is cleared.
		error.text = string.Empty;
		okButton.GetComponentInChildren<Text>().text = okLabel;
		noButton.GetComponentInChildren<Text>().text = noLabel;
		okButton.onClick.RemoveAllListeners();
		okButton.onClick.AddListener(() =>
		{
			errorShown = false;
			okAction();
			if (!errorShown)
			{
				Dismiss();
			}
		});
		noButton.onClick.RemoveAllListeners();
		noButton.onClick.AddListener(() =>
		{
			// Closing before the action runs means that, if the action shows this dialog again, it
			// stays open.
			Dismiss();
			noAction();
		});
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), true);
		return this;
	}

	public void ShowError(string message)
	{
		errorShown = true;
		error.text = message;
	}

	public void Dismiss()
	{
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), false);
	}
}
