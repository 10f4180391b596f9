/*
 * A bubble purchase item that can be bought until the account holds three. Display swaps the buy
 * button for a done marker at three and shows the next count and the price. A click runs BuyCoin,
 * and doingBuy blocks repeats until its alert closes.
 */
using System.Collections;

using UnityEngine;

public class ShopItemBubble : ShopItem {
	bool doingBuy;

	public override void Display () {
		GameObject buyButton = this.FirstDescendant("BuyButton");
		GameObject alreadyBuyIt = this.FirstDescendant("AlreadyBuyIt");
		UILabel price = this.FirstDescendantComponent<UILabel>("Price");
		UILabel count = this.FirstDescendantComponent<UILabel>("Count");

		if (Service.account.me.bubbleCount >= 3) {
			buyButton.SetActive(false);
			alreadyBuyIt.SetActive(true);
		}
		else {
			buyButton.SetActive(true);
			alreadyBuyIt.SetActive(false);
		}
		// Shows the count after buying, capped at 3. bubbleCount 1 gives "X2", and bubbleCount 3
		// gives "X3" with the button hidden.
		int badgeCount = Service.account.me.bubbleCount + 1;
		badgeCount = Mathf.Min(3, badgeCount);
		count.text = "X" + badgeCount.ToString();
		price.text = Service.shop.priceBubble.ToString("#,#0");
	}

	public void OnClickBuyBubble () {
		Service.sound.PlayEffect("button");
		if (doingBuy) {
			return;
		}
		doingBuy = true;
		StartCoroutine(BuyCoin()); 
	}

	IEnumerator BuyCoin() {
		// Coins are checked locally before any request. A shortfall only shows an alert.
		if (Service.account.me.coin < Service.shop.priceBubble) {
			string message = Service.stringBundle.Get("distance.not.enough.coin");
			yield return StartCoroutine(Service.sceneController.ShowAlertBox(message, AlertBoxType.Ok, null));
		}
		else {
			yield return StartCoroutine(Service.shop.BuyBubble());
			string message = Service.stringBundle.Get("distance.buy.done");
			yield return StartCoroutine(Service.sceneController.ShowAlertBox(message, AlertBoxType.Ok, null));
			Display();
		}
		// Reached in both branches, after the alert closes.
		doingBuy = false;
	}
}
