/*
 * An Iron subclass with a lifetime value, whose GetMagnet only deactivates the object.
 */
using UnityEngine;

public class Magnet : Iron
{
	public float lifeTime = 10f;
	
	public void GetMagnet ()
	{
		gameObject.SetActive(false);
	}
}
