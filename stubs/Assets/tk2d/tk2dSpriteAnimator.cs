// Stand-in for 2D Toolkit's tk2dSpriteAnimator (2D Toolkit is not available here): which clip plays and whether it plays or is paused; there are no frames.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string currentClip { get; private set; }
	public bool Playing { get; private set; }
	public bool Paused { get; set; }

	public void Play(string name)
	{
		currentClip = name;
		Play();
	}

	// Replays the current clip from its start.
	public void Play()
	{
		PlayFrom(0f);
	}

	// With no frames here the start time shows nothing different.
	public void PlayFrom(float clipStartTime)
	{
		Playing = true;
	}

	public void Stop()
	{
		Playing = false;
	}
}
