/*
 * Plays the assigned clip each time the object is enabled. The source is muted whenever the
 * AudioManager reports that SFX are off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySFX : MonoBehaviour {

	private AudioSource audioSource;
	public AudioClip playClip;

	void OnEnable(){
		audioSource = GetComponent<AudioSource> ();
		audioSource.mute = !Singleton<AudioManager>.Instance.IsSFXOn ();

		if (audioSource != null) {
			// Only swaps the clip when it differs from the one already assigned.
			if (audioSource.clip != playClip) {
				audioSource.clip = playClip;
			}
			
			audioSource.Play ();
		}
	}
}
