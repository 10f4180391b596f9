/*
 * A shop item that rewards liking a page. Display chooses between the like button and the done
 * marker from likePage, and shows the reward amounts. A click opens the page URL, then after 1.5 s
 * marks the page liked, adds coins and hearts, syncs the account and plays the drop effect.
 * doingLike blocks repeated clicks until all of this finishes.
 */
using System;
using System.Collections;

using UnityEngine;

public class ResFacebookPageItem : ShopItem {
	bool doingLike;
	// ui
	GameObject likeButton;
	GameObject alreadyBuyIt;
	UILabel coinValue;
	UILabel heartValue;

	/// <summary>
	/// The UI references are looked up here, not in Awake. ReceiveFreeCoin therefore needs Display
	/// to have run first.
	/// </summary>
	public override void Display () {
		likeButton = this.FirstDescendant("LikeButton");
		alreadyBuyIt = this.FirstDescendant("AlreadyBuyIt");
		coinValue = this.FirstDescendantComponent<UILabel>("CoinValue");
		heartValue = this.FirstDescendantComponent<UILabel>("HeartValue");

		if (Service.account.me.likePage) {
			likeButton.SetActive(false);
			alreadyBuyIt.SetActive(true);
		}
		else {
			likeButton.SetActive(true);
			alreadyBuyIt.SetActive(false);
		}
		// "#,#0" groups thousands: 12345 shows as "12,345", and 0 as "0".
		coinValue.text = Service.shop.pageRewardCoin.ToString("#,#0");
		heartValue.text = Service.shop.pageRewardHeart.ToString("#,#0");
	}
	
	public void OnClickLikePage () {
		Service.sound.PlayEffect("button");
		if (doingLike) {
			return;
		}
		doingLike = true;
		StartCoroutine(ReceiveFreeCoin());
	}

	IEnumerator ReceiveFreeCoin () {
		Application.OpenURL(Service.stringBundle.Get("common.facebook.page"));
		// The reward is applied after a fixed 1.5-second delay once the URL is opened.
		yield return new WaitForSeconds(1.5f);
		likeButton.SetActive(false);
		alreadyBuyIt.SetActive(true);
		Service.account.me.likePage = true;
		Service.account.me.coin += Service.shop.pageRewardCoin;
		Service.account.IncreseAp(Service.shop.pageRewardHeart);
		yield return StartCoroutine(Service.account.SyncAccount());
		yield return StartCoroutine(ShowDropCoinEffect());
		doingLike = false;
	}

	// -range ~ range 의 위치 반환
	Vector3 RandomPosition (float range) {
		Vector3 position = new Vector3(0, range, 0);
		position = position.RotateZ(Mathf.Deg2Rad * UnityEngine.Random.Range(-180, 180));
		return position;
	}

	IEnumerator ShowDropCoinEffect () {
		string path = "Effect/DropCoin";
		Service.sound.PlayEffect("star");
		// Centred on the like button: 30 effects, with 15 turned into hearts.
		Vector3 position = likeButton.transform.localPosition;

		for (int i=0; i<10; ++i) {
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, transform);
			item.transform.localPosition = position + RandomPosition(20);
			if (i % 2 == 1) {
				item.CoinToHeart();
			}
		}

		for (int i=0; i<20; ++i) {
			DropCoinEffect item = this.InstantiateUI<DropCoinEffect>(path, transform);
			item.transform.localPosition = position + RandomPosition(20);
			Service.sound.PlayEffect("star");
			if (i % 2 == 1) {
				item.CoinToHeart();
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
}
