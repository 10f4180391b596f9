/*
 * Shows current and maximum hearts, extra hearts and a countdown to the next recharge. The labels
 * refresh once a second after Display.
 */
using System.Collections;
using System.Text;

using UnityEngine;

public class ResItemHeart : ShopItem {
	UILabel heart;  // 현재 수치
	UILabel extra;  // 추가 수치
	UILabel recharge;  // 충전 대기 시간
	
	void Awake () {
		heart = this.FirstDescendantComponent<UILabel>("Heart");
		extra = this.FirstDescendantComponent<UILabel>("Extra");
		recharge = this.FirstDescendantComponent<UILabel>("Recharge");
	}

	public override void Display () {
		Refresh();
		StartCoroutine(RefreshFrequenty());
	}

	IEnumerator RefreshFrequenty () {
		WaitForSeconds wait = new WaitForSeconds(1);
		while (true) {
			Refresh();
			yield return wait;
		}
	}

	void Refresh () {
		extra.text = Service.account.apExtra.ToString();
		heart.text = Service.account.ap.ToString() + "/" + Service.account.apMax.ToString();
		// At full hearts the countdown reads "-".
		if (Service.account.ap == Service.account.apMax) {
			recharge.text = "-";
		}
		else {
			// Time left in the current recharge cycle. Example: apRechargeTime 300 with 1000 s
			// since lastApTime gives 1000 % 300 = 100, so 200 s remain and the label reads
			// "03:20".
			int elapsedSeconds = (int) (Service.time.GetUnixTime() - Service.account.me.lastApTime);
			int remainSeconds = elapsedSeconds % Service.account.apRechargeTime;
			int remain = Service.account.apRechargeTime - remainSeconds;
			int minute = remain / 60;
			int seconds = remain % 60;
			StringBuilder builder = new StringBuilder();
			builder.Append(minute.ToString("#,00"));
			builder.Append(":");
			builder.Append(seconds.ToString("#,00"));
			recharge.text = builder.ToString();
		}
	}
}
