using UnityEngine;

/// <summary>
/// Fires volleys of two stones from a volcano as it scrolls left. A volley fires each time its
/// world x crosses the next threshold at 160, 0 and -160, and the volcano deactivates once x is
/// below -320.
/// </summary>
public class Volcano : MonoBehaviour
{
	public bool reverse = false;
	private float nextSpawnX;

	private void Start ()
	{
		nextSpawnX = 160;
	}

	private void Update ()
	{
		float x = transform.position.x;
		// At most one volley fires per frame. Each volley lowers the threshold by 160, so after
		// the third volley the next threshold is -320 and the volcano deactivates instead.
		if (x < -320) {
			gameObject.SetActive (false);
		} else if (x < nextSpawnX) {
			FireInternal ();
			nextSpawnX -= 160;
		}
	}

	private void FireInternal ()
	{
		// One stone is thrown to the left and one to the right, each at 100 units/s sideways and
		// 280 units/s upward.
		Vector3[] offsets = new Vector3[] { new Vector3 (-100, 280, 0), new Vector3 (100, 280, 0) };
		foreach (Vector3 offset in offsets) {
			Vector3 posOffset = new Vector3 (16, 16, 0);

			float vx = offset.x;
			float vy = offset.y;

			// In reverse, both stones start 16 units below the volcano and head downward at 50
			// units/s instead of being thrown up.
			if (reverse) {
				vy = -50f;
				posOffset.y = -16;
			}

			string path = "Prefabs/Effect/VolStone";
			VolStone stone = Service.goPooler.Get<VolStone> (path, transform.parent.gameObject);
			stone.transform.localPosition = this.transform.localPosition + posOffset;
			stone.Play (vx, vy);
		}

		Service.sound.PlayEffect ("volcano");
	}
}
