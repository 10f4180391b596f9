/*
 * Slides a free-reward panel in when the shop's free-coin interval has passed since the account's
 * last ad, and grants coins and hearts after the player watches an ad. Start polls once a second,
 * refreshing the amount labels and calling Trigger, which shows the panel when it is hidden and
 * the interval has elapsed. A click picks a Google interstitial or Unity Ads at random by
 * googleAdRate. Both paths end in ReceiveFreeCoin, which commits the reward, plays the drop
 * effect, slides the panel back and re-enables the button. doingReceiveCoin and the button's
 * enabled state are shared by these paths to block repeated requests.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.Advertisements;

/* 좌측 가운데 보이는 무료 충전 패널 */
public class FreeRewardPanel : MonoBehaviour {
	/// <summary>
	/// Turned on by Move while the panel is shown and off when it hides.
	/// </summary>
	public GameObject eventEater;

	GameObject reward;
	Vector3 from;
	Vector3 to;

	// ui
	UIButton adsButton;
	UILabel coinValue;
	UILabel heartValue;

	// state
	bool doingReceiveCoin;  // 요청 중복오류 방지
	bool isShown;           // 나타나 있나 확인

	// global
	float width = 192f;  // 고정 사이즈에 따른 해상도 변환 시 폭 길이

	void Awake () {
		reward = this.FirstDescendant("FreeReward");
		adsButton = this.FirstDescendantComponent<UIButton>("FreeReward");
		coinValue = this.FirstDescendantComponent<UILabel>("CoinValue");
		heartValue = this.FirstDescendantComponent<UILabel>("HeartValue");
		// Half the screen width in units where screen height is 512; e.g. 1024x768 gives
		// 1024*512/768/2 ≈ 341.3, so the shown x is about -356.3.
		width = Screen.width * (512f/Screen.height) / 2;
		from = reward.transform.localPosition;
		to = from;
		to.x = -width - 15;
	}

	/// <summary>
	/// Runs as a coroutine, so the first refresh and check happen after one second, not on the
	/// first frame.
	/// </summary>
	IEnumerator Start () {
		// 1초 간격으로 충전량 표시 갱신 및 나타나는지 확인
		var refreshWait = new WaitForSeconds(1);
		while (true) {
			yield return refreshWait;
			Refresh();
			Trigger();
		}
	}

	void Trigger () {
		if (!isShown) {
			long time = Service.time.GetUnixTime();
			long availableTime = Service.account.me.lastAdTimeInShop + Service.shop.freeCoinIntervalInShop;
			// Strictly later than lastAdTimeInShop plus the interval. Move sets isShown at once,
			// so a second Show is not started while the panel is sliding.
			if (availableTime < time) {
				Show();
			}
		}
	}

	void Refresh () {
		coinValue.text = Service.shop.GetFreeCoinInShop().ToString();
		heartValue.text = Service.shop.GetFreeHeart().ToString();
	}
	
	void Show () {
		StartCoroutine(Move(true));
	}

	void Hide () {
		StartCoroutine(Move(false));
	}

	/// <summary>
	/// isShown and eventEater change before the slide starts. Progress is clamped to 1 and eased by
	/// easeOutQuad over one second. The position is written before the break check, so the exact
	/// end point is reached. Example: after 0.5 s, process is 0.5.
	/// </summary>
	IEnumerator Move (bool show) {
		var duration = 1f;
		var deltaTimes = 0f;
		isShown = show;
		eventEater.SetActive(show);
		while (true) {
			deltaTimes += Time.deltaTime;
			deltaTimes = Mathf.Min(deltaTimes, duration);
			var process = deltaTimes/duration;
			var ease = Ease.easeOutQuad(0, 1, process);
			if (show) {
				reward.transform.localPosition = Vector3.Lerp(from, to, ease);
			}
			else {
				reward.transform.localPosition = Vector3.Lerp(to, from, ease);
			}
			yield return new WaitForEndOfFrame();
			if (process >= 1) {
				break;
			}
		}
	}

	public void OnClickReceiveFreeCoin () {
		Service.sound.PlayEffect("button");
		adsButton.isEnabled = false;
		doingReceiveCoin = true;
		// A rate of 0.3 sends roughly 30% of clicks to the Google interstitial. The reward then
		// comes from OnInterstisialsClosed.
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
			// Polls every 0.1 s of real time for up to 7 s. On timeout it alerts and restores the
			// button so the player can retry.
			if (7 < wait) {
				// 무한 대기 방지.
				StartCoroutine(Service.sceneController.ShowAlertBoxKey("shop.error.can.not.open.ad", AlertBoxType.Ok));
				doingReceiveCoin = false;
				adsButton.isEnabled = true;
				yield break;
			}

			if (Advertisement.isReady()) {
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		// The reward starts once isShowing turns false. How the ad ended is not checked.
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

	/// <summary>
	/// Hearts are added locally through IncreseAp, while coins go through the shop request. The
	/// slide-out is awaited before saving and re-enabling the button.
	/// </summary>
	IEnumerator ReceiveFreeCoin () {
		// commit to server
		int coin = Service.shop.GetFreeCoinInShop();
		int heart = Service.shop.GetFreeHeart();
		Service.account.IncreseAp(heart);
		yield return StartCoroutine(Service.shop.ReqFreeCoinInShop(coin));
		yield return StartCoroutine(ShowDropCoinEffect());

		// close
		yield return StartCoroutine(Move(false));
		Service.noti.Save();
		doingReceiveCoin = false;
		adsButton.isEnabled = true;
	}

	// -range ~ range 의 위치 반환
	Vector3 RandomPosition (float range) {
		Vector3 position = new Vector3(0, range, 0);
		position = position.RotateZ(Mathf.Deg2Rad * UnityEngine.Random.Range(-180, 180));
		return position;
	}

	// 드랍 코인 나타나는 이펙트
	IEnumerator ShowDropCoinEffect () {
		string path = "Effect/DropCoin";
		Vector3 position = adsButton.transform.localPosition;
		// Effects are centred 220 units to the right of the ad button.
		position.x += 220;
		Service.sound.PlayEffect("star");

		// first 10 effects, every second one a heart
		for (int i=0; i<10; ++i) {
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, transform);
			item.transform.localPosition = position + this.RandomPosition(20);
			if (i % 2 == 1) {
				item.CoinToHeart();
			}
		}

		// remains
		for (int i=0; i<20; ++i) {
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, transform);
			item.transform.localPosition = position + this.RandomPosition(20);
			Service.sound.PlayEffect("star");
			if (i % 2 == 1) {
				item.CoinToHeart();
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// The Google events are static, so each subscription here is paired with the unsubscribe in
	/// OnDisable. Otherwise an inactive panel would still react, or a handler could be added twice.
	/// </summary>
	void OnEnable () {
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
		doingReceiveCoin = false;
		adsButton.isEnabled = true;
	}
	void OnInterstisialsOpen() {
	}
	void OnInterstisialsClosed() {
		// give coin & heart
		if (!doingReceiveCoin) return;
		StartCoroutine(ReceiveFreeCoin()); 
	}
}
