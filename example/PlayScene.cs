using UnityEngine;

/// <summary>
/// Scene 2, "Play": one run. PlayServiceImpl on the root; the world ("Pipes" where the stage maps are
/// put, the scrolling "Land", the "Bird", the all-clear celebration) and the UI under "Camera" (ready,
/// back, play and pause panels, the win banner, the endless ready panel and the result panel).
/// </summary>
static class PlayScene
{
	const float panelRestY = -600f;

	public static void Register()
	{
		Engine.RegisterScene((int)Scene.Play, "Play", BuildScene);
	}

	static void BuildScene()
	{
		// The sky that Land starts from (skyBlue); campaign stages set their own on start.
		Build.MainCamera().GetComponent<Camera>().backgroundColor = new Color32(0x45, 0xc3, 0xfc, 0xff);

		GameObject root = Build.Node("PlayScene", null);
		PlayServiceImpl play = root.AddComponent<PlayServiceImpl>();

		// The sky's cloud strip and the sea behind the ground.
		Build.Add<tk2dTiledSprite>(root, "Clouds", 0f, 160f).gameObject.AddComponent<Clouds>();
		Build.Add<tk2dTiledSprite>(root, "BackgroundSea", 0f, -150f).gameObject.AddComponent<BackgroundSea>();

		// ObServiceImpl puts the stage maps here (GameObject.Find("Pipes")).
		Build.Node("Pipes", root);

		BuildLand(root);
		BuildBird(root);

		GameObject allClear = Build.Inactive(Build.Node("AllClearPanel", root, 512f, -256f));
		allClear.AddComponent<AllClearPanel>();
		Build.Inactive(Build.Node("Scenario", allClear)).AddComponent<DeffRoot>();
		// Two arrows climbing in turn; each goes back to the panel's centre.
		Build.Tk2dSprite(allClear, "Arrow").gameObject.AddComponent<AllClearArrow>();
		Build.Tk2dSprite(allClear, "Arrow", 0f, 256f).gameObject.AddComponent<AllClearArrow>();

		// The UI camera: the drop coin effects of cleared missions are put under it.
		GameObject ui = Build.Node("Camera", root);

		// The campaign's ready state shows these two; the endless run has its own ready panel.
		GameObject ready = Build.Inactive(Build.Node("ReadyPanel", ui));
		Build.Sprite(ready, "Guide", 0f, -60f);

		GameObject back = Build.Inactive(Build.Node("BackPanel", ui));
		Build.Button(back, "BackButton", -400f, 220f, play, "OnClickStage");

		BuildPlayPanel(ui);

		GameObject pauseButton = Build.Inactive(Build.Button(ui, "PauseButton", 420f, 220f, play, "OnClickPause").gameObject);
		UISimpleArranger arranger = pauseButton.AddComponent<UISimpleArranger>();
		arranger.anchor = UISimpleArranger.AnchroType.RightTop;
		arranger.offsetX = -34;
		arranger.offsetY = -36;

		GameObject pause = Build.Inactive(Build.Node("PausePanel", ui));
		Build.Button(pause, "ResumeButton", 0f, 40f, play, "OnClickResume");
		Build.Button(pause, "HomeButton", 0f, -40f, play, "OnClickStage");

		// The win banner comes in from the right and passes with the stage.
		GameObject win = Build.Inactive(Build.Node("WinPanel", ui, 512f, 100f));
		win.AddComponent<ClearPanel>();
		Build.Sprite(win, "Banner");

		Build.TextMesh(ui, "Fps", -420f, 240f).gameObject.AddComponent<FpsPresenter>();

		BuildEndlessReadyPanel(ui);
		BuildResultPanel(ui);
	}

	static void BuildLand(GameObject root)
	{
		GameObject land = Build.Node("Land", root, 0f, -200f);
		land.AddComponent<Land>();

		// The first ground, which Land takes as current in endless mode until a stage changes it.
		GameObject front = Build.Node("LandSprite", land);
		front.AddComponent<tk2dTiledSprite>().SetSprite("land01");
		front.AddComponent<LandSea>();

		// Shown by Land only while it cross-fades to another ground in endless mode.
		GameObject back = Build.Inactive(Build.Node("LandSpriteBack", land));
		back.AddComponent<tk2dTiledSprite>();
		back.AddComponent<LandSea>();
	}

	static void BuildBird(GameObject root)
	{
		GameObject bird = Build.Node("Bird", root, -216f, 0f);
		bird.AddComponent<Bird>();
		Build.Collider(bird, 32f, 32f);

		GameObject cat = Build.Node("Cat", bird);
		cat.AddComponent<tk2dSprite>();
		cat.AddComponent<tk2dSpriteAnimator>();

		GameObject wing = Build.Node("Wing", bird);
		wing.AddComponent<tk2dSprite>();
		wing.AddComponent<tk2dSpriteAnimator>();

		GameObject shield = Build.Inactive(Build.Node("Shield", bird));
		shield.AddComponent<ShieldEffect>();
		shield.AddComponent<tk2dSprite>();

		GameObject magnet = Build.Inactive(Build.Node("MagnetEffect", bird));
		magnet.AddComponent<MagnetEffect>();
		GameObject ring = Build.Node("MagnetEffectItem", magnet);
		ring.AddComponent<MagnetEffectItem>();
		ring.AddComponent<tk2dSprite>();
	}

	/// <summary>
	/// The run's HUD, shown once the run starts. The bubble count and the progress bar slide in from
	/// below (MovingPanel) with their parts placed where they show.
	/// </summary>
	static void BuildPlayPanel(GameObject ui)
	{
		GameObject panel = Build.Inactive(Build.Node("PlayPanel", ui));

		GameObject coinScore = Build.Node("CoinScore", panel, 400f, 220f);
		coinScore.AddComponent<CoinScore>();
		Build.TextMesh(coinScore, "Coin");
		Build.TextMesh(coinScore, "StageNo", 0f, -30f);
		Build.Tk2dSprite(coinScore, "CoinIcon");

		GameObject distance = Build.Node("DistanceScore", panel, 0f, 220f);
		distance.AddComponent<DistanceScore>();
		Build.TextMesh(distance, "Title", 0f, 16f);
		Build.TextMesh(distance, "Score", 0f, -8f);

		GameObject bubbles = Build.Node("BubbleCount", panel, 0f, panelRestY);
		bubbles.AddComponent<BubbleCount>();
		Build.Tk2dSprite(bubbles, "BubbleIcon", -400f, -200f);
		Build.TextMesh(bubbles, "Bubble", -370f, -200f);

		GameObject progress = Build.Node("RunProgress", panel, 0f, panelRestY);
		progress.AddComponent<RunProgress>();
		GameObject bar = Build.Tk2dSprite(progress, "Bar", 0f, -236f).gameObject;
		Build.Tk2dSprite(bar, "Thumb", -64f, 0f);
	}

	/// <summary>
	/// Before each endless set: the set number and the speed, each item sliding in (ResultItemInner).
	/// </summary>
	static void BuildEndlessReadyPanel(GameObject ui)
	{
		GameObject panel = Build.Inactive(Build.Node("EndlessReadyPanel", ui));
		panel.AddComponent<EndlessReadyPanel>();

		GameObject no = Build.Node("EndlessReadyItemNo", panel);
		no.AddComponent<EndlessReadyItemNo>();
		Build.Inner(no, "Background", true);
		Build.TextMesh(Build.Inner(no, "Contents", false), "No");

		GameObject speed = Build.Node("EndlessReadyItemSpeed", panel);
		speed.AddComponent<EndlessReadyItemSpeed>();
		Build.Inner(speed, "Background", true);
		Build.TextMesh(Build.Inner(speed, "Contents", false), "Speed");
	}

	/// <summary>
	/// The result: its items in the order they stack, each a "Background" and "Contents" that slide in
	/// from the left, then the bottom navigation that slides up.
	/// </summary>
	static void BuildResultPanel(GameObject ui)
	{
		GameObject go = Build.Node("ResultPanel", ui);
		ResultPanel panel = go.AddComponent<ResultPanel>();

		GameObject score = Build.Node("ResultItemScore", go);
		score.AddComponent<ResultItemScore>();
		Build.Inner(score, "Background", true);
		GameObject scoreContents = Build.Inner(score, "Contents", false);
		Counter(scoreContents, "Score", 0f, 40f);
		Counter(scoreContents, "Flight", -200f, -10f);
		Counter(scoreContents, "Coin", 0f, -10f);
		Counter(scoreContents, "Bonus", 200f, -10f);
		Build.Label(scoreContents, "PreviousRecord", 0f, -50f);
		GameObject newRecord = Build.Inactive(Build.Node("NewRecordButton", scoreContents, 250f, 40f));
		newRecord.AddComponent<UISprite>();
		newRecord.AddComponent<UIButton>();

		GameObject star = Build.Node("ResultItemStar", go);
		star.AddComponent<ResultItemStar>();
		Build.Inner(star, "Background", true);
		GameObject starContents = Build.Inner(star, "Contents", false);
		Build.Sprite(starContents, "Star0", -60f, 0f);
		Build.Sprite(starContents, "Star1", 0f, 0f);
		Build.Sprite(starContents, "Star2", 60f, 0f);
		Build.Label(starContents, "Percent", 160f, 0f);

		GameObject reward = Build.Node("ResultItemStageRewardCoin", go);
		reward.AddComponent<ResultItemStageRewardCoin>();
		Build.Inner(reward, "Background", true);
		Build.Label(Build.Inner(reward, "Contents", false), "Coin");

		GameObject freeCoinGo = Build.Node("ResultItemFreeCoin", go);
		ResultItemFreeCoin freeCoin = freeCoinGo.AddComponent<ResultItemFreeCoin>();
		Build.Inner(freeCoinGo, "Background", true);
		GameObject freeCoinContents = Build.Inner(freeCoinGo, "Contents", false);
		Build.Label(freeCoinContents, "CoinValue", -100f, 0f);
		Build.Label(freeCoinContents, "HeartValue", 0f, 0f);
		UIButton coinButton = Build.Button(freeCoinContents, "CoinButton", 200f, 0f, freeCoin, "OnClickFreeCoin");
		coinButton.gameObject.AddComponent<BlinkButton>();

		GameObject rateGo = Build.Node("ResultItemRateApp", go);
		ResultItemRateApp rate = rateGo.AddComponent<ResultItemRateApp>();
		Build.Inner(rateGo, "Background", true);
		UIButton rateButton = Build.Button(Build.Inner(rateGo, "Contents", false), "RateButton", 200f, 0f, rate, "OnClickRate");
		rateButton.gameObject.AddComponent<BlinkButton>();

		GameObject nav = Build.Inactive(Build.Node("BottomNav", go, 0f, panelRestY));
		nav.AddComponent<ResultPanelBottomNav>();
		Build.Button(nav, "HomeButton", -240f, -210f, panel, "OnClickHome");
		Build.Button(nav, "RankingButton", -120f, -210f, panel, "OnClickRanking");
		Build.Button(nav, "ShareButton", 0f, -210f, panel, "OnClickShare");
		Build.Button(nav, "RetryButton", 120f, -210f, panel, "OnClickRetry");
		Build.Button(nav, "NextStageButton", 240f, -210f, panel, "OnClickNextStage");
	}

	/// <summary>
	/// A label that counts up (DeffUILabelCounter drives the UILabel on its object).
	/// </summary>
	static void Counter(GameObject parent, string name, float x, float y)
	{
		GameObject go = Build.Node(name, parent, x, y);
		go.AddComponent<UILabel>();
		go.AddComponent<DeffUILabelCounter>();
	}
}
