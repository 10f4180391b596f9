using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen fade state: alpha 0 is a clear screen, 1 fully covered. The fades are coroutines
/// the caller starts; a newer fade takes over from one still running.
/// </summary>
public class CameraFade : SingletonGameObject<CameraFade>
{
	public float alpha = 0f;

	private int currentFade = 0;

	public IEnumerator FadeIn()
	{
		return Fade(1f, 0f, 0.5f);
	}

	public IEnumerator FadeOut()
	{
		return Fade(0f, 1f, 0.5f);
	}

	/// <summary>
	/// Covers the screen at once and clears it over duration seconds.
	/// </summary>
	public IEnumerator Flash(float duration)
	{
		return Fade(1f, 0f, duration);
	}

	IEnumerator Fade(float from, float to, float duration)
	{
		int fade = ++currentFade;
		float deltaTimes = 0f;
		alpha = from;

		while (deltaTimes < duration)
		{
			yield return null;
			// A fade started later owns alpha from now on.
			if (fade != currentFade)
			{
				yield break;
			}
			deltaTimes += Time.deltaTime;
			alpha = Mathf.Lerp(from, to, Mathf.Min(1f, deltaTimes / duration));
		}

		alpha = to;
	}
}
