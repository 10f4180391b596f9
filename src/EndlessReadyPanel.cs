using UnityEngine;
using System.Collections;

/// <summary>
/// The panel shown before an endless run. Its EndlessReadyItem children slide in one after another
/// on Display and out on Hide; the panel deactivates itself once the last item has left.
/// </summary>
public class EndlessReadyPanel : MonoBehaviour
{
	// Match EndlessReadyItem.Hide (0.3 s apart by index) and ResultItemInner's 0.3 s slide.
	private float hideInterval = 0.3f;
	private float slideDuration = 0.3f;

	public void Display()
	{
		gameObject.SetActive(true);

		EndlessReadyItem[] items = GetComponentsInChildren<EndlessReadyItem>(true);
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Display();
			items[i].Show(i, items.Length);
		}
	}

	public void Hide()
	{
		// Nothing is sliding on an inactive panel.
		if (!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
			return;
		}

		EndlessReadyItem[] items = GetComponentsInChildren<EndlessReadyItem>(true);
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Hide(i);
		}

		StartCoroutine(DeactivateAfter((items.Length - 1) * hideInterval + slideDuration));
	}

	IEnumerator DeactivateAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		gameObject.SetActive(false);
	}
}
