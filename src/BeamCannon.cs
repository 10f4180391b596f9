/*
 * Fires the child Beam each time the cannon's world x drops below a threshold while still right of
 * -144. Each shot moves the threshold left by (interval + ballWidth) * 32 units, which is 256 with
 * the defaults. Within the 64 units before a shot, the barrel tints from white toward red.
 */
using UnityEngine;

public class BeamCannon : MonoBehaviour
{
	private string ballPath = "Prefabs/Etc/CannonBall";

	public int ballImage;

	public float interval = 7f;

	public int ballWidth = 1;

	public CannonBallDirection direction;

	private float nextSpawnX = 80f;

	private Beam beam;

	private tk2dSprite barrel;

	private void Start()
	{
		nextSpawnX -= transform.localPosition.x % 64f;

		beam = this.FirstDescendantComponent<Beam>("Beam");
		barrel = this.FirstDescendantComponent<tk2dSprite>("Barrel");
	}

	private void Update()
	{
		if(transform.position.x < nextSpawnX && transform.position.x > -144f)
		{
			nextSpawnX -= (interval + ballWidth) * 32;

			beam.Fire();
			barrel.color = Color.white;
		}
		else if(transform.position.x < nextSpawnX + 64f)
		{
			// remain is near 0 just inside the 64-unit zone and near 64 at the threshold, so the
			// red deepens as the shot nears.
			float remain = nextSpawnX + 64f - transform.position.x;
			barrel.color = Color.Lerp(Color.white, Color.red, remain / 64f);
		}
	}
}
