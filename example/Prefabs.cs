using UnityEngine;

/// <summary>
/// The prefabs the game loads by path (Resources.Load, the pooler, InstantiateUI): each factory
/// builds a fresh copy with the objects the game looks up, blank art, buttons wired to their handlers.
/// The stage maps are blank placeholders: a width, a few coins where the bird flies and, from stage 2
/// on, one of the game's stage pieces.
/// </summary>
static class Prefabs
{
	const int stageCount = 80;

	public static void Register()
	{
		Engine.RegisterPrefab("Prefabs/UI/Common/AlertBox", MakeAlertBox);
		Engine.RegisterPrefab("Prefabs/UI/Common/BlackPanel", MakeBlackPanel);
		Engine.RegisterPrefab("Prefabs/Effect/Crash", () => MakeEffect<CrashEffect>("Crash"));
		Engine.RegisterPrefab("Prefabs/Effect/HeartEffect", MakeHeartEffectUI);
		Engine.RegisterPrefab("Prefabs/Effect/HeartEffectTk2d", MakeHeartEffectTk2d);
		Engine.RegisterPrefab("Prefabs/Etc/Blink", MakeBlink);
		Engine.RegisterPrefab("Prefabs/Etc/DropCoin", MakeDropCoinTk2d);
		Engine.RegisterPrefab("Prefabs/Etc/NewRecordLine", MakeNewRecordLine);
		Engine.RegisterPrefab("Prefabs/UI/Effect/DropCoin", MakeDropCoinUI);
		Engine.RegisterPrefab("Prefabs/UI/Shop/AdPanel", MakeAdPanel);
		Engine.RegisterPrefab("Prefabs/UI/Shop/BonusUpPanel", MakeBonusUpPanel);
		Engine.RegisterPrefab("Prefabs/UI/Shop/DistanceBonusItem", MakeDistanceBonusItem);
		Engine.RegisterPrefab("Prefabs/Etc/CannonBall", () => MakeShot<CannonBall>("CannonBall", 24f));
		Engine.RegisterPrefab("Prefabs/Etc/Icicle", () => MakeShot<Icicle>("Icicle", 16f));
		Engine.RegisterPrefab("Prefabs/Etc/Curvedball", () => MakeShot<CurvedBall>("Curvedball", 16f));
		Engine.RegisterPrefab("Prefabs/Effect/VolStone", () => MakeEffect<VolStone>("VolStone"));
		Engine.RegisterPrefab("Prefabs/Effect/VolStoneCloud", () => MakeEffect<VolStoneCloud>("VolStoneCloud"));
		Engine.RegisterPrefab("Prefabs/UI/Stage/Ash", () => MakeEffect<Ash>("Ash"));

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
	/// A shot that the bird must not touch: a square sprite with a collider.
	/// </summary>
	static GameObject MakeShot<T>(string name, float size) where T : GoItem
	{
		GameObject root = MakeEffect<T>(name);
		Build.Collider(root, size, size);
		return root;
	}

	/// <summary>
	/// A pooled sprite with nothing to touch: the crash, stones, clouds and ash.
	/// </summary>
	static GameObject MakeEffect<T>(string name) where T : GoItem
	{
		GameObject root = Build.Node(name, null);
		root.AddComponent<T>();
		root.AddComponent<tk2dSprite>();
		return root;
	}

	/// <summary>
	/// A blank stage map: StageTileMap with the map's width in 32-unit tiles, and the tile map's
	/// render data holding the coins and the map's piece. ObServiceImpl places the render data at
	/// local y -230, so a coin at local y 230 is at the bird's height (world y 0). Every map is 20
	/// tiles wide, so a run's length does not hang on which random stages an endless set draws.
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
			GameObject coin = Build.Node("Coin", data, x, line);
			coin.AddComponent<Coin>();
			Build.Collider(coin, 24f, 24f);
			GameObject sprite = Build.Node("Sprite", coin);
			sprite.AddComponent<tk2dSprite>();
			sprite.AddComponent<tk2dSpriteAnimator>();
		}
		if (stageNo >= 2)
		{
			AddPiece(data, (stageNo - 2) % pieceKinds);
		}
		return root;
	}

	// Heights in the render data: the coin line (world y 0), beside it (world y 64, which a bird
	// hovering on the line passes under and a rising one touches), the ground (world y -148, where
	// a fallen bird lies) and the top (world y 224, just over the highest the bird flies).
	const float line = 230f;
	const float beside = line + 64f;
	const float ground = 82f;
	const float top = 454f;
	const float middle = 320f;
	const int pieceKinds = 20;

	/// <summary>
	/// Stage N holds piece kind (N - 2) mod 20, in this order: the spawners on the ground and at the
	/// top, the moving and standing pieces, then the pickups beside the coin line.
	/// </summary>
	static void AddPiece(GameObject data, int kind)
	{
		switch (kind)
		{
			case 0:
				Cannon cannon = Piece(data, "Cannon", middle, ground, 32f, 32f).AddComponent<Cannon>();
				cannon.direction = CannonBallDirection.Left;
				cannon.ballImage = 1;
				break;
			case 1:
				GameObject box = Piece(data, "BoxCannon", middle, top, 32f, 32f);
				box.AddComponent<BoxCannon>().direction = CannonBallDirection.Left;
				Build.Node("SpawnPoint", box, -24f, 0f);
				break;
			case 2:
				GameObject beamCannon = Piece(data, "BeamCannon", middle, top, 32f, 32f);
				beamCannon.AddComponent<BeamCannon>();
				Build.Tk2dSprite(beamCannon, "Barrel", 0f, -16f);
				GameObject beam = Build.Node("Beam", beamCannon);
				beam.AddComponent<Beam>();
				// The beam reaches down from the barrel to the ground.
				Piece(beam, "Sprite", 0f, -200f, 16f, 400f, false).AddComponent<tk2dSlicedSprite>();
				break;
			case 3:
				GameObject icicleBase = Build.Node("IcicleBase", data, middle, top);
				icicleBase.AddComponent<IcicleBase>();
				Piece(icicleBase, "Sprite", 0f, 0f, 16f, 32f);
				break;
			case 4:
				Piece(data, "Igloo", middle, ground, 64f, 32f).AddComponent<Igloo>();
				break;
			case 5:
				// The lava ball jumps out of the lava under the ground and falls back into it.
				GameObject lavaBall = Build.Node("LavaBall", data, middle, ground - 52f);
				lavaBall.AddComponent<LavaBall>();
				Build.Inactive(Piece(lavaBall, "Core", 0f, -32f, 24f, 24f)).AddComponent<LavaBallCore>();
				break;
			case 6:
				Piece(data, "Volcano", middle, ground, 64f, 32f).AddComponent<Volcano>();
				break;
			case 7:
				Piece(data, "AshHole", middle, ground, 32f, 16f).AddComponent<AshHole>();
				break;
			case 8:
				// Set in the ground, it rises by 96 and throws its leaves.
				GameObject flower = Piece(data, "Flower", middle, ground - 16f, 32f, 32f);
				flower.AddComponent<Flower>();
				float[] leapX = { -64f, 0f, 64f };
				for (int i = 0; i < leapX.Length; i++)
				{
					GameObject leap = Piece(flower, "FlowerLeap", 0f, 8f, 12f, 12f);
					leap.AddComponent<FlowerLeap>().velocity = new Vector3(leapX[i], 16f, 0f);
				}
				break;
			case 9:
				Piece(data, "FloatingWood", middle, beside, 96f, 16f).AddComponent<FloatingWood>();
				break;
			case 10:
				MoingWood wood = Piece(data, "MoingWood", middle, beside - 16f, 96f, 16f).AddComponent<MoingWood>();
				wood.movingType = MovingWoodType.UpDown;
				break;
			case 11:
				// The platform rises from just over the coin line to the top.
				GameObject lift = Build.Node("Lift", data, middle, beside + 6f);
				lift.AddComponent<Lift>();
				Piece(lift, "Lift", 48f, -16f, 64f, 16f);
				break;
			case 12:
				GameObject propeller = Build.Node("Propeller", data, middle, beside + 76f);
				propeller.AddComponent<Propeller>();
				GameObject pin = Build.Tk2dSprite(propeller, "Pin").gameObject;
				Piece(pin, "Blade", 0f, 40f, 16f, 48f);
				Piece(pin, "Blade", 0f, -40f, 16f, 48f);
				break;
			case 13:
				GameObject ring = Build.Node("Ring", data, middle, top - 24f);
				ring.AddComponent<Ring>();
				Piece(ring, "Ball", 0f, 128f, 24f, 24f);
				break;
			case 14:
				Wave wave = Piece(data, "Wave", middle, beside, 64f, 16f).AddComponent<Wave>();
				wave.amplitude = 16f;
				wave.waveLength = 2f;
				break;
			case 15:
				// At rest over the point it would thrust to.
				GameObject awlBase = Build.Node("AwlBase", data, middle, beside);
				Piece(awlBase, "Awl", 0f, 24f, 16f, 32f).AddComponent<Awl>();
				break;
			case 16:
				Piece(data, "Block", middle, beside, 32f, 32f);
				break;
			case 17:
				Piece(data, "Magnet", 152f, beside, 24f, 24f).AddComponent<Magnet>();
				break;
			case 18:
				// A block past the shield, which the shield lets the bird through.
				Piece(data, "Shield", 152f, beside, 24f, 24f).AddComponent<Shield>();
				Piece(data, "Block", 432f, beside, 32f, 32f);
				break;
			case 19:
				GameObject coinLine = Build.Node("CoinLine", data, 0f, beside);
				GameObject coinSwitch = Piece(Build.Node("Switch", coinLine, 152f, 0f), "CoinSwitch", 0f, 0f, 24f, 24f);
				coinSwitch.AddComponent<CoinSwitch>();
				for (int i = 0; i < 3; i++)
				{
					GameObject block = Piece(coinLine, "CoinableBlock", 400f + i * 32f, 0f, 32f, 32f, false);
					block.AddComponent<CoinableBlock>();
					Build.Tk2dSprite(block, "Block");
					GameObject coin = Build.Tk2dSprite(block, "Coin").gameObject;
					coin.AddComponent<tk2dSpriteAnimator>();
				}
				break;
		}
	}

	/// <summary>
	/// A piece named name under parent at local (x, y) with a collider of that size and, unless told
	/// not to, a tk2dSprite.
	/// </summary>
	static GameObject Piece(GameObject parent, string name, float x, float y, float width, float height, bool sprite = true)
	{
		GameObject go = Build.Node(name, parent, x, y);
		if (sprite)
		{
			go.AddComponent<tk2dSprite>();
		}
		Build.Collider(go, width, height);
		return go;
	}
}
