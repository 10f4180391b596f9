/*
 * Scrolls a randomly chosen ground sprite left at 80 units per second and wraps it every 384
 * units, like the in-game ground.
 */
using UnityEngine;

public class LoadingSceneLand : MonoBehaviour
{
	private tk2dTiledSprite land;
	
	private float speed = 80f;	
	private float width = 384f ;
	
	void Start()
	{
		// The int overload of Random.Range excludes its maximum, so r is 1 to 4, giving land01 to
		// land04.
		int r = Random.Range(1, 5);
		
		land = this.FirstDescendantComponent<tk2dTiledSprite>("LandSprite");
		
		land.SetSprite("land0" + r);
	}
	
	void Update()
	{
		transform.localPosition -= new Vector3(Time.deltaTime * speed, 0, 0);

		if (transform.localPosition.x < -width)
			transform.localPosition += new Vector3(width, 0, 0);
	}
}
