using UnityEngine;

/// <summary>
/// A leaf of the Flower. Fire throws it off along velocity (local units per second); it is gone
/// after a second. It stays put until fired. The prefab sets each leaf's velocity.
/// </summary>
public class FlowerLeap : MonoBehaviour
{
	public Vector3 velocity;

	private bool fired = false;
	private float deltaTimes = 0f;
	private float lifeTime = 1f;

	/// <summary>
	/// Only the first call counts.
	/// </summary>
	public void Fire()
	{
		if (fired) return;

		fired = true;
		deltaTimes = 0f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (!fired) return;

		deltaTimes += Time.deltaTime;
		transform.localPosition += velocity * Time.deltaTime;

		if (deltaTimes >= lifeTime)
		{
			gameObject.SetActive(false);
		}
	}
}
