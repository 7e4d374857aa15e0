/*
 * A Singleton dialog that fills in its title, message and cancel label, then opens or closes by
 * setting an Animator bool named open.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// "Please wait" while a request runs; its button cancels the request and closes it.
/// </summary>
public class ProgressPopUpDialog : Singleton<ProgressPopUpDialog>
{
	private const string openTransitionName = "open";

	public Text title;
	public Text message;
	public Button cancelButton;

	public ProgressPopUpDialog ShowDialog(string titleText, string messageText, string cancelLabel, UnityAction cancelAction)
	{
		// As the last sibling it draws over the other UI under the same parent.
		transform.SetAsLastSibling();
		title.text = titleText;
		message.text = messageText;
		cancelButton.GetComponentInChildren<Text>().text = cancelLabel;
		// Clearing first leaves one cancel action at a time: a click runs the caller's action,
		// then Dismiss.
		cancelButton.onClick.RemoveAllListeners();
		cancelButton.onClick.AddListener(() =>
		{
			cancelAction();
			Dismiss();
		});
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), true);
		return this;
	}

	public void Dismiss()
	{
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), false);
	}
}
