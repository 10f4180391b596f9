using UnityEngine;

/// <summary>
/// The prefabs the game loads by path (Resources.Load, the pooler, InstantiateUI): each factory
/// builds a fresh copy with the objects the game looks up, blank art, buttons wired to their handlers.
/// The stage maps are blank placeholders: a width and a few coins where the bird flies.
/// </summary>
static class Prefabs
{
	const int stageCount = 80;

	public static void Register()
	{
		Engine.RegisterPrefab("Prefabs/UI/Common/AlertBox", MakeAlertBox);
		Engine.RegisterPrefab("Prefabs/UI/Common/BlackPanel", MakeBlackPanel);
		Engine.RegisterPrefab("Prefabs/Effect/Crash", MakeCrash);
		Engine.RegisterPrefab("Prefabs/Effect/HeartEffect", MakeHeartEffectUI);
		Engine.RegisterPrefab("Prefabs/Effect/HeartEffectTk2d", MakeHeartEffectTk2d);
		Engine.RegisterPrefab("Prefabs/Etc/Blink", MakeBlink);
		Engine.RegisterPrefab("Prefabs/Etc/DropCoin", MakeDropCoinTk2d);
		Engine.RegisterPrefab("Prefabs/Etc/NewRecordLine", MakeNewRecordLine);
		Engine.RegisterPrefab("Prefabs/UI/Effect/DropCoin", MakeDropCoinUI);
		Engine.RegisterPrefab("Prefabs/UI/Shop/AdPanel", MakeAdPanel);
		Engine.RegisterPrefab("Prefabs/UI/Shop/BonusUpPanel", MakeBonusUpPanel);
		Engine.RegisterPrefab("Prefabs/UI/Shop/DistanceBonusItem", MakeDistanceBonusItem);

		for (int stageNo = 1; stageNo <= stageCount; stageNo++)
		{
			int n = stageNo;
			Engine.RegisterPrefab("Prefabs/Stage/Stage" + n, () => MakeStage(n));
		}
	}

	/// <summary>
	/// The message box: the footer child named after the AlertBoxType is the one left active.
	/// </summary>
	static GameObject MakeAlertBox()
	{
		GameObject root = Build.Node("AlertBox", null);
		AlertBox box = root.AddComponent<AlertBox>();
		UIPanel panel = root.AddComponent<UIPanel>();
		panel.depth = 100;

		Build.Sprite(root, "Background");
		Build.Label(root, "Message", 0f, 30f);

		GameObject footer = Build.Node("Footer", root, 0f, -60f);
		GameObject ok = Build.Inactive(Build.Node(AlertBoxType.Ok.ToString(), footer));
		Build.Button(ok, "OkButton", 0f, 0f, box, "OnClickOk");
		GameObject yesNo = Build.Inactive(Build.Node(AlertBoxType.YesNo.ToString(), footer));
		Build.Button(yesNo, "YesButton", -80f, 0f, box, "OnClickYes");
		Build.Button(yesNo, "NoButton", 80f, 0f, box, "OnClickNo");
		return root;
	}

	/// <summary>
	/// The dimming behind popups; starts transparent, a touch on it goes to the top observer.
	/// </summary>
	static GameObject MakeBlackPanel()
	{
		GameObject root = Build.Node("BlackPanel", null);
		BlackPanel black = root.AddComponent<BlackPanel>();
		UIPanel panel = root.AddComponent<UIPanel>();
		panel.alpha = 0f;
		Build.Button(root, "Background", 0f, 0f, black, "OnClickClose");
		return root;
	}

	static GameObject MakeCrash()
	{
		GameObject root = Build.Node("Crash", null);
		root.AddComponent<CrashEffect>();
		root.AddComponent<tk2dSprite>();
		return root;
	}

	static GameObject MakeHeartEffectUI()
	{
		GameObject root = Build.Node("HeartEffect", null);
		root.AddComponent<HeartEffect>();
		Build.Sprite(root, "Icon");
		Build.Label(root, "Text", 0f, 38f);
		return root;
	}

	static GameObject MakeHeartEffectTk2d()
	{
		GameObject root = Build.Node("HeartEffectTk2d", null);
		root.AddComponent<HeartEffect>();
		Build.Tk2dSprite(root, "Icon");
		Build.TextMesh(root, "Text", 0f, 38f);
		return root;
	}

	static GameObject MakeBlink()
	{
		GameObject root = Build.Node("Blink", null);
		root.AddComponent<Blink>();
		root.AddComponent<tk2dSprite>();
		root.AddComponent<tk2dSpriteAnimator>();
		return root;
	}

	/// <summary>
	/// The all-clear coin burst; CoinToHeart turns its sprite child into a heart.
	/// </summary>
	static GameObject MakeDropCoinTk2d()
	{
		GameObject root = Build.Node("DropCoin", null);
		root.AddComponent<DropCoinEffect>();
		root.AddComponent<tk2dSpriteAnimator>();
		Build.Sprite(root, "Sprite");
		return root;
	}

	static GameObject MakeNewRecordLine()
	{
		GameObject root = Build.Node("NewRecordLine", null);
		root.AddComponent<NewRecordLine>();
		Build.Tk2dSprite(root, "Line");
		return root;
	}

	static GameObject MakeDropCoinUI()
	{
		GameObject root = Build.Node("DropCoin", null);
		root.AddComponent<DropCoinEffect>();
		Build.Sprite(root, "Sprite");
		return root;
	}

	static GameObject MakeAdPanel()
	{
		GameObject root = Build.Node("AdPanel", null);
		AdPanel panel = root.AddComponent<AdPanel>();
		Build.Sprite(root, "Background");
		Build.Button(root, "AppStoreButton", -100f, -120f, panel, "OnClickAppStore");
		Build.Button(root, "GooglePlayButton", 100f, -120f, panel, "OnClickGooglePlay");
		Build.Button(root, "CloseButton", 200f, 180f, panel, "OnClickClose");
		return root;
	}

	static GameObject MakeBonusUpPanel()
	{
		GameObject root = Build.Node("BonusUpPanel", null);
		BonusUpPanel panel = root.AddComponent<BonusUpPanel>();
		Build.Label(root, "FromBonus", -80f, 0f);
		Build.Label(root, "ToBonus", 80f, 0f);
		// DeffRoot.Play activates it.
		Build.Inactive(Build.Node("Scenario", root)).AddComponent<DeffRoot>();
		Build.Button(root, "OkButton", 0f, -100f, panel, "OnClickOk");
		return root;
	}

	/// <summary>
	/// One row of the distance bonus list (BonusPanel hears the buy through onClickBuy).
	/// </summary>
	static GameObject MakeDistanceBonusItem()
	{
		GameObject root = Build.Node("DistanceBonusItem", null);
		DistanceBonusItem item = root.AddComponent<DistanceBonusItem>();
		Build.Label(root, "Name", -150f, 0f);
		Build.Label(root, "Price", 60f, 0f);
		Build.Button(root, "BuyButton", 180f, 0f, item, "OnClickBuyBonus");
		Build.Inactive(Build.Sprite(root, "AlreadyBuyIt", 180f, 0f).gameObject);
		return root;
	}

	/// <summary>
	/// A blank stage map: StageTileMap with the map's width in 32-unit tiles, and the tile map's
	/// render data holding the coins. ObServiceImpl places the render data at local y -230, so a coin
	/// at local y 230 is at the bird's height (world y 0). Every map is 20 tiles wide, so a run's
	/// length does not hang on which random stages an endless set draws.
	/// </summary>
	static GameObject MakeStage(int stageNo)
	{
		GameObject root = Build.Node("Stage" + stageNo, null);
		StageTileMap map = root.AddComponent<StageTileMap>();
		map.width = 20;

		GameObject data = Build.Node("TileMap" + stageNo + " Render Data", root);
		const int coins = 5;
		float length = map.width * 32f;
		for (int i = 0; i < coins; i++)
		{
			float x = 96f + i * (length - 192f) / (coins - 1);
			GameObject coin = Build.Node("Coin", data, x, 230f);
			coin.AddComponent<Coin>();
			Build.Collider(coin, 24f, 24f);
			GameObject sprite = Build.Node("Sprite", coin);
			sprite.AddComponent<tk2dSprite>();
			sprite.AddComponent<tk2dSpriteAnimator>();
		}
		return root;
	}
}
