using UnityEngine;

/// <summary>
/// Shield pickup. Picking up only hides the object; the bird reads lifeTime.
/// </summary>
public class Shield : Iron
{
	public float lifeTime = 10f;

	public void GetShield()
	{
		gameObject.SetActive(false);
	}
}
