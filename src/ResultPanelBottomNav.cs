/*
 * Shows the result screen's bottom navigation. The next stage button is disabled when there is no
 * next stage to go to.
 */
using UnityEngine;

public class ResultPanelBottomNav : MovingPanel
{
	public void Display ()
	{
		UIButton nextStageButton = this.FirstDescendantComponent<UIButton>("NextStageButton");
		if (HasNextStage () == false) {
			nextStageButton.isEnabled = false;
		}

		Show ();
	}

	private bool HasNextStage ()
	{
		if (Service.stage.endlessMode) {
			return false;
		}

		// The next stage is offered only when the current stage has been cleared and is not the
		// last one. With current 5, last cleared 5 and last stage 30 it is enabled. With current 6
		// and last cleared 5 it is not.
		if (Service.stage.currentStageNo > Service.account.me.lastClearStage) {
			return false;
		} else {
			return Service.stage.currentStageNo < Service.stage.lastStageNo;
		}
	}
}
