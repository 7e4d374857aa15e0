/*
 * Shows a dialog offering to pay speedUpCost to speed up a Training, opened and closed through the
 * Animator's "open" bool. ShowSpeedUpDialog raises it to the top, sets the price text and attaches
 * handlers to both buttons; each handler ends in Dismiss, which lowers the bool and removes the
 * buttons' actions. Start must run before the dialog is shown, because it fetches the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpDialog :  Singleton<SpeedUpDialog>
{
	private const string openTransitionName = "open";
	private const string closedStateName = "Closed";
    public Text price;

    private Animator anim;
    public DialogButtonControl speedUpButton;
    public DialogButtonControl cancelButton;

    public AudioClip click;

    private int openParamAnimHash;

    public void Dismiss()
    {
        anim.SetBool(openParamAnimHash, false);
        Singleton<AudioManager>.Instance.playSFX(this.gameObject, click);
        speedUpButton.RemoveActions();
        cancelButton.RemoveActions();
    }

    void OnEnable()
    {
        openParamAnimHash = Animator.StringToHash(openTransitionName);
    }

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void ShowSpeedUpDialog(string _price, UnityEngine.Events.UnityAction<int, Training> speedUpAction, int speedUpCost, Training training)
    {
        transform.SetAsLastSibling();
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        anim.SetBool(openParamAnimHash, true);
        price.text = _price;
        speedUpButton.AddAction(() =>
        {
            // The purchase callback runs before the dialog closes.
            speedUpAction(speedUpCost, training);
            Dismiss();
        });
        cancelButton.AddAction(() =>
        {
            Dismiss();
        });
    }
}
