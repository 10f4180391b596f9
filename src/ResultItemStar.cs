/*
 * Shows the earned stars and the percentage of the stage's coins that were collected. It appears
 * only outside endless mode.
 */
using UnityEngine;

public class ResultItemStar : ResultItem
{
	public override void Display ()
	{
		UISprite star0 = this.FirstDescendantComponent<UISprite>("Star0");		
		UISprite star1 = this.FirstDescendantComponent<UISprite>("Star1");		
		UISprite star2 = this.FirstDescendantComponent<UISprite>("Star2");
		UILabel percent = this.FirstDescendantComponent<UILabel>("Percent");

		// Each star slot turns big when the star count passes its index, so 2 stars fill Star0 and
		// Star1.
		if (Service.play.star > 0) {
			star0.spriteName = "star_big";
		}

		if (Service.play.star > 1) {
			star1.spriteName = "star_big";
		}

		if (Service.play.star > 2) {
			star2.spriteName = "star_big";
		}

		float ratio = 1f;
		// If the stage has no coins, the ratio stays at 1 and shows 100%, which avoids dividing by
		// zero.
		if (Service.ob.totalCoin > 0) {
			ratio = (float)Service.play.coin / (float)Service.ob.totalCoin;
		}
		// The percentage is rounded down, so 59 of 60 coins shows "98%".
		percent.text = Mathf.FloorToInt (ratio * 100).ToString () + "%";
	}

	public override bool NeedToShow ()
	{
		return ! Service.stage.endlessMode;
	}

	public override float QueryHeight ()
	{
		return 48f;
	}

	public override float QueryTimeTakes ()
	{
		return 0.3f;
	}
}
