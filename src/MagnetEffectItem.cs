/*
 * Pulses a sprite every half second. Its scale shrinks from startScale to half, and its alpha
 * moves from startAlpha to endAlpha, before both snap back.
 */
using UnityEngine;

public class MagnetEffectItem : MonoBehaviour
{
	public float startAlpha = 0;
	public float endAlpha = 1;
	public float startScale = 1;
	
	float deltaTimes = 0;
	float interval = 0.5f;
	private tk2dSprite effect;
	
	void Awake()
	{
		effect = GetComponent<tk2dSprite>() as tk2dSprite;
	}
	
	void Update ()
	{
		deltaTimes += Time.deltaTime;
		// Resetting to zero instead of subtracting the interval drops any time beyond 0.5 s, so
		// each cycle restarts cleanly.
		if (deltaTimes > interval)
			deltaTimes = 0;
		
		float t = deltaTimes / interval;
		
		Vector3 scale = Vector3.one * startScale;
		effect.transform.localScale = Vector3.Lerp(scale, scale * 0.5f, t);
		effect.color = new Color(1, 1, 1, Mathf.Lerp(startAlpha, endAlpha, t));
	}
}
