/*
 * Drives BlackPanel in process with two observers stacked on it. It checks the background's dim
 * colour after a pop and which observer a held back key reaches. Popup answers BlackPanel's
 * queries with its own panel and alpha, and counts OnAndroidBack calls.
 */
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class PopupRuleTests
{
	class Popup : BlackPanelObserver
	{
		readonly UIPanel panel = new GameObject("Popup").AddComponent<UIPanel>();
		readonly float alpha;
		public int backs;

		public Popup(float alpha) { this.alpha = alpha; }
		public void OnClickBlackPanel() { }
		public void OnAndroidBack() { backs++; }
		public UIPanel QueryBlackTargetPanel() { return panel; }
		public float QeuryBlackPanelAlpha() { return alpha; }
	}

	[Fact]
	public void TheDimUnderStackedPopupsStaysBlackAndOneBackPressReachesOnlyTheTopOne()
	{
		InProcess.Fresh();
		GameObject go = new GameObject("BlackPanel");
		go.AddComponent<UIPanel>();
		UISprite background = new GameObject("Background").AddComponent<UISprite>();
		background.transform.SetParent(go.transform, false);
		BlackPanel blackPanel = go.AddComponent<BlackPanel>();
		Popup below = new Popup(0.5f);
		Popup top = new Popup(0.6f);

		blackPanel.PushObserver(below);
		blackPanel.PushObserver(top);
		// Popping the top observer brings back the alpha of the one below, 0.5, on a black
		// background.
		blackPanel.PopObserver();
		Assert.Equal(new Color(0f, 0f, 0f, 0.5f), background.color);

		// The back key held for five frames.
		blackPanel.PushObserver(top);
		Engine.SetKey(KeyCode.Escape, true);
		for (int i = 0; i < 5; i++)
		{
			Engine.Step();
		}
		// Releasing the key and stepping once more ends the hold; five held frames still give a
		// single back press.
		Engine.SetKey(KeyCode.Escape, false);
		Engine.Step();
		Assert.Equal(1, top.backs);
		Assert.Equal(0, below.backs);
		Object.Destroy(go);
	}
}
