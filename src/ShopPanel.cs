using UnityEngine;

/// <summary>
/// Slide-in shop with item and bonus tabs; Escape closes it only while it is the top modal.
/// </summary>
public class ShopPanel : MovingPanel {
	float nextBackKeyTime = 0.0f;
	ItemPanel itemPanel;
	BonusPanel bonusPanel;
	Color tabOn = new Color32(21, 165, 255, 255);
	Color tabOff = new Color32(25, 128, 182, 255);

	void Awake()
	{
		itemPanel = this.FirstDescendantComponent<ItemPanel>("ItemPanel");
		bonusPanel = this.FirstDescendantComponent<BonusPanel>("BonusPanel");
	}

	public void OnClickBack()
	{
		// Ignores clicks for one second after an Escape-triggered close, so the held key cannot
		// act twice.
		if(Time.realtimeSinceStartup < nextBackKeyTime) return;

		Hide();
		Service.sound.PlayEffect("button");
	}

	public void ShowItemTab()
	{
		itemPanel.gameObject.SetActive(true);
		bonusPanel.gameObject.SetActive(false);
		this.FirstDescendantComponent<UISprite>("Tab01").color = tabOn;
		this.FirstDescendantComponent<UISprite>("Tab02").color = tabOff;
	}
	
	public void ShowBonusTab()
	{
		itemPanel.gameObject.SetActive(false);
		bonusPanel.gameObject.SetActive(true);
		this.FirstDescendantComponent<UISprite>("Tab01").color = tabOff;
		this.FirstDescendantComponent<UISprite>("Tab02").color = tabOn;
	}

	void Update()
	{
		MovingPanelUpdate();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// GetKeyDown fires once a press, even a held one; the top-modal check keeps it from
			// closing more than this panel, and the timestamp gate ignores another within a second.
			if(nextBackKeyTime < Time.realtimeSinceStartup &&
			   Service.sceneController.TopModal() == this.gameObject.name &&
			   Service.sceneController.CanUseEsc())
			{
				OnClickBack();
				nextBackKeyTime = Time.realtimeSinceStartup + 1.0f;
			}
		}
	}
}
