/*
 * Keeps named sounds, each paired with its own AudioSource. Start copies every clip into its
 * source, so PlayTrack's Play uses it. PlaySound and PlayTrack find sounds by name.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[Serializable]
public class Sound
{
	public string name;
	public AudioClip clip;

	[Range(-3f, 3f)]
	public float pitch;

	[Range(0f, 1f)]
	public float volume;

	public AudioSource audioSource;
}

public class AudioManagerScript : MonoBehaviour
{
	public Sound[] sounds;

	void Start()
	{
		foreach (Sound sound in sounds)
		{
			sound.audioSource.clip = sound.clip;
		}
	}

	public void PlaySound(string soundName)
	{
		foreach (Sound sound in sounds)
		{
			// The loop scans the whole array, so duplicate names all play and an unknown name
			// plays nothing.
			if (sound.name == soundName)
			{
				sound.audioSource.PlayOneShot(sound.clip,1.0f);
			}
		}
		
	}
	public void PlayTrack(string soundName)
	{
		foreach (Sound sound in sounds)
		{
			if (sound.name == soundName)
			{
				sound.audioSource.Play();
			}
		}

	}
}
