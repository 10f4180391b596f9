/*
 * Moves the object back and forth at speed units per second between its start and a point
 * amount*32 units up. The diagonal types also shift that point left or right by the same amount.
 */
using UnityEngine;

public class MoingWood : MonoBehaviour
{
	public int amount = 3;
	public float speed = 32f;
	private float duration;
	private float deltaTimes;
	private Vector3 start;
	private Vector3 end;
	public int iteration = 0;
	public MovingWoodType movingType;
	
	void Start()
	{
		// Time for one leg; for example, amount 3 at speed 32 gives 96 / 32 = 3 seconds each way.
		duration = (amount * 32) / speed;
		start = transform.localPosition;
		end = transform.localPosition;
		end.y += amount * 32;
		
		if (movingType == MovingWoodType.Diagonal45)
			end.x -= amount * 32;
		else if (movingType == MovingWoodType.Diagonal135)
			end.x += amount * 32;
	}
	
	void Update()
	{
		deltaTimes += Time.deltaTime;
		if (deltaTimes > duration)
		{
			deltaTimes = 0;
			iteration++;
		}
		float t = deltaTimes / duration;
		// Odd iterations reverse t, so every second leg runs from end back to start.
		if (iteration % 2 != 0) t = 1 - t;
		transform.localPosition = Vector3.Lerp(start, end, t);
	}
}
