/*
 * Handles closing the about panel from its close button or from the Escape key, and drives the
 * panel's movement each frame through MovingPanelUpdate.
 */
using UnityEngine;

public class AboutPanel : MovingPanel
{
	private float nextBackKeyTime;

	public void OnClickClose ()
	{
		Service.sound.PlayEffect ("button");
		Hide ();
	}

	private void Update ()
	{
		MovingPanelUpdate ();

		// Escape closes the panel only when it is the top modal, Escape is allowed, and the
		// one-second cooldown has passed. Real time is used, so the cooldown does not depend on
		// the game's time scale.
		if (Input.GetKeyDown (KeyCode.Escape)
			&& nextBackKeyTime < Time.realtimeSinceStartup 
			&& Service.sceneController.TopModal () == gameObject.name 
			&& Service.sceneController.CanUseEsc ()) {
			OnClickClose ();
			nextBackKeyTime = Time.realtimeSinceStartup + 1.0f;
		}
	}
}
