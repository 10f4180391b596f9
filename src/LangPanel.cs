/*
 * A language panel: each language button stores the code in settings, waits for the settings sync,
 * then reloads the Stage scene so the new language takes effect. Close and Escape hide the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LangPanel : MovingPanel {
	float nextBackKeyTime;

	public void OnClickClose () {
		Hide();
		Service.sound.PlayEffect("button");
	}
	public void OnClickEn () {
		StartCoroutine(UpdateLang("en"));
		Service.sound.PlayEffect("button");
	}
	public void OnClickKo () {
		StartCoroutine(UpdateLang("ko"));
		Service.sound.PlayEffect("button");
	}
	public void OnClickJa () {
		StartCoroutine(UpdateLang("ja"));
		Service.sound.PlayEffect("button");
	}

	IEnumerator UpdateLang (string lang) {
		Service.setting.values.lang = lang;
		// Waiting for the sync first means the choice is saved before the scene reload.
		yield return StartCoroutine(Service.setting.Sync());
		StartCoroutine(Service.sceneController.LoadLevel(Scene.Stage));
	}
	
	void Update () {
		MovingPanelUpdate();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape closes the panel only if it is the top modal, and then not again for one
			// second.
			if (nextBackKeyTime < Time.realtimeSinceStartup) {
				if (Service.sceneController.TopModal() == gameObject.name && Service.sceneController.CanUseEsc()) {
					OnClickClose();
					nextBackKeyTime = Time.realtimeSinceStartup + 1;
				}
			}
		}
	}
}
