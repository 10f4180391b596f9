/*
 * Scrolls the record marker left at play speed and calls Return once it is below x -400.
 */
using UnityEngine;

public class NewRecordLine : GoItem
{
	void Update()
	{
		transform.localPosition -= new Vector3(Time.deltaTime * Service.play.speed, 0, 0);
		
		if (transform.localPosition.x < - 400)
		{
			Return();
		}
	}
}
