/*
 * Fires the child lava ball each time this object's world x drops below a threshold, then moves
 * that threshold interval*32 further left.
 */
using UnityEngine;

public class LavaBall : MonoBehaviour
{
	private LavaBallCore core;
	public float interval = 10f;
	private float nextSpawnX = 32f * 8;
	
	void Start()
	{
		core = this.FirstDescendantComponent<LavaBallCore>("Core");
	}
	
	void Update()
	{
		float x = transform.position.x;
		if (x < nextSpawnX)
		{
			nextSpawnX -= interval * 32f;
			core.Fire();
		}
	}
}
