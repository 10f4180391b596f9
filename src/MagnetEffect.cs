using UnityEngine;

/// <summary>
/// The bird's magnet aura; its children pulse on their own (MagnetEffectItem).
/// </summary>
public class MagnetEffect : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
