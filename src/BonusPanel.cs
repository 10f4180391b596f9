/*
 * Lists the distance bonuses for sale in a scroll view and handles buying them. Refresh rebuilds
 * every row from the shop's list. A row's buy click starts BuyDistanceBonus, which checks
 * eligibility and coins, runs the purchase, and shows the old and new bonus percentages in a
 * popup. One second later it rebuilds the list so the owned and buyable states update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BonusPanel : MonoBehaviour
{
	private UIScrollView scrollView;
	private float nextBackKeyTime;

	private void Start ()
	{
		scrollView = this.FirstDescendantComponent<UIScrollView> ("DistanceBonusList");

		Refresh ();
	}

	private void Refresh ()
	{
		List <Model.DistanceBonus> list = Service.shop.distanceBonuses;
		string itemPath = "Shop/DistanceBonusItem";

		int currentDistanceBonusNo = Service.shop.userData.lastDistanceBonusNo;
		float itemSpace = 68f;
		// The starting position comes from the last bought bonus number, so the list opens near
		// the current bonus. It must be computed before the children are cleared and rebuilt.
		Vector3 position = scrollView.GetVerticalStartingPosition (currentDistanceBonusNo, list.Count, itemSpace);
		scrollView.ClearChildren ();
		for (int i = 0; i < list.Count; i++) {
			Model.DistanceBonus item = list [i];

			// Each rebuild creates new rows and subscribes this panel to each new row's click.
			// Rows are placed 68 units apart going down.
			DistanceBonusItem uiItem = this.InstantiateUI<DistanceBonusItem> (itemPath, scrollView.transform);
			uiItem.onClickBuy += OnClickDistanceItem;

			uiItem.Display (item);
			uiItem.transform.localPosition = position;			
			position.y -= itemSpace;
		}
	}

	private void OnClickDistanceItem (Model.DistanceBonus bonus)
	{
		Service.sound.PlayEffect ("button");
		StartCoroutine (BuyDistanceBonus (bonus));
	}

	private IEnumerator BuyDistanceBonus (Model.DistanceBonus bonus)
	{
		bool canBuy = Service.shop.CanBuyIt (bonus);
		if (canBuy == false) {
			// Ineligible bonuses end silently, with no alert.
			yield break;
		}
		if (bonus.price > Service.account.me.coin) {
			string message = Service.stringBundle.Get ("distance.not.enough.coin");
			yield return StartCoroutine (Service.sceneController.ShowAlertBox (message));
		} else {
			// The old bonus is captured before Buy changes the current bonus, so the popup can
			// show the change. For example, if the old bonus is 10 and the new one is 15, the
			// popup shows "10%" then "15%".
			Model.DistanceBonus oldBonus = Service.shop.currentDistanceBonus;

			yield return StartCoroutine (Service.shop.Buy (bonus));

			int bonusFrom = oldBonus.bonus;
			int bonusTo = bonus.bonus;
			BonusUpPanel bonusUpPanel = this.InstantiateUI<BonusUpPanel> ("Shop/BonusUpPanel", transform);
			bonusUpPanel.transform.localPosition = new Vector3 (0, 512, 0);
			bonusUpPanel.Display (bonusFrom, bonusTo);

			yield return new WaitForSeconds (1f);

			// The list is rebuilt after the popup has been up for one second, so the bought row
			// switches to its owned marker.
			Refresh ();
		}
	}
}
