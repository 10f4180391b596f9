/*
 * Result entry asking the player to rate the app. It appears only when the app is not yet rated,
 * at least 10 stages are cleared, and a star was earned (campaign) or the score is at least half
 * the best (endless), and then only on a 1-in-8 roll. A tap marks the app recommended, syncs and
 * opens the store URL.
 */
using UnityEngine;
using Model;

public class ResultItemRateApp : ResultItem 
{
	public override void Display()
	{
		BlinkButton blinkButton						= this.FirstDescendantComponent<BlinkButton>("RateButton")		;
		blinkButton.StartBlink("button_base", "button_base_alert");
	}

	public override bool NeedToShow()
	{
		if (Service.account.me.recommended)				return false;
		if (Service.account.me.lastClearStage < 10)		return false;
		if (!Service.stage.endlessMode){
			if (Service.play.star == 0)						return false;
		}
		else{
			// With a best score of 1000, a score of 499 hides the item.
			if (Service.play.score < Service.account.me.bestScore / 2) return false;
		}
		return UnityEngine.Random.Range(0, 8) == 0;
	}

	public void OnClickRate()
	{
		Service.sound.PlayEffect("button");
		Service.account.me.recommended				= true;
		StartCoroutine( Service.account.SyncAccount() );
		string url									= Service.stringBundle.Get("common.google.play.url");
		Application.OpenURL(url);
	}

	public override float QueryHeight()
	{
		return 48f;
	}
	
	public override float QueryTimeTakes()
	{
		return 0.3f;
	}
}
