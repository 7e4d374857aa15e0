/*
 * Opens and closes a dialog by setting an Animator bool parameter, playing its own audio on open
 * and a click on dismiss; ShowInfoDialog hooks the OK button to Dismiss, which calls RemoveActions
 * on it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InfoDialog : Singleton<InfoDialog>
{
    private const string openTransitionName = "open";
    private const string closedStateName = "Closed";

    private Animator anim;

    public DialogButtonControl okButton;

    public AudioClip click;

    private int openParamAnimHash;

    public void Dismiss()
    {
        anim.SetBool(openParamAnimHash, false);
        Singleton<AudioManager>.Instance.playSFX(this.gameObject,click);

        okButton.RemoveActions();
    }

    void OnEnable()
    {
        openParamAnimHash = Animator.StringToHash(openTransitionName);
    }

    void Start()
    {
        // ShowInfoDialog and Dismiss use anim, so they need Start to have run.
        anim = GetComponent<Animator>();
    }

    public void ShowInfoDialog()
    {
        // Last sibling draws on top of the other UI under the same parent.
        transform.SetAsLastSibling();
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();

        anim.SetBool(openParamAnimHash, true);

      
        okButton.AddAction(() => { this.Dismiss(); });
    }
}
