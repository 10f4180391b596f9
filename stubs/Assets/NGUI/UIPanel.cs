// Stand-in for NGUI's UIPanel (NGUI is not available here): alpha, depth and the clipped height, kept as values; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth { get; set; }

	// Height of the panel's clip region; whoever builds the panel sets it.
	public float height { get; set; }
}
