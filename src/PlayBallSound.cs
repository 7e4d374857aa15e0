/*
 * Plays this object's audio when OnBallTouch arrives, with the given volume multiplied by zero
 * while sound effects are off.
 */
using UnityEngine;

public class PlayBallSound : MonoBehaviour {
    private AudioSource audio;
    private GameManager gameManager;

	void Start () {
        gameManager = GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>();
        audio = GetComponent<AudioSource>();
	}
	
    void OnBallTouch(float vol)
    {
        audio.volume = vol * (gameManager.settings.sfxOn ? 1 : 0);
        audio.Play();
    }
}
