// Stand-in for 2D Toolkit's tk2dSlicedSprite (2D Toolkit is not available here): a tk2dBaseSprite with its dimensions kept as a value.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions { get; set; }
}
