/*
 * A resource shop panel that refreshes its ShopItem children on each enable, and closes by button
 * or Escape with a one-second Escape cooldown.
 */
using UnityEngine;

public class ResourcePanel : MovingPanel {
	float nextBackKeyTime;

	void OnEnable () {
		Display();
	}

	void Display () {
		ShopItem[] items = GetComponentsInChildren<ShopItem>();
		foreach (ShopItem item in items) {
			item.Display();
		}
	}

	public void OnClickBack () {
		Hide();
		Service.sound.PlayEffect("button");
	}

	void Update () {
		MovingPanelUpdate();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape acts only when this panel is the top modal and the scene controller allows
			// it.
			if (nextBackKeyTime < Time.realtimeSinceStartup) {
				if (Service.sceneController.TopModal() == gameObject.name && Service.sceneController.CanUseEsc()) {
					OnClickBack();
					nextBackKeyTime = Time.realtimeSinceStartup + 1;
				}
			}
		}
	}
}
