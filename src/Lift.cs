/*
 * Waits until this object's world x passes -54, then eases the child lift over 1.6 s between y -16
 * and 184 at x 48. The up flag picks the direction. The object deactivates once x falls below
 * -320.
 */
using UnityEngine;

public class Lift : MonoBehaviour
{
	private GameObject lift;
	public bool up = true;
	private bool fired;
	float nextSpawnX;
	private float duration = 1.6f;
	private float deltaTimes;
	
	private Vector3 from;
	private Vector3 to;
	
	void Start()
	{
		lift = this.FirstDescendant("Lift");
		nextSpawnX = -54f;
		from.x = 48f;
		to.x = 48f;
		if (up)
		{
			from.y = -16f;
			to.y = 184f;
		}
		else
		{
			from.y = 184f;
			to.y = -16f;
		}
	}
	
	void Move()
	{
		deltaTimes += Time.deltaTime;
		// Clamping holds the lift at its end point after the move finishes.
		deltaTimes = Mathf.Min (deltaTimes, duration);
		float t = deltaTimes / duration;
		lift.transform.localPosition = Vector3.Lerp(from, to, Ease.easeInOutSine(0, 1, t));
	}
	
	void Update()
	{
		float x = transform.position.x;
		
		if (fired)
		{
			if (x < -320f)
			{
				gameObject.SetActive(false);
			}
			Move();
			return;
		}
		
		if (x < nextSpawnX)
		{
			fired = true;
		}
	}
}
