/*
 * Moves a "Thumb" sprite across a 128-unit track to show how far the current run has progressed
 * through the stage's total length.
 */
using UnityEngine;


public class RunProgress : MovingPanel
{
	private tk2dSprite thumb;

	private void Start ()
	{
		thumb = this.FirstDescendantComponent<tk2dSprite> ("Thumb");
	}
	
	private void Update ()
	{
		MovingPanelUpdate();

		if (Service.play.state != PlayState.Play) {
			return;
		}

		// A zero total length is skipped to avoid dividing by zero.
		if (Service.ob.totalLength == 0f) {
			return;
		}

		float ratio = Service.play.currentRun / Service.ob.totalLength;
		Vector3 position = Vector3.zero;
		// A ratio of 0 to 1 maps to x from -64 to 64, so halfway sits at 0.
		position.x = 128f * ratio - 64f;
		thumb.transform.localPosition = position;
	}
}
