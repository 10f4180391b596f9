/*
 * Sound contract: BGM control, named effects that return an AudioClip, and looping AudioSource
 * lookup.
 */
using UnityEngine;

public interface SoundService
{
	bool isBgmPlaying { get; }

	void PlayBGM();
	void StopBGM();
	AudioClip PlayEffect(string name);
	AudioClip PlayEffectAndMuteBGM(string name);
	AudioSource GetEffectLoop(string name);
}
