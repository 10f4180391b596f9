/*
 * Computes the vertical scroll offset that brings a given item index into view, clamped so the
 * view stays within the list.
 */
using UnityEngine;

public static class UIScrollViewExtensions {
	public static Vector3 GetVerticalStartingPosition(this UIScrollView v, int index, int childCount, float height) {
		float frameHeight = v.panel.height;
		float max = height * childCount - frameHeight/2f - height / 2f;
		float min = frameHeight/2 - height / 2f;
		
		// For example, with height 100, 10 items and a frame of 400: max is 750 and min is 150.
		// Index 0 gives 150 and index 9 gives 750.
		float offset = height * index;
		offset = Mathf.Min(max, offset);
		offset = Mathf.Max(min, offset);
		
		return new Vector3(0, offset, 0);
	}
	
}
