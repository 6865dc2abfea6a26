using System;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects through an fx and a music source on the listener.
/// </summary>
public class SoundManager : MonoBehaviour, ISound
{
	private AudioSource fxSource;

	private AudioSource musicSource;

	private AllSounds allSounds;

	public void InitializeSoundManager(GameObject listener, float fxVolume, float musicVolume, AllSounds _allSounds)
	{
		fxSource = listener.AddComponent<AudioSource>();
		fxSource.volume = fxVolume;
		musicSource = listener.AddComponent<AudioSource>();
		musicSource.volume = musicVolume;
		allSounds = _allSounds;
	}

	public void AddFxSound(SoundNames sound)
	{
		fxSource.PlayOneShot(Array.Find(allSounds.clips, c => c.name == sound.ToString()), 1f);
	}
}
