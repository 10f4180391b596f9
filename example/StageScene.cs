using UnityEngine;

/// <summary>
/// Scene 1, "Stage": the stage map. StageSceneController on the root; the top bar (coin, heart and
/// rank labels) comes first so that its labels are the ones the controller finds; then the scrolling
/// map with the 80 stage buttons and the cat, the title, the free reward panel and the slide-in
/// panels (menu with about and language, shop, resources), which rest off screen, inactive.
/// </summary>
static class StageScene
{
	const int stageCount = 80;
	const float stageSpacing = 72f;
	const float firstStageY = -160f;
	// The map's path winds left and right as it climbs.
	static readonly float[] stageX = { 0f, 90f, 150f, 90f, 0f, -90f, -150f, -90f };
	const float panelRestY = -600f;

	public static void Register()
	{
		Engine.RegisterScene((int)Scene.Stage, "Stage", BuildScene);
	}

	static void BuildScene()
	{
		Build.MainCamera();

		GameObject root = Build.Node("StageScene", null);
		StageSceneController controller = root.AddComponent<StageSceneController>();

		BuildTopBar(root, controller);
		BuildRank(root, controller);
		BuildMap(root);

		// Dims the map while a panel is up (SceneControllerBase.ShowTk2dBlackPanel).
		Build.Inactive(Build.Tk2dSprite(root, "Tk2dBlackPanel").gameObject);

		// The title, one per language; LanguageSelector shows the one of the current language.
		GameObject title = Build.Node("LanguageSelector", root, 0f, 150f);
		title.AddComponent<LanguageSelector>();
		title.AddComponent<WaveScale>();
		Build.Tk2dSprite(title, "en");
		Build.Tk2dSprite(title, "ko");
		Build.Tk2dSprite(title, "ja");

		BuildFreeRewardPanel(root);
		BuildMenuPanel(root);
		BuildShopPanel(root);
		BuildResourcePanel(root);
	}

	static void BuildTopBar(GameObject root, StageSceneController controller)
	{
		GameObject bar = Build.Node("TopBar", root, 0f, 226f);
		Build.Sprite(bar, "BarBackground").gameObject.AddComponent<FlexSprite>();
		Build.Label(bar, "CoinValue", -360f, 0f);
		Build.Button(bar, "ResourceButton", -240f, 0f, controller, "OnClickResource");
		Build.Label(bar, "HeartValue", -180f, 0f);
		Build.Button(bar, "ShopButton", 300f, 0f, controller, "OnClickShop");
		Build.Button(bar, "MenuButton", 400f, 0f, controller, "OnClickMenu");
	}

	/// <summary>
	/// Bottom right: rank, leaderboards, achievements and endless mode. The heart effect of endless
	/// mode is put under "Rank" beside "EndlessButton", so the button lies in the same space.
	/// </summary>
	static void BuildRank(GameObject root, StageSceneController controller)
	{
		GameObject rank = Build.Node("Rank", root, 330f, -200f);
		Build.Label(rank, "RankValue", 0f, 36f);
		Build.Button(rank, "RankButton", 0f, 0f, controller, "OnClickRank");
		Build.Button(rank, "AchievementsButton", -90f, 0f, controller, "OnClickAchievements");
		Build.Button(rank, "EndlessButton", -210f, 0f, controller, "OnClickEndless");
	}

	static void BuildMap(GameObject root)
	{
		GameObject map = Build.Node("Map", root);

		// The map is seen through a viewport under the top bar.
		GameObject viewport = Build.Node("ViewportCamera", map);
		viewport.AddComponent<Camera>();
		UIViewport uiViewport = viewport.AddComponent<UIViewport>();
		uiViewport.topLeft = Build.Node("TopLeft", map, -454f, 200f).transform;
		uiViewport.bottomRight = Build.Node("BottomRight", map, 454f, -256f).transform;
		tk2dUIScrollableArea area = map.AddComponent<tk2dUIScrollableArea>();
		area.ContentLength = stageCount * stageSpacing + 256f;

		GameObject content = Build.Node("Content", map);
		for (int stageNo = 1; stageNo <= stageCount; stageNo++)
		{
			float x = stageX[(stageNo - 1) % stageX.Length];
			float y = firstStageY + (stageNo - 1) * stageSpacing;
			BuildStageButton(content, stageNo, x, y);
		}

		// StageSceneController puts the cat on the last played stage.
		GameObject cat = Build.Node("Cat", content);
		cat.AddComponent<tk2dSprite>();
		cat.AddComponent<tk2dSpriteAnimator>();
	}

	static void BuildStageButton(GameObject content, int stageNo, float x, float y)
	{
		GameObject stage = Build.Node("Stage" + stageNo, content, x, y);
		StageButton button = stage.AddComponent<StageButton>();
		button.stageNo = stageNo;

		Build.TextMesh(stage, "TextNo", 0f, 4f);

		// A touch on the icon sends "OnClick" to the stage object.
		GameObject icon = Build.Node("StageIcon", stage);
		icon.AddComponent<tk2dSprite>();
		tk2dButton tk2dButton = icon.AddComponent<tk2dButton>();
		tk2dButton.targetObject = stage;
		tk2dButton.messageName = "OnClick";

		Build.Inactive(Build.Tk2dSprite(stage, "Star", 0f, -30f).gameObject);
	}

	/// <summary>
	/// Free coins and hearts for an ad: the "FreeReward" button waits off the left edge and slides in
	/// when the shop's ad cooldown has passed; the event eater blocks touches while it is out.
	/// </summary>
	static void BuildFreeRewardPanel(GameObject root)
	{
		GameObject go = Build.Node("FreeRewardPanel", root);
		FreeRewardPanel panel = go.AddComponent<FreeRewardPanel>();

		panel.eventEater = Build.Inactive(Build.Sprite(go, "EventEater").gameObject);

		UIButton reward = Build.Button(go, "FreeReward", -700f, 0f, panel, "OnClickReceiveFreeCoin");
		Build.Label(reward.gameObject, "CoinValue", 120f, 16f);
		Build.Label(reward.gameObject, "HeartValue", 120f, -16f);
	}

	static void BuildMenuPanel(GameObject root)
	{
		GameObject go = Build.Inactive(Build.Node("MenuPanel", root, 0f, panelRestY));
		MenuPanel menu = go.AddComponent<MenuPanel>();
		Build.Button(go, "BgmButton", -120f, 60f, menu, "OnClickBGM");
		Build.Button(go, "FxButton", 0f, 60f, menu, "OnClickFx");
		Build.Button(go, "LangButton", 120f, 60f, menu, "OnClickLang");
		Build.Button(go, "AboutButton", 0f, -20f, menu, "OnClickAbout");
		Build.Button(go, "BackButton", 0f, -100f, menu, "OnClickBack");

		GameObject aboutGo = Build.Inactive(Build.Node("AboutPanel", go, 0f, panelRestY));
		AboutPanel about = aboutGo.AddComponent<AboutPanel>();
		Build.Button(aboutGo, "CloseButton", 0f, -160f, about, "OnClickClose");

		GameObject langGo = Build.Inactive(Build.Node("LangPanel", go, 0f, panelRestY));
		LangPanel lang = langGo.AddComponent<LangPanel>();
		Build.Button(langGo, "EnButton", 0f, 80f, lang, "OnClickEn");
		Build.Button(langGo, "KoButton", 0f, 0f, lang, "OnClickKo");
		Build.Button(langGo, "JaButton", 0f, -80f, lang, "OnClickJa");
		Build.Button(langGo, "CloseButton", 0f, -160f, lang, "OnClickClose");
	}

	static void BuildShopPanel(GameObject root)
	{
		GameObject go = Build.Inactive(Build.Node("ShopPanel", root, 0f, panelRestY));
		ShopPanel shop = go.AddComponent<ShopPanel>();
		Build.Button(go, "Tab01", -100f, 180f, shop, "ShowItemTab");
		Build.Button(go, "Tab02", 100f, 180f, shop, "ShowBonusTab");
		Build.Button(go, "BackButton", 400f, 180f, shop, "OnClickBack");

		// Item tab, shown first.
		GameObject itemGo = Build.Node("ItemPanel", go);
		itemGo.AddComponent<ItemPanel>();

		GameObject bubbleGo = Build.Node("Bubble", itemGo, 0f, 100f);
		ShopItemBubble bubble = bubbleGo.AddComponent<ShopItemBubble>();
		Build.Label(bubbleGo, "Count", -200f, 0f);
		Build.Label(bubbleGo, "Price", 100f, 0f);
		Build.Button(bubbleGo, "BuyButton", 200f, 0f, bubble, "OnClickBuyBubble");
		Build.Inactive(Build.Sprite(bubbleGo, "AlreadyBuyIt", 200f, 0f).gameObject);

		GameObject magnetGo = Build.Node("Magnet", itemGo, 0f, 0f);
		ShopItemMagnet magnet = magnetGo.AddComponent<ShopItemMagnet>();
		Build.Label(magnetGo, "Price", 100f, 0f);
		Build.Button(magnetGo, "BuyButton", 200f, 0f, magnet, "OnClickBuyMagnet");
		Build.Inactive(Build.Sprite(magnetGo, "AlreadyBuyIt", 200f, 0f).gameObject);

		GameObject freeCoinGo = Build.Node("FreeCoin", itemGo, 0f, -100f);
		ShopItemFreeCoin freeCoin = freeCoinGo.AddComponent<ShopItemFreeCoin>();
		UIButton freeCoinButton = Build.Button(freeCoinGo, "BuyButton", 200f, 0f, freeCoin, "OnClickReceiveFreeCoin");
		Build.Label(freeCoinButton.gameObject, "Label");

		// Bonus tab: BonusPanel fills the list with DistanceBonusItem prefabs.
		GameObject bonusGo = Build.Inactive(Build.Node("BonusPanel", go));
		bonusGo.AddComponent<BonusPanel>();
		GameObject list = Build.Node("DistanceBonusList", bonusGo);
		UIPanel listPanel = list.AddComponent<UIPanel>();
		listPanel.height = 272f;
		list.AddComponent<UIScrollView>();
	}

	static void BuildResourcePanel(GameObject root)
	{
		GameObject go = Build.Inactive(Build.Node("ResourcePanel", root, 0f, panelRestY));
		ResourcePanel resource = go.AddComponent<ResourcePanel>();

		GameObject heartGo = Build.Node("HeartItem", go, 0f, 80f);
		heartGo.AddComponent<ResItemHeart>();
		Build.Label(heartGo, "Heart", -100f, 0f);
		Build.Label(heartGo, "Extra", 0f, 0f);
		Build.Label(heartGo, "Recharge", 100f, 0f);

		GameObject pageGo = Build.Node("FacebookPageItem", go, 0f, -20f);
		ResFacebookPageItem page = pageGo.AddComponent<ResFacebookPageItem>();
		Build.Label(pageGo, "CoinValue", -100f, 0f);
		Build.Label(pageGo, "HeartValue", 0f, 0f);
		Build.Button(pageGo, "LikeButton", 200f, 0f, page, "OnClickLikePage");
		Build.Inactive(Build.Sprite(pageGo, "AlreadyBuyIt", 200f, 0f).gameObject);

		Build.Button(go, "BackButton", 400f, 180f, resource, "OnClickBack");
	}
}
