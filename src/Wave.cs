/*
 * Bobs the object up and down around its starting local position on a sine wave, with a set
 * amplitude and a period in seconds.
 */
using UnityEngine;

public class Wave : MonoBehaviour {
	
	private Vector3 originPosition = Vector3.zero;
	
	private float process = 0;
	public float offsetLength = 0;
	
	public float amplitude = 0.3f;
	public float waveLength = 5;
	
	private void Start() {
		// offsetLength shifts the starting phase, in seconds.
		process += offsetLength;
		originPosition = this.transform.localPosition;
	}
	
	private void Update() {
		process += Time.deltaTime;
		// Wrapping keeps process within one period, and process divided by waveLength is the
		// fraction of the cycle. For example, 1.25s of 5 is a quarter, which gives full amplitude
		// upward.
		process %= waveLength;
		
		Vector3 nextPos = originPosition;
		nextPos.y += SinWave(process / waveLength, amplitude);
		
		this.transform.localPosition = nextPos;
	}
	
	private float SinWave(float process, float amplitude) {
		float sin = Mathf.Sin(2f * Mathf.PI * process);
		return sin * amplitude;
	}
}
