/*
 * Shows one row in the distance bonus list and forwards taps on its buy button to whoever
 * subscribed to onClickBuy.
 */
using UnityEngine;

public class DistanceBonusItem : MonoBehaviour
{
	public delegate void OnClickBuy (Model.DistanceBonus bonus);

	public Model.DistanceBonus bonus {
		get;
		set;
	}

	public OnClickBuy onClickBuy {
		get;
		set;
	}

	private UILabel name;
	private UILabel price;
	private UIButton buyButton;
	private UISprite alreadyBuyIt;

	/// <summary>
	/// Child widgets are looked up on every call, so the row can be shown again without separate
	/// setup. The bonus is stored so the click handler knows which bonus to report.
	/// </summary>
	public void Display (Model.DistanceBonus item)
	{
		name = this.FirstDescendantComponent<UILabel> ("Name");
		price = this.FirstDescendantComponent<UILabel> ("Price");
		buyButton = this.FirstDescendantComponent<UIButton> ("BuyButton");
		alreadyBuyIt = this.FirstDescendantComponent<UISprite> ("AlreadyBuyIt");

		bonus = item;

		string nameFormat = Service.stringBundle.Get ("distance.bonus.desc");
		name.text = string.Format (nameFormat, item.bonus);
		// The "#,#0" format groups thousands and keeps a single zero, so 1234 becomes "1,234" and
		// 0 becomes "0".
		price.text = item.price.ToString ("#,#0");
		// An owned bonus shows the owned marker instead of the button. An unowned one shows the
		// button, which can only be tapped when the shop allows the purchase.
		if (Service.shop.HasIt (item)) {
			buyButton.gameObject.SetActive (false);
			alreadyBuyIt.gameObject.SetActive (true);
		} else {
			buyButton.gameObject.SetActive (true);
			alreadyBuyIt.gameObject.SetActive (false);

			buyButton.isEnabled = Service.shop.CanBuyIt (item);
		}
	}


	public void OnClickBuyBonus ()
	{
		// If no handler is attached, the tap does nothing.
		if (onClickBuy != null) {
			onClickBuy (bonus);
		}
	}
}
