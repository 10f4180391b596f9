/*
 * A settings menu that toggles background music and sound effects and opens the About and Language
 * panels. A toggle flips the setting, starts a sync without waiting for it, updates the button
 * sprites and applies the change.
 */
using UnityEngine;

public class MenuPanel : MovingPanel {
	float nextBackKeyTime;

	void Start () {
		UpdateButton();
	}
	
	void Update () {
		MovingPanelUpdate();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// One-second cooldown between Escape closes, and only when this panel is the top
			// modal.
			if (nextBackKeyTime < Time.realtimeSinceStartup) {
				if (Service.sceneController.TopModal() == gameObject.name && Service.sceneController.CanUseEsc()) {
					OnClickBack();
					nextBackKeyTime = Time.realtimeSinceStartup + 1;
				}
			}
		}
	}

	/// <summary>
	/// Sets both spriteName and UIButton.normalSprite. The button's normal state would otherwise
	/// show the old image after a hover or press ends.
	/// </summary>
	public void UpdateButton () {
		UISprite bgm = this.FirstDescendantComponent<UISprite>("BgmButton");
		UISprite fx = this.FirstDescendantComponent<UISprite>("FxButton");
		if (Service.setting.values.useBgm) {
			bgm.spriteName = "button_sound_on";
			bgm.GetComponent<UIButton>().normalSprite = "button_sound_on";
		}
		else {
			bgm.spriteName = "button_sound_off";
			bgm.GetComponent<UIButton>().normalSprite = "button_sound_off";
		}

		if (Service.setting.values.useFx) {
			fx.spriteName = "button_sound_fx_on";
			fx.GetComponent<UIButton>().normalSprite = "button_sound_fx_on";
		}
		else {
			fx.spriteName = "button_sound_fx_off";
			fx.GetComponent<UIButton>().normalSprite = "button_sound_fx_off";
		}
	}

	public void OnClickBGM () {
		Service.setting.values.useBgm = !Service.setting.values.useBgm;
		StartCoroutine(Service.setting.Sync());
		UpdateButton();
		// Music starts or stops right away, without waiting for the sync started above.
		if (Service.setting.values.useBgm) {
			Service.sound.PlayBGM();
		}
		else {
			Service.sound.StopBGM();
		}
		Service.sound.PlayEffect("button");
	}

	public void OnClickFx () {
		Service.setting.values.useFx = !Service.setting.values.useFx;
		StartCoroutine(Service.setting.Sync());
		UpdateButton();
		Service.sound.PlayEffect("button");
	}

	public void OnClickBack () {
		Hide();
		Service.sound.PlayEffect("button");
	}
	public void OnClickAbout () {
		this.FirstDescendantComponent<AboutPanel>("AboutPanel").Show();
		Service.sound.PlayEffect("button");
	}
	public void OnClickLang () {
		this.FirstDescendantComponent<LangPanel>("LangPanel").Show();
		Service.sound.PlayEffect("button");
	}
}
