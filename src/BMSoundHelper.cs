/*
 * Plays sounds through one AudioSource created on the first call; each call replaces the previous
 * clip and settings.
 */
using UnityEngine;

public static class BMSoundHelper
{
	static AudioSource source;

	public static void Play(string name, bool bLoop = false, float volume = 1f)
	{
		if(null == source)
			source = new GameObject("BMSoundHelper").AddComponent<AudioSource>();

		source.clip = name;
		source.loop = bLoop;
		source.volume = volume;
		source.Play();
	}
}
