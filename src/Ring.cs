/*
 * Orbits a "Ball" child around this object on a 128-unit radius, completing one turn every 4
 * seconds, clockwise or counter-clockwise depending on reverse.
 */
using UnityEngine;

public class Ring : MonoBehaviour
{
	private float length = 128f;
	private float speed = 360f / 4;
	private tk2dSprite ball;
	private float deltaTimes = 0f;
	public bool reverse = false;

	private void Start ()
	{
		ball = this.FirstDescendantComponent<tk2dSprite> ("Ball");
	}
	
	private void Update ()
	{
		deltaTimes += Time.deltaTime * speed;
		// The modulo keeps the angle within 0 to 360, so it never grows without bound. At 90
		// degrees per second, 1 s of play gives 90 degrees.
		deltaTimes %= 360;

		// The ball starts straight above the centre, and that point is rotated by the current
		// angle.
		Vector3 ballPos = new Vector3 (0, length, 0);

		float radian = deltaTimes * Mathf.Deg2Rad;
		if (reverse) {
			radian = -radian;
		}

		ballPos = ballPos.RotateZ (radian);

		ball.transform.localPosition = ballPos;
	}
}
