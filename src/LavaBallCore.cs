/*
 * Animates a lava ball in two phases. Fire resets it and activates it. Phase 1 rises from y -32 to
 * 224 with an ease-out over 1.5 s. The ball then flips vertically, and phase 2 falls back with an
 * ease-in before the object deactivates.
 */
using UnityEngine;

public class LavaBallCore : MonoBehaviour
{
	private Vector3 from = new Vector3(0f, -32f, 0f);
	private Vector3 to = new Vector3(0f, 224f, 0f);
	private float deltaTimes;
	private int phase;
	private float duration = 1.5f;
	
	public void Fire()
	{
		deltaTimes = 0;
		phase = 1;
		transform.localScale = Vector3.one;
		gameObject.SetActive(true);
	}
	
	void Update()
	{
		if (phase == 0) return;
		
		deltaTimes += Time.deltaTime;
		// Clamping lets the final frame of each phase reach its endpoint exactly.
		if (deltaTimes > duration)
			deltaTimes = duration;
						
		if (phase == 1)
		{
			float t = Ease.easeOutSine(0, 1, deltaTimes / duration);
			transform.localPosition = Vector3.Lerp(from, to, t);
			
			if (deltaTimes >= duration)
			{
				deltaTimes = 0;
				phase = 2;
				transform.localScale = new Vector3(1, -1, 1);
			}
		}
		else if (phase == 2)
		{
			// The eased value runs from 1 toward 0, so the same from/to lerp carries the ball back
			// down.
			float t = Ease.easeInSine(1, 0, deltaTimes / duration);
			transform.localPosition = Vector3.Lerp(from, to, t);
			
			if (deltaTimes >= duration)
			{
				phase = 0;
				deltaTimes = 0;
				transform.localScale = Vector3.one;
				gameObject.SetActive(false);
			}
		}

	}
}
