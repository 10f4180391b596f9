/*
 * Places its transform at the center, an edge or a corner of a virtual canvas 512 units tall, then
 * adds a fixed offset.
 */
using UnityEngine;

public class UISimpleArranger : MonoBehaviour {

	public enum AnchroType {
		Center,
		Left,
		Right,
		Top,
		Bottom,
		LeftTop,
		LeftBottom,
		RightTop,
		RightBottom,
	}
	
	public AnchroType anchor;
	public int offsetX = 15;
	public int offsetY = 15;
	
	/// <summary>
	/// Only width is recomputed in Start. Arrange called before Start uses the 512 defaults.
	/// </summary>
	private float height = 512f;
	private float width = 512f;
	
	private void Start() {
		// Width scales 512 by the screen aspect ratio. For example, a 1024x768 screen gives about
		// 682.7.
		width = UnityEngine.Screen.width * (512f / UnityEngine.Screen.height);
		Arrange();
	}
	
	public void Arrange() {
		float hh = width / 2f;
		float hv = height / 2f;
		
		Vector3 pos = Vector3.zero;
		switch (anchor) {
		case AnchroType.Center:
			break;
		case AnchroType.Left:
			pos.x = -hh;
			break;
		case AnchroType.Right:
			pos.x = hh;
			break;
		case AnchroType.Top:
			pos.y = hv;
			break;
		case AnchroType.Bottom:
			pos.y = -hv;
			break;
		case AnchroType.LeftTop:
			pos.x = -hh;
			pos.y = hv;
			break;
		case AnchroType.LeftBottom:
			pos.x = -hh;
			pos.y = -hv;
			break;
		case AnchroType.RightTop:
			pos.x = hh;
			pos.y = hv;
			break;
		case AnchroType.RightBottom:
			pos.x = hh;
			pos.y = -hv;
			break;
		}
		
		// The offset is added after anchoring for every anchor. A positive offset therefore pushes
		// Right and Top anchors past the edge.
		pos.x += offsetX;
		pos.y += offsetY;
		
		transform.localPosition = pos;
	}
	
}
