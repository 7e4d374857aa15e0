using UnityEngine;

/// <summary>
/// Plays the music and the sound effects when the settings allow them.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	public AudioClip[] music;

	private AudioSource musicSource;

	public int currentTrack = -1;

	void Awake()
	{
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	private Settings settings
	{
		get { return GameObject.FindWithTag(Tags.GameManager).GetComponent<GameManager>().settings; }
	}

	public bool IsSFXOn()
	{
		return settings.sfxOn;
	}

	public void playSFX(GameObject source, AudioClip clip)
	{
		if (!IsSFXOn())
		{
			return;
		}
		AudioSource audio = source.GetComponent<AudioSource>() ?? musicSource;
		audio.PlayOneShot(clip);
	}

	/// <summary>
	/// track is a MUSIC value.
	/// </summary>
	public void PlayMusic(int track)
	{
		currentTrack = track;
		if (!settings.musicOn)
		{
			return;
		}
		if (music != null && track < music.Length)
		{
			musicSource.clip = music[track];
		}
		musicSource.Play();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}

	/// <summary>
	/// Mutes or unmutes every other sound source after the sound setting or a newly loaded scene.
	/// </summary>
	public void UpdateSFXPlayers()
	{
		bool mute = !IsSFXOn();
		foreach (AudioSource source in FindObjectsOfType<AudioSource>())
		{
			if (source != musicSource)
			{
				source.mute = mute;
			}
		}
	}
}
