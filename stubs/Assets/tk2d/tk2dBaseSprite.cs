// Stand-in for 2D Toolkit's tk2dBaseSprite (2D Toolkit is not available here): the sprite's name and colour, kept as values; nothing is drawn.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public string spriteName { get; private set; }

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}
