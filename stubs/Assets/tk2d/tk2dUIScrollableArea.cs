// Stand-in for 2D Toolkit's tk2dUIScrollableArea (2D Toolkit is not available here): the content length and the scroll value (0..1), kept as values; nothing moves.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	float mValue;

	public float ContentLength { get; set; }

	public float Value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
