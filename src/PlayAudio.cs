/*
 * Plays the assigned clip on this object through the shared AudioManager whenever OnClick is
 * called.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayAudio : MonoBehaviour {
    public AudioClip audio;
    void OnEnable()
    {  
    }
    public void OnClick() {
        AudioManager.Instance.playSFX (gameObject, audio);
    }
}
