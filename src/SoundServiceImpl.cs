using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Background music and sound effects on one object that lives across scenes. Clips come from
/// Resources "Sounds/<name>"; the BGM is "Sounds/bgm".
/// </summary>
public class SoundServiceImpl : SingletonGameObject<SoundServiceImpl>, SoundService
{
	AudioSource bgm;
	AudioSource fx;
	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Effects that still keep the BGM muted.
	/// </summary>
	int muteCount;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		bgm = gameObject.AddComponent<AudioSource>();
		bgm.clip = Resources.Load<AudioClip>("Sounds/bgm");
		bgm.loop = true;

		fx = gameObject.AddComponent<AudioSource>();
	}

	public bool isBgmPlaying { get { return bgm.isPlaying; } }

	/// <summary>
	/// Plays only when the BGM option is on and it is not already playing.
	/// </summary>
	public void PlayBGM()
	{
		if (!Service.setting.values.useBgm)
			return;
		if (bgm.isPlaying)
			return;
		bgm.Play();
	}

	public void StopBGM()
	{
		bgm.Stop();
	}

	/// <summary>
	/// Plays the effect once when the effect option is on; returns its clip either way (null when
	/// there is none).
	/// </summary>
	public AudioClip PlayEffect(string name)
	{
		AudioClip clip = GetClip(name);
		if (clip != null && Service.setting.values.useFx)
			fx.PlayOneShot(clip);
		return clip;
	}

	/// <summary>
	/// The BGM is muted for the length of the effect, so the effect is heard alone.
	/// </summary>
	public AudioClip PlayEffectAndMuteBGM(string name)
	{
		AudioClip clip = PlayEffect(name);
		if (clip != null && Service.setting.values.useFx)
			StartCoroutine(MuteBGM(clip.length));
		return clip;
	}

	/// <summary>
	/// A new looping source on this object; the caller plays, pauses and may Destroy it.
	/// </summary>
	public AudioSource GetEffectLoop(string name)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = GetClip(name);
		source.loop = true;
		return source;
	}

	AudioClip GetClip(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;

		AudioClip clip;
		if (!clips.TryGetValue(name, out clip)) {
			clip = Resources.Load<AudioClip>("Sounds/" + name);
			clips[name] = clip;
		}
		return clip;
	}

	/// <summary>
	/// Waits in real time: sounds keep playing while the game's time scale is changed.
	/// </summary>
	IEnumerator MuteBGM(float seconds)
	{
		++muteCount;
		bgm.mute = true;

		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
			yield return null;

		--muteCount;
		if (muteCount == 0)
			bgm.mute = false;
	}
}
