// Stand-in for NGUI's UIScrollView (NGUI is not available here): only its panel, the UIPanel on the same object; it does not scroll.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}
}
