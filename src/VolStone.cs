using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a pooled volcano stone under gravity while it spins. It leaves a pooled cloud at its
/// position every 0.15 s, and it is returned to the pool once it leaves the play area.
/// </summary>
public class VolStone : GoItem
{
	private Vector3 velocity;
	private float rotation;

	public void Play (float vx, float vy)
	{
		rotation = Random.Range (-90, 90);
		// The cloud trail runs for as long as the stone stays active, and its first cloud appears
		// after 0.15 s.
		StartCoroutine (Fire ());
		this.velocity.x = vx;
		this.velocity.y = vy;
	}

	private IEnumerator Fire ()
	{
		string path = "Prefabs/Effect/VolStoneCloud";

		while (true) {
			yield return new WaitForSeconds (0.15f);

			// Clouds are created under the stone's parent, so they stay where they were left
			// instead of moving with the stone.
			VolStoneCloud cloud = Service.goPooler.Get<VolStoneCloud> (path, transform.parent.gameObject);
			cloud.transform.localPosition = this.transform.localPosition;
			cloud.Play ();
		}
	}

	private void Update ()
	{
		// Gravity is 150 units/s², so a stone launched at 280 units/s upward peaks after about 1.9
		// s.
		velocity.y -= Time.deltaTime * 150;
		transform.Rotate (0, 0, rotation * Time.deltaTime);

		transform.localPosition += velocity * Time.deltaTime;

		// The stone is returned when it passes x -280 or falls below y -280.
		if (transform.localPosition.x < -280f || transform.localPosition.y < -280f) {
			Return ();
		}
	}
}
