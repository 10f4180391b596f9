/*
 * Animates the sea background by switching between two tiled sprite frames about once per second.
 */
using UnityEngine;

public class BackgroundSea : MonoBehaviour
{
	private tk2dTiledSprite sprite;
	private float deltaTimes;
	private int iteration = 0;

	private void Start ()
	{
		sprite = GetComponent<tk2dTiledSprite> ();
	}

	private void Update ()
	{
		deltaTimes += Time.deltaTime;

		if (deltaTimes > 1f) {
			// Resetting to zero rather than subtracting one drops any overshoot, so each swap
			// comes slightly later than one second.
			deltaTimes = 0f;
			iteration++;
			// The iteration parity picks the frame, so the name alternates between "sea1_0" and
			// "sea1_1".
			int i = iteration % 2;
			sprite.SetSprite ("sea1_" + i.ToString());
		}
	}
}
