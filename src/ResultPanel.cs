/*
 * Builds the result screen and handles its buttons. Display asks each child result item whether it
 * should show, then stacks the visible ones vertically around the centre. It staggers their
 * appearance by each item's time, then reveals the bottom navigation after the total delay. The
 * retry and next stage buttons spend a heart through ReduceAp, play a heart effect at the tapped
 * button, then load the play scene. Stage.doingEnter is set so further taps are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultPanel : MonoBehaviour
{
	public void Display ()
	{
		// 항목들
		ResultItem[] items = GetComponentsInChildren<ResultItem> ();
		List<bool> isVisibles = new List<bool> ();
		int itemCount = 0;
		float totalHeight = 0f;
		for (int i = 0; i < items.Length; i++) {
			ResultItem item = items [i];
			// Visibility is asked once and stored, so the second pass uses the same answers even
			// if the state changes.
			bool needToShow = item.NeedToShow ();
			isVisibles.Add (needToShow);

			if (needToShow) {				
				totalHeight += item.QueryHeight ();
				itemCount++;
			}
		}

		float delay = 0f;
		// 순서대로 보여준다.
		Vector3 position = new Vector3 (0, totalHeight / 2 + 20, 0);
		for (int i = 0; i < items.Length; i++) {
			ResultItem item = items [i];
			bool needToShow = isVisibles [i];

			if (needToShow) {				
				item.Display ();
				// The item gets its child index, the accumulated delay and its position. With
				// times of 2.5, 0.3 and 0.3, the items start at 0, 2.5 and 2.8 s.
				item.Show (i, delay, position);
				position.y -= item.QueryHeight () + 10;
				delay += item.QueryTimeTakes ();
			}
		}

		// The bottom navigation waits for the sum of all visible items' times, 3.1 s in the
		// example above.
		StartCoroutine (ShowBottomNav (delay));
	}

	private IEnumerator ShowBottomNav (float delay)
	{
		yield return new WaitForSeconds (delay);

		ResultPanelBottomNav nav = this.FirstDescendantComponent<ResultPanelBottomNav> ("BottomNav");
		nav.Display ();
	}

	public void OnClickShare ()
	{
		Service.sound.PlayEffect ("button");

		// If the run has no captured picture, the current camera view is used instead.
		Texture2D image = Service.play.picture;
		if (image == null) {
			image = this.CamToTexture ();
		}

		string gameTitle = Service.stringBundle.Get ("common.app.title");
		string url = Service.stringBundle.Get ("common.google.play.url");
		// Shares through an Android share intent, with the app title and store URL taken from the
		// string bundle.
		AndroidSocialGate.StartShareIntent (gameTitle, url, image, string.Empty);
	}

	public void OnClickRanking ()
	{
		Service.sound.PlayEffect ("button");
		Service.native.ShowLeaderboards ();
	}

	public void OnClickHome ()
	{
		Service.sound.PlayEffect ("button");

		StartCoroutine (Service.sceneController.LoadLevel (Scene.Stage));
	}

	public void OnClickRetry ()
	{
		// A stage entry that is already in progress blocks repeated taps.
		if (Service.stage.doingEnter) {
			return;
		}
		Service.sound.PlayEffect ("dada");

		// 달려주세요 테이지 랜덤으로..
		if (Service.stage.endlessMode) {
			Service.stage.StartNewStage();
		}

		// The transition only starts when a heart could be spent. Otherwise a no-heart alert is
		// shown and nothing else changes.
		if (Service.account.ReduceAp ()) {			
			GameObject retry = this.FirstDescendant ("RetryButton");
			StartCoroutine (MoveToStage (retry.transform.localPosition));
		} else {
			string message = Service.stringBundle.Get ("alert.no.heart");
			StartCoroutine (Service.sceneController.ShowAlertBox (message));
		}
	}

	public void OnClickNextStage ()
	{
		Service.sound.PlayEffect ("dada");

		if (Service.stage.doingEnter) {
			return;
		}
		Service.stage.StartNewStage ();

		if (Service.account.ReduceAp ()) {
			// The stage number only advances after a heart is spent successfully.
			Service.stage.currentStageNo += 1;

			GameObject nextStage = this.FirstDescendant ("NextStageButton");
			StartCoroutine (MoveToStage (nextStage.transform.localPosition));
		} else {
			string message = Service.stringBundle.Get ("alert.no.heart");
			StartCoroutine (Service.sceneController.ShowAlertBox (message));
		}
	}

	private IEnumerator MoveToStage (Vector3 position)
	{
		// This is set first so the retry and next stage handlers reject taps during the 1.35 s
		// lead-in (0.75 s plus 0.6 s) before the play scene loads.
		Service.stage.doingEnter = true;

		string path = "Prefabs/Effect/HeartEffect";
		// The heart effect is taken from the pool under this panel and placed at the tapped
		// button's local position.
		HeartEffect effect = Service.goPooler.Get<HeartEffect> (path, gameObject);
		effect.transform.localPosition = position;
		effect.transform.localScale = Vector3.one;
		Service.sound.PlayEffect ("heart");
		StartCoroutine (effect.Display ());
		yield return new WaitForSeconds (0.75f);

		Service.sound.PlayEffect ("dadot");
		yield return new WaitForSeconds (0.6f);

		StartCoroutine (Service.sceneController.LoadLevel (Scene.Play));
	}
}
