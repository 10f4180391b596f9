/*
 * Runs the stage-select scene. Start scrolls the map so the cat marker sits on the last played
 * stage and fills the coin, AP and rank labels. OnTick refreshes those labels every second, and
 * shop updates refresh them through the event hooked in OnEnable and unhooked in OnDisable. The
 * endless button needs enough cleared stages and one AP, then plays a heart effect before loading
 * the Play scene. Escape with no modal open asks whether to quit, and doingClosingAlert keeps a
 * second prompt from opening.
 */
using UnityEngine;
using System.Collections;

public class StageSceneController : SceneControllerBase {
	tk2dUIScrollableArea map;
	GameObject cat;
	MenuPanel menuPanel;
	ShopPanel shopPanel;
	ResourcePanel resourcePanel;
	float nextBackKeyTime = 0.0f;
	bool doingClosingAlert = false;
	static GoogleMobileAdBanner banner1 = null;
	
	void Awake ()
	{
		InitController(true);
	}
	
	void Start ()
	{
		menuPanel = this.FirstDescendantComponent<MenuPanel>("MenuPanel");
		shopPanel = this.FirstDescendantComponent<ShopPanel>("ShopPanel");
		resourcePanel = this.FirstDescendantComponent<ResourcePanel>("ResourcePanel");
		map = this.FirstDescendantComponent<tk2dUIScrollableArea>("Map");
		cat = this.FirstDescendant("Cat");
		
		map.Value = 1.0f;
		ArrageCat();
		UpdateCoin();

		StartCoroutine(OnTick());
		StartCoroutine(CameraFade.instance.FadeIn());
	}

	IEnumerator Test()
	{
		GameObject content = this.FirstDescendant("Content");
		float speed = 120.0f;
		content.transform.localPosition = new Vector3(-192.0f, 620.0f, 0.0f);
		yield return new WaitForSeconds(1.0f);

		while(true)
		{
			content.transform.localPosition -= new Vector3(0.0f, Time.deltaTime * speed, 0.0f);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Polling once a second lets time-based AP regeneration show in the labels without any event;
	/// the loop ends only when the coroutine is stopped, such as when this object is disabled or
	/// destroyed.
	/// </summary>
	IEnumerator OnTick()
	{
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			UpdateCoin();
		}
	}
	
	void OnEnable()
	{
		Service.shop.onUpdateShop += OnUpdateShop;
	}

	void OnDisable()
	{
		Service.shop.onUpdateShop -= OnUpdateShop;
	}

	void ArrageCat ()
	{
		int playStage = Service.account.me.lastPlayStage;
		StageButton[] stageButtons = GetComponentsInChildren<StageButton>();
		// If no button matches lastPlayStage the cat keeps its current position.
		foreach(StageButton stageButton in stageButtons)
		{
			if(stageButton.stageNo == playStage)
			{
				cat.transform.position = stageButton.transform.position;
				break;
			}
		}
		
		float map_height = 512.0f;
		float content_length = map.ContentLength;
		float bottom_margin = 240.0f;
		float content_height_with_margin = bottom_margin + content_length;
		float cat_position_y_in_map = cat.transform.position.y - bottom_margin;
		// Maps the cat's height to a scroll value: with ContentLength 2000 and cat y 1000, (1000 -
		// 240 + 256 - 30) / 2000 = 0.493, so value is 0.507, then clamped to 0..1.
		float value = 1.0f - (cat_position_y_in_map + map_height / 2.0f - 30.0f) / content_length;
		value = Mathf.Max(value, 0.0f);
		value = Mathf.Min(value, 1.0f);
		map.Value = value;
	}
		
	public void OnClickRank()
	{
		Service.native.ShowLeaderboards();
	}

	public void OnClickAchievements()
	{
		Service.native.ShowAchievements();
	}
	
	public void OnClickEndless()
	{
		Service.sound.PlayEffect("button");

		// The button sound plays even when an entry is already underway and the click is ignored.
		if(Service.stage.doingEnter)
			return;
		
		// Endless mode opens only once lastClearStage reaches endlessEnteranceStage.
		if(Service.account.me.lastClearStage < Service.stage.endlessEnteranceStage)
		{
			StartCoroutine( ShowAlertBox(Service.stringBundle.Get("stage.endless.need.more.clear"), AlertBoxType.Ok, null) );
			return;
		}
		
		if(Service.account.ReduceAp())
		{
			// Unlike StageButton, the stage service is set up here before the effect plays;
			// MoveToStage only sets doingEnter.
			Service.stage.endlessMode = true;
			
			Service.stage.StartNewStage();
			StartCoroutine(MoveToStage());
		}
		else
		{
			string alert = Service.stringBundle.Get("alert.no.heart");
			StartCoroutine( Service.sceneController.ShowAlertBox(alert, AlertBoxType.Ok, null) );
		}
	}
	
	IEnumerator MoveToStage()
	{
		Service.stage.doingEnter = true;
		
		string path = "Prefabs/Effect/HeartEffect";
		
		var rank = this.FirstDescendant("Rank");
		var endlessButton = this.FirstDescendant("EndlessButton");
		// The button's local position shifted 50 units right is used as the effect's local
		// position under Rank.
		Vector3 position = endlessButton.transform.localPosition + new Vector3(50, 0, 0);
		
		HeartEffect effect = Service.goPooler.Get<HeartEffect>(path, rank);
		effect.transform.localPosition = position;
		effect.transform.localScale = Vector3.one;
		Service.sound.PlayEffect("heart");
		
		StartCoroutine(effect.Display());
		yield return new WaitForSeconds(0.75f);
		
		Service.sound.PlayEffect("dadot");
		yield return new WaitForSeconds(0.6f);
		
		StartCoroutine( Service.sceneController.LoadLevel(Scene.Play) );
	}
	
	public void OnClickMenu()
	{
		menuPanel.Show();
		Service.sound.PlayEffect("button");
	}
	
	public void OnClickShop()
	{
		shopPanel.Show();
		Service.sound.PlayEffect("button");
	}
	
	public void OnClickResource()
	{
		resourcePanel.Show();
		Service.sound.PlayEffect("button");
	}

	void UpdateCoin()
	{
		var xx = this.FirstDescendantComponent<UILabel>("CoinValue");
		int coin = Service.account.me.coin;
		// Below a million, coins show grouped, 1234 as "1,234"; from a million up, 2500000 shows
		// as "2.5M".
		if(coin < 1000000)
			xx.text = coin.ToString("#,#0");
		else
			xx.text = string.Format("{0:F1}M", coin / 1000000.0f);

		var apvalue = this.FirstDescendantComponent<UILabel>("HeartValue");
		int ap_total = Service.account.apTotal;
		apvalue.text = ap_total.ToString("#,#0");

		var rankvalue= this.FirstDescendantComponent<UILabel>("RankValue");
		int rank = Service.native.rank;
		// A rank of zero or less shows "???".
		if(rank > 0)
			rankvalue.text = rank.ToString("#,#0");
		else
			rankvalue.text = "???";
	}

	void StartBlinkButton(UIButton button)
	{
		BlinkButton blink = button.GetComponent<BlinkButton>();
		blink.StartBlink("button_base", "button_base_alert");
	}

	void StopBlinkButton(UIButton button)
	{
		BlinkButton blink = button.GetComponent<BlinkButton>();
		blink.StopBlink();
	}

	void OnUpdateShop()
	{
		UpdateCoin();
	}
	
	void Update()
	{
		// GetKey is true every frame while held, so the one-second stamp rearms; it is set before
		// the checks, so even an ignored press blocks the next second.
		if(Input.GetKey(KeyCode.Escape))
		{
			if(nextBackKeyTime < Time.realtimeSinceStartup)
			{
				nextBackKeyTime = Time.realtimeSinceStartup + 1.0f;
				if(doingClosingAlert) return;

				if(Service.sceneController.CountModal() == 0 &&
				   Service.sceneController.CanUseEsc())
				{
					StartCoroutine(QuitApp());
				}
			}
		}
	}

	/// <summary>
	/// The flag is set while the alert is open and cleared after any answer; only Yes quits.
	/// </summary>
	IEnumerator QuitApp()
	{
		if(doingClosingAlert)
			yield break;
		
		string msg = Service.stringBundle.Get("stage.quit.alert");
		AlertBoxOutResult alertResult = new AlertBoxOutResult();
		
		doingClosingAlert = true;
		yield return StartCoroutine( Service.sceneController.ShowAlertBox(msg, AlertBoxType.YesNo, alertResult) );
		doingClosingAlert = false;
		
		if(alertResult.value == AlertBoxResult.Yes)
		{
			Application.Quit();
		}
	}
}
