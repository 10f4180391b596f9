/*
 * Shows the stage clear coin reward on the result screen, and only in stage mode when at least one
 * star was earned.
 */
using UnityEngine;

public class ResultItemStageRewardCoin : ResultItem
{
	public override void Display ()
	{
		UILabel coin = this.FirstDescendantComponent<UILabel>("Coin");		
		coin.text = Service.play.bonusCoin.ToString();
	}

	public override bool NeedToShow ()
	{
		if (Service.stage.endlessMode == false && Service.play.star > 0) {
			return true;
		}

		return false;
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
