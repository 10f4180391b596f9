// Stand-in for NGUI's UIWidget (NGUI is not available here): the base of labels and sprites, colour and width only; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int width { get; set; }
}
