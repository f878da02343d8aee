using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioClip musicSound;
	public AudioClip catchSound;
	AudioSource source;

	void Start()
	{
		source = GetComponent<AudioSource>();
	}

	// Called on every frame: each starts its clip unless that one already plays.
	public void PlayMusicSound()
	{
		Play(musicSound);
	}

	public void PlayCatchSound()
	{
		Play(catchSound);
	}

	void Play(AudioClip clip)
	{
		if (source.clip != clip || !source.isPlaying)
		{
			source.clip = clip;
			source.Play();
		}
	}
}
