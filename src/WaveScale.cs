/*
 * Pulses the local scale around baseScale on a sine wave, using the same phase and period scheme
 * as Wave.
 */
using UnityEngine;

public class WaveScale : MonoBehaviour {
	
	public Vector3 baseScale = Vector3.one;
	
	private float process = 0;
	public float offsetLength = 0;
	
	public float amplitude = 0.1f;
	public float waveLength = 5;
	
	private void Start() {
		process += offsetLength;
	}
	
	private void Update() {
		process += Time.deltaTime;
		process %= waveLength;
		
		// Scale is baseScale times one plus the sine term. For example, amplitude 0.1 swings
		// between 0.9 and 1.1 of the base scale.
		Vector3 nextPos = baseScale + baseScale * SinWave(process / waveLength, amplitude);
		
		this.transform.localScale = nextPos;
	}
	
	private float SinWave(float process, float amplitude) {
		float sin = Mathf.Sin(2f * Mathf.PI * process);
		return sin * amplitude;
	}
}
