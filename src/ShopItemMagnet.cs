/*
 * A one-time magnet purchase item. Display hides the buy button once the account has a magnet, and
 * shows the price. A click runs BuyMagnet, which checks coins locally, buys through the shop
 * service, shows a result alert and redisplays. doingBuy blocks repeat clicks until the alert
 * closes.
 */
using System.Collections;

using UnityEngine;

public class ShopItemMagnet : ShopItem {
	bool doingBuy;

	public override void Display () {
		GameObject buyButton = this.FirstDescendant("BuyButton");
		GameObject alreadyBuyIt = this.FirstDescendant("AlreadyBuyIt");
		UILabel price = this.FirstDescendantComponent<UILabel>("Price");

		if (Service.account.me.hasMagnet) {
			buyButton.SetActive(false);
			alreadyBuyIt.SetActive(true);
		}
		else {
			buyButton.SetActive(true);
			alreadyBuyIt.SetActive(false);
		}
		price.text = Service.shop.priceMagnet.ToString("#,#0");
	}

	public void OnClickBuyMagnet () {
		Service.sound.PlayEffect("button");
		if (doingBuy) {
			return;
		}
		doingBuy = true;
		StartCoroutine(BuyMagnet()); 
	}

	IEnumerator BuyMagnet() {
		// A shortfall shows an alert and sends no request.
		if (Service.account.me.coin < Service.shop.priceMagnet) {
			string message = Service.stringBundle.Get("distance.not.enough.coin");
			yield return StartCoroutine(Service.sceneController.ShowAlertBox(message, AlertBoxType.Ok, null));
		}
		else {
			yield return StartCoroutine(Service.shop.BuyMagnet());
			string message = Service.stringBundle.Get("distance.buy.done");
			yield return StartCoroutine(Service.sceneController.ShowAlertBox(message, AlertBoxType.Ok, null));
			// Runs after the alert closes, so the button switches to the owned marker.
			Display();
		}
		doingBuy = false;
	}
}
