/*
 * Spawns pooled ash particles under this object forever, one every 0.1 s, for as long as the
 * object is active.
 */
using UnityEngine;
using System.Collections;

public class AshHole : MonoBehaviour
{
	private IEnumerator Start ()
	{
		string path = "Prefabs/UI/Stage/Ash";

		while (true) {
			Ash ash = Service.goPooler.Get<Ash> (path, gameObject);
			ash.Play ();

			yield return new WaitForSeconds (0.1f);
		}
	}
}
