/*
 * Spins the child "Pin" about its z axis by `speed` degrees per second.
 */
using UnityEngine;

public class Propeller : MonoBehaviour 
{
	public float								speed				= 90f	;	//360 / 4

	private GameObject							pin									;

	void Start ()
	{
		pin										= this.FirstDescendant("Pin")	;
	}

	void Update ()
	{
		float radians							= Time.deltaTime * speed	;
		pin.transform.Rotate(0f, 0f, radians);

	}
}
