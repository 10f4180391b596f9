/*
 * Drives the shield sprite. It pulses its scale continuously and, after Blink, flashes between
 * invisible and white until Show or Hide resets it.
 */
using UnityEngine;

public class ShieldEffect : MonoBehaviour
{
	public bool doingBlink {
		get;
		internal set;
	}

	private tk2dSprite sprite;
	private float deltaTimes;
	private int blinkPhase;
	private float blinkInterval = 0.1f;

	// wave
	private float waveProcess;

	private void Awake ()
	{
		sprite = GetComponent<tk2dSprite> ();
		doingBlink = false;
	}

	private void Update ()
	{
		if (doingBlink) {
			deltaTimes += Time.deltaTime;

			// Every time more than 0.1 s passes, the colour toggles. Even phases turn the sprite
			// fully transparent and odd phases restore white, so the first flash hides it.
			if (deltaTimes > blinkInterval) {
				deltaTimes = 0f;

				if (blinkPhase % 2 == 0) {
					sprite.color = new Color (0f, 0f, 0f, 0f);
				} else {
					sprite.color = Color.white;
				}

				blinkPhase++;
			}
		}

		// wave
		var waveHour = 0.5f;
		waveProcess += Time.deltaTime;
		waveProcess %= waveHour;
		// The scale follows a sine wave with a 0.5 s period, between 0.95 and 1.05.
		transform.localScale = Vector3.one * (1 + SinWave (waveProcess / waveHour, 0.05f));
	}

	public void Show ()
	{
		gameObject.SetActive (true);
		doingBlink = false;
		sprite.color = Color.white;
		waveProcess = 0;
	}

	public void Hide ()
	{
		// An already inactive shield is left untouched.
		if (gameObject.activeSelf == false) {
			return;
		}
		gameObject.SetActive (false);
		doingBlink = false;
		sprite.color = Color.white;
	}

	/// <summary>
	/// The flashing keeps going with no end of its own. Only Show or Hide stops it and restores
	/// white.
	/// </summary>
	public void Blink ()
	{
		doingBlink = true;
		blinkPhase = 0;
		deltaTimes = 0f;
	}

	private float SinWave (float process, float amplitude)
	{
		float c = Mathf.Sin (2 * Mathf.PI * process);
		return c * amplitude;
	}
}
