using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Tells the player a new league is unlocked, or that the game is completed. Its button runs the
/// action and closes it; its close button only closes it.
/// </summary>
public class LeagueUnlockDialog : Singleton<LeagueUnlockDialog>
{
	private const string openTransitionName = "open";

	public Text title;
	public Text message;
	public Image art;
	public DialogButtonControl okButton;

	public AudioClip click;

	public void ShowDialog(string title, string message, string button, Color color, UnityAction action)
	{
		art.color = color;
		Show(title, message, button, action);
	}

	public void ShowFinalDialog(string title, string message, string button, UnityAction action)
	{
		art.color = Color.white;
		Show(title, message, button, action);
	}

	private void Show(string titleText, string messageText, string button, UnityAction action)
	{
		transform.SetAsLastSibling();
		GetComponent<AudioSource>().Play();
		title.text = titleText;
		message.text = messageText;
		okButton.GetComponentInChildren<Text>().text = button;
		okButton.AddAction(() => { Dismiss(); action(); });
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), true);
	}

	public void Dismiss()
	{
		GetComponent<Animator>().SetBool(Animator.StringToHash(openTransitionName), false);
		Singleton<AudioManager>.Instance.playSFX(gameObject, click);
		okButton.RemoveActions();
	}
}
