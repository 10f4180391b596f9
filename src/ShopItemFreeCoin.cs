/*
 * The shop-list version of the free-coin reward. On enable, a loop updates the button each second.
 * The button shows the claimable amount when the interval since the last ad has passed, or a
 * disabled "remaining mm:ss" countdown otherwise. A click picks a Google interstitial or Unity Ads
 * by googleAdRate, and both end in ReceiveFreeCoin, which grants coins only. doingReceiveCoin
 * freezes button updates during a claim, and the next tick restores the button.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShopItemFreeCoin : ShopItem {
	// ui
	UIButton buyButton;
	UILabel buyButtonLabel;
	// state
	bool doingReceiveCoin;

	void Awake () {
		buyButton = this.FirstDescendantComponent<UIButton>("BuyButton");
		buyButtonLabel = this.FirstDescendantComponent<UILabel>("Label");
	}

	public override void Display () {
		UpdateFreeCoinButton();
	}

	void OnEnable () {
		// A GameObject's coroutines stop when it is deactivated, so each enable restarts the
		// update loop.
		StartCoroutine(UpdateFreeCoinButtonFrequently());
		doingReceiveCoin = false;
		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
	}

	void OnDisable () {
		GoogleMobileAd.OnInterstitialLoaded -= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened -= OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
		GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
	}

	void OnInterstisialsLoaded() {
		GoogleMobileAd.ShowInterstitialAd();
	}
	void OnInterstitialFailedLoading() {
		StartCoroutine(Service.sceneController.ShowAlertBoxKey("shop.error.can.not.open.ad", AlertBoxType.Ok));
		// The button is not enabled here. The next update tick does it once the flag is clear.
		doingReceiveCoin = false;
	}
	void OnInterstisialsOpen() {
	}
	void OnInterstisialsClosed() {
		// give coin & heart
		StartCoroutine(ReceiveFreeCoin()); 
	}

	IEnumerator UpdateFreeCoinButtonFrequently () {
		WaitForSeconds wait = new WaitForSeconds(1);
		while (true) {
			UpdateFreeCoinButton();
			yield return wait;
		}
	}

	void UpdateFreeCoinButton () {
		long time = Service.time.GetUnixTime();
		long availableTime = Service.account.me.lastAdTimeInShop + Service.shop.freeCoinIntervalInShop;
		// Stops the loop from re-enabling the button while a claim is in progress.
		if (doingReceiveCoin) {
			return;
		}
		if (availableTime < time) {
			buyButton.isEnabled = true;
			string format = Service.stringBundle.Get("shop.receive.free.coin");
			// The localized format receives the coin amount as {0}.
			buyButtonLabel.text = string.Format(format, Service.shop.GetFreeCoinInShop());
		}
		else {
			// Example: 125 s left gives minute 2 and seconds 5, so the label reads "02:05".
			long remain = availableTime - time;
			long minute = remain / 60;
			long seconds = remain % 60;
			StringBuilder builder = new StringBuilder();
			builder.Append(Service.stringBundle.Get("shop.receive.free.coin.remain"));
			builder.Append(" ");
			builder.Append(minute.ToString("#,00"));
			builder.Append(":");
			builder.Append(seconds.ToString("#,00"));
			buyButton.isEnabled = false;
			buyButtonLabel.text = builder.ToString();
		}
	}

	public void OnClickReceiveFreeCoin () {
		Service.sound.PlayEffect("button");
		buyButton.isEnabled = false;
		doingReceiveCoin = true;
		if (UnityEngine.Random.Range(0f, 1f) < Service.account.googleAdRate) {
			// Load will automatically call show when it's done
			GoogleMobileAd.LoadInterstitialAd();
		}
		else {
			StartCoroutine(ShowAdPanelUnityAds());
		}
	} 

	IEnumerator ShowAdPanelUnityAds () {
		// adpanel show
		float start = Time.realtimeSinceStartup;
		while (true) {
			float wait = Time.realtimeSinceStartup - start;
			if (7 < wait) {
				// 무한 대기 방지.
				StartCoroutine(Service.sceneController.ShowAlertBoxKey("shop.error.can.not.open.ad", AlertBoxType.Ok));
				// The button is re-enabled by the next update tick, not here.
				doingReceiveCoin = false;
				yield break;
			}

			if (Advertisement.isReady()) {
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		Advertisement.Show();

		// wait while showing
		while (Advertisement.isShowing) {
			yield return new WaitForSeconds(0.1f);
		}

		// receive
		StartCoroutine(ReceiveFreeCoin());
	}

	/// <summary>
	/// Waits until the AdPanel closes, grants the reward between two half-second pauses, then
	/// destroys the panel.
	/// </summary>
	IEnumerator ShowAdPanelWeb () {
		// adpanel show
		AdPanel panel = this.InstantiateUI<AdPanel>("Shop/AdPanel", transform.parent);
		panel.transform.localPosition = new Vector3(-384, 0, 0);
		yield return StartCoroutine(panel.ShowAndWaitClosing());
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(ReceiveFreeCoin());
		yield return new WaitForSeconds(0.5f);
		Destroy (panel.gameObject);
	}

	IEnumerator ReceiveFreeCoin () {
		int coin = Service.shop.GetFreeCoinInShop();
		// commit to server
		yield return StartCoroutine(Service.shop.ReqFreeCoinInShop(coin));
		yield return StartCoroutine(ShowDropCoinEffect());
		// The next update tick recomputes the button from lastAdTimeInShop.
		doingReceiveCoin = false;
	}

	// -range ~ range 의 위치 반환
	Vector3 RandomPosition (float range) {
		Vector3 position = new Vector3(0, range, 0);
		position = position.RotateZ(Mathf.Deg2Rad * UnityEngine.Random.Range(-180, 180));
		return position;
	}

	IEnumerator ShowDropCoinEffect () {
		string path = "Effect/DropCoin";
		Vector3 position = buyButton.transform.localPosition;
		Service.sound.PlayEffect("star");

		for (int i=0; i<10; ++i) {
			// All 30 effects stay coins, since this reward grants no hearts. They are parented to
			// the buy button.
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, buyButton.transform);
			item.transform.localPosition = position + RandomPosition(20);
		}

		for (int i=0; i<20; ++i) {
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, buyButton.transform);
			item.transform.localPosition = position + RandomPosition(20);
			Service.sound.PlayEffect("star");
			yield return new WaitForSeconds(0.05f);
		}
	}
}
