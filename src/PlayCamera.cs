/*
 * Shakes the camera vertically. Vibration stores the wave count, duration and strength. Each
 * frame, UpdateWave offsets the camera from the fixed (0, 0, -10) by a sine wave whose amplitude
 * decays to zero with an ease-out quad curve.
 */
using UnityEngine;

public class PlayCamera : MonoBehaviour
{
	private int waveCount;
	private float wavePower;
	private float waveDuration;
	private float waveTime;
	private bool doingVibration;
	
	private Vector3 originPosition = new Vector3(0, 0, -10);
	
	public void Vibration(int waveCount, float waveDuration, float wavePower)
	{
		this.waveCount = waveCount;
		this.wavePower = wavePower;
		this.waveDuration = waveDuration;
		doingVibration = true;
		waveTime = 0;
	}
	
	float Wave(float process, int frequency, float amplitude)
	{
		// Multiplying by 2π gives frequency full cycles over the whole duration, so waveCount 3
		// gives three oscillations.
		float sine = Mathf.Sin(6.28318530718f * process * frequency);
		float amp = Ease.easeOutQuad(amplitude, 0, process);
		float result = sine * amp;
		return result;
	}
	
	void UpdateWave()
	{
		// Checked before moving, so the frame after waveTime passes the duration leaves the camera
		// where the last offset put it.
		if (waveTime > waveDuration)
		{
			doingVibration = false;
		}
		
		if (doingVibration)
		{
			float process = waveTime / waveDuration;
			float power = Wave(process, waveCount, wavePower);
			transform.localPosition = Vector3.up * power + originPosition;
			waveTime += Time.deltaTime;
		}
	}
	
	void Update()
	{
		UpdateWave();
	}
}
