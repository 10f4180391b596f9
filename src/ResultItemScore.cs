/*
 * Counts up the score breakdown on the result screen in timed steps. The total score counter goes
 * from 0 to the flight points, then adds the coins, then runs to the final score. Alongside it,
 * the flight, coin and bonus counters each count up from 0. When the new score beats the previous
 * record, it turns on the new record button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultItemScore : ResultItem
{
	private DeffUILabelCounter scoreDeff;
	private DeffUILabelCounter flightDeff;
	private DeffUILabelCounter coinDeff;
	private DeffUILabelCounter bonusDeff;
	private UIButton newRecordButton;
	private UILabel previousRecord;

	public override void Display ()
	{
		scoreDeff = this.FirstDescendantComponent<DeffUILabelCounter>("Score");
		flightDeff = this.FirstDescendantComponent<DeffUILabelCounter>("Flight");
		coinDeff = this.FirstDescendantComponent<DeffUILabelCounter>("Coin");
		bonusDeff = this.FirstDescendantComponent<DeffUILabelCounter>("Bonus");
		previousRecord = this.FirstDescendantComponent<UILabel>("PreviousRecord");
		newRecordButton = this.FirstDescendantComponent<UIButton>("NewRecordButton");

		// The previous record is read here, before the counters run, using the same grouped format
		// (for example "12,345").
		previousRecord.text = Service.stage.previousRecord.ToString("#,#0");

		StartCoroutine(DisplayScore());
	}

	public override bool NeedToShow ()
	{
		// always show
		return true;
	}

	public override float QueryHeight ()
	{
		// This is the vertical space the result panel reserves when it stacks this item.
		return 156f;
	}

	public override float QueryTimeTakes ()
	{
		// The result panel adds this to the delay before the next item, and the bottom navigation,
		// appear.
		return 2.5f;
	}

	private IEnumerator DisplayScore ()
	{
		yield return new WaitForSeconds(0.7f);

		int score = Service.play.score;
		// Flight points are the total run divided by 32 and rounded, so a run of 3200 gives 100.
		int flight = Mathf.RoundToInt(Service.play.totalRun / 32);
		int coin = Service.play.coin;
		int bonus = Service.shop.currentDistanceBonus.bonus;

		scoreDeff.from = 0;
		// In the first step the total score counter only counts up to the flight points. Later
		// steps continue from where the previous one ended.
		scoreDeff.to = flight;
		flightDeff.from = 0;
		flightDeff.to = flight;
		scoreDeff.Play();
		flightDeff.Play();

		yield return new WaitForSeconds(0.7f);
		scoreDeff.from = flight;
		scoreDeff.to = flight + coin;
		coinDeff.from = 0;
		coinDeff.to = coin;
		scoreDeff.Play();
		coinDeff.Play();

		yield return new WaitForSeconds(0.7f);
		scoreDeff.from = flight + coin;
		// The last step runs to the real score, so any difference from flight plus coins is shown
		// here alongside the bonus percentage.
		scoreDeff.to = score;
		bonusDeff.from = 0;
		bonusDeff.to = bonus;
		scoreDeff.Play();
		bonusDeff.Play();

		yield return new WaitForSeconds(0.8f);

		// 최고기록일때 이펙트
		if (Service.play.score > Service.stage.previousRecord) {
			newRecordButton.gameObject.SetActive(true);
		}
	}
}
