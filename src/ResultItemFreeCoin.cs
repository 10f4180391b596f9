/*
 * Result panel entry that grants free coins and hearts for watching an ad. It appears once 180 s
 * have passed since the stored in-game ad time, and `Display` stamps the current time and syncs
 * the account. A tap disables the button and plays either a Google interstitial (with probability
 * `googleAdRate`) or a Unity Ads video. A finished ad leads to `ReceiveFreeCoin`, which adds
 * hearts, requests the coins from the shop and plays a mixed coin and heart shower. The Google ad
 * callbacks are subscribed only while this component is enabled.
 */
using UnityEngine;
using System.Collections;
using System;
using Model;

public class ResultItemFreeCoin : ResultItem 
{
	/// <summary>
	/// Seconds, compared against the Unix timestamps of `UnixTimestampFromDateTime`.
	/// </summary>
	private int									freeCoinInterval	= 180			; // 3 minutes
	private int									freeCoinAmount							;
	private int									freeHeartAmount							;
	private BlinkButton							blinkButton								;
	private UIButton							receiveButton							;

	void Awake()
	{
		blinkButton								= this.FirstDescendantComponent<BlinkButton>(	"CoinButton");
		receiveButton							= this.FirstDescendantComponent<UIButton>(	"CoinButton");
	}

	public override void Display()
	{
		blinkButton								= this.FirstDescendantComponent<BlinkButton>(	"CoinButton")				;
		blinkButton.StartBlink("button_base", "button_base_alert");
		freeCoinAmount							= Service.shop.GetFreeCoinInGame()							;
		freeHeartAmount							= Service.shop.GetFreeHeart()								;
		UILabel coinLabelAmount					= this.FirstDescendantComponent<UILabel>("CoinValue")			;
		UILabel heartLabelAmount				= this.FirstDescendantComponent<UILabel>("HeartValue")			;
		coinLabelAmount.text					= freeCoinAmount.ToString()									;
		heartLabelAmount.text					= freeHeartAmount.ToString()								;
		// The time is stamped when the item is displayed, not when the reward is given, so the
		// interval runs from showing.
		Service.account.me.lastAdTimeInGame		= UnixTimestampFromDateTime(DateTime.Now)					;
		StartCoroutine( Service.account.SyncAccount() )														;
	}
	
	public override bool NeedToShow()
	{
		long now								= UnixTimestampFromDateTime(DateTime.Now);
		// For example, with lastAdTimeInGame 1000, a `now` of 1181 shows the item, while 1180 does
		// not.
		if (Service.account.me.lastAdTimeInGame + freeCoinInterval < now){
			return true									;
		}
		return false									;
	}
	
	public override float QueryHeight()
	{
		return 48f;
	}
	
	public override float QueryTimeTakes()
	{
		return 0.3f;
	}

	public void OnClickFreeCoin()
	{
		Service.sound.PlayEffect("button");

		blinkButton.StopBlink();
		// Disabled at once so a second tap cannot request another ad; only an ad that fails to load
		// enables it again.
		receiveButton.isEnabled					= false;
		// With a `googleAdRate` of 0.3, about 30% of taps load a Google interstitial and the rest
		// use Unity Ads.
		if (UnityEngine.Random.Range(0f, 1f) < Service.account.googleAdRate){
			GoogleMobileAd.LoadInterstitialAd();
		}
		else{
			StartCoroutine( ShowAdPanelUnityAds() );
		}
	}

    /// <summary>
    /// Polls every 0.1 real seconds for up to 7 s until an ad is ready. On timeout it alerts and
    /// re-enables the button. Otherwise it waits while the ad shows, then grants the reward.
    /// </summary>
    IEnumerator ShowAdPanelUnityAds()
    {
        float start = Time.realtimeSinceStartup;
        while (true)
        {
            float wait = Time.realtimeSinceStartup - start;
            if (wait > 7)
            {
                StartCoroutine(Service.sceneController.ShowAlertBoxKey("shop.error.can.not.open.ad", AlertBoxType.Ok));
                receiveButton.isEnabled = true;
                yield break;
            }
            if (UnityEngine.Advertisements.Advertisement.isReady())
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        UnityEngine.Advertisements.Advertisement.Show();
        while (UnityEngine.Advertisements.Advertisement.isShowing)
        {
            yield return new WaitForSeconds(0.1f);
        }
        StartCoroutine(ReceiveFreeCoin());
    }

	IEnumerator ShowAdPanelWeb()
	{
		AdPanel												panel				= this.InstantiateUI<AdPanel>("Shop/AdPanel", transform.parent)	;
		panel.transform.localPosition						= new Vector3(	-384f, 0, 0						)							;
		yield return StartCoroutine(						panel.ShowAndWaitClosing()			)										;
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine( ReceiveFreeCoin() );
		yield return new WaitForSeconds(0.5f);
		StartCoroutine( ReceiveFreeCoin() );

		Destroy(panel.gameObject);
	}

	/// <summary>
	/// Converts to UTC and counts whole seconds since 1970-01-01; for example, one day past the
	/// epoch gives 86400.
	/// </summary>
	public long UnixTimestampFromDateTime(DateTime date)
	{
		date				= date.ToUniversalTime();
		long unixTimestamp	= date.Ticks - new DateTime(1970, 1, 1).Ticks;
		unixTimestamp		/= TimeSpan.TicksPerSecond;
		return unixTimestamp;
	}
	
	void OnInterstisialsLoaded()
	{
		GoogleMobileAd.ShowInterstitialAd ()									;
	}
	
	void OnInterstitialFailedLoading()
	{
		// A load failure is the only shown path for the Google ad that enables the button again.
		StartCoroutine(Service.sceneController.ShowAlertBoxKey("shop.error.can.not.open.ad", AlertBoxType.Ok));
		receiveButton.isEnabled					= true;
	}
	void OnInterstisialsOpen()
	{
	}
	
	void OnInterstisialsClosed()
	{
		StartCoroutine( ReceiveFreeCoin() );
	}

	IEnumerator ReceiveFreeCoin()
	{
		Service.account.IncreseAp(freeHeartAmount);
		yield return StartCoroutine( Service.shop.ReqFreeCoinInGame(freeCoinAmount) );
		yield return StartCoroutine( ShowDropCoinEffect() );
	}
	
	/// <summary>
	/// Odd-indexed drops become hearts, so coins and hearts alternate. Ten fall at once, then
	/// twenty more at 0.05 s intervals.
	/// </summary>
	IEnumerator ShowDropCoinEffect()
	{
		const string										path		= "Effect/DropCoin"		;
		Service.sound.PlayEffect("star");
		for (int i=0; i<10; i++)
		{
			DropCoinEffect dropCoin		= this.InstantiateUI<DropCoinEffect>(path, receiveButton.transform);
			dropCoin.transform.localPosition = RandomPosition(20);
			if (i % 2 == 1){
				dropCoin.CoinToHeart();
			}
		}
		
		for (int i=0; i<20; i++)
		{
			DropCoinEffect dropCoin		= this.InstantiateUI<DropCoinEffect>(path, receiveButton.transform);
			dropCoin.transform.localPosition = RandomPosition(20);
			if (i % 2 == 1){
				dropCoin.CoinToHeart();
			}

			Service.sound.PlayEffect("star");
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	Vector3 RandomPosition(float range)
	{
		Vector3 pos				= new Vector3(0, range, 0);
		pos = pos.RotateZ(	0.017453292f * UnityEngine.Random.Range(-180, 180));
		return pos;
	}

	/// <summary>
	/// Paired with `OnDisable`, so callbacks reach only an enabled item.
	/// </summary>
	void OnEnable()
	{
		GoogleMobileAd.OnInterstitialLoaded		+= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened		+= OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed		+= OnInterstisialsClosed;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
	}
	
	void OnDisable()
	{
		GoogleMobileAd.OnInterstitialLoaded		-= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened		-= OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed		-= OnInterstisialsClosed;
		GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
	}
}
