using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

using Model;

/// <summary>
/// Shop prices and rewards, and the player's shop data (saved to the "shopUserData" file).
/// Coins and items live in the account, which every purchase syncs.
/// </summary>
public class ShopServiceImpl : Singleton<ShopServiceImpl>, ShopService
{
	Logger logger = new Logger("ShopService");

	/// <summary>
	/// Distance bonuses are bought in order, no 1 to 10; each raises the score by its percent.
	/// </summary>
	public List<DistanceBonus> distanceBonuses { get; private set; }
	public ShopUserData userData { get; private set; }
	public OnUpdateShop onUpdateShop { get; set; }

	/// <summary>
	/// Seconds between two free coin offers in the shop.
	/// </summary>
	public int freeCoinIntervalInShop { get { return 600; } }
	public int priceBubble { get { return 200; } }
	public int priceMagnet { get { return 3000; } }
	/// <summary>
	/// Reward for the first clear of the last stage.
	/// </summary>
	public int allClearCoin { get { return 10000; } }
	/// <summary>
	/// Reward for liking the page, given once.
	/// </summary>
	public int pageRewardCoin { get { return 500; } }
	public int pageRewardHeart { get { return 5; } }

	public int GetFreeCoinInGame() { return 50; }
	public int GetFreeCoinInShop() { return 100; }
	public int GetFreeHeart() { return 1; }

	/// <summary>
	/// The last bought bonus, or a zero bonus when none is bought yet.
	/// </summary>
	public DistanceBonus currentDistanceBonus {
		get {
			DistanceBonus bonus = FindDistanceBonus(userData.lastDistanceBonusNo);
			if (bonus == null)
				return new DistanceBonus();
			return bonus;
		}
	}

	/// <summary>
	/// The one that can be bought next, or null when all are bought.
	/// </summary>
	public DistanceBonus nextDistanceBonus {
		get { return FindDistanceBonus(userData.lastDistanceBonusNo + 1); }
	}

	public ShopServiceImpl()
	{
		distanceBonuses = new List<DistanceBonus>();
		distanceBonuses.Add(new DistanceBonus(1, 5, 500));
		distanceBonuses.Add(new DistanceBonus(2, 10, 1000));
		distanceBonuses.Add(new DistanceBonus(3, 15, 2000));
		distanceBonuses.Add(new DistanceBonus(4, 20, 3000));
		distanceBonuses.Add(new DistanceBonus(5, 25, 5000));
		distanceBonuses.Add(new DistanceBonus(6, 30, 7000));
		distanceBonuses.Add(new DistanceBonus(7, 35, 10000));
		distanceBonuses.Add(new DistanceBonus(8, 40, 15000));
		distanceBonuses.Add(new DistanceBonus(9, 45, 20000));
		distanceBonuses.Add(new DistanceBonus(10, 50, 30000));

		userData = new ShopUserData();
	}

	public IEnumerator Initialize()
	{
		if (Load() == false)
			userData = new ShopUserData();
		yield break;
	}

	public bool HasIt(DistanceBonus item)
	{
		return item.no <= userData.lastDistanceBonusNo;
	}

	public bool CanBuyIt(DistanceBonus item)
	{
		return item.no == userData.lastDistanceBonusNo + 1;
	}

	/// <summary>
	/// Does nothing unless the item is the next one and the coins suffice.
	/// </summary>
	public IEnumerator Buy(DistanceBonus item)
	{
		if (!CanBuyIt(item))
			yield break;
		if (Service.account.me.coin < item.price)
			yield break;

		Service.account.me.coin -= item.price;
		userData.lastDistanceBonusNo = item.no;
		Save();

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	/// <summary>
	/// At most 3 bubbles are kept.
	/// </summary>
	public IEnumerator BuyBubble()
	{
		Account me = Service.account.me;
		if (me.coin < priceBubble || me.bubbleCount >= 3)
			yield break;

		me.coin -= priceBubble;
		me.bubbleCount++;

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	/// <summary>
	/// The magnet is bought once and kept.
	/// </summary>
	public IEnumerator BuyMagnet()
	{
		Account me = Service.account.me;
		if (me.coin < priceMagnet || me.hasMagnet)
			yield break;

		me.coin -= priceMagnet;
		me.hasMagnet = true;

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	/// <summary>
	/// Coins after an ad on the result panel; starts that offer's cooldown.
	/// </summary>
	public IEnumerator ReqFreeCoinInGame(int coin)
	{
		Service.account.me.coin += coin;
		Service.account.me.lastAdTimeInGame = Service.time.GetUnixTime();

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	/// <summary>
	/// Coins after an ad in the shop or the free reward panel; starts that offer's cooldown.
	/// </summary>
	public IEnumerator ReqFreeCoinInShop(int coin)
	{
		Service.account.me.coin += coin;
		Service.account.me.lastAdTimeInShop = Service.time.GetUnixTime();

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	public IEnumerator ReqAllClearCoin()
	{
		Service.account.me.coin += allClearCoin;

		yield return Service.Run(Service.account.SyncAccount());
		RaiseUpdateShop();
	}

	DistanceBonus FindDistanceBonus(int no)
	{
		foreach (DistanceBonus bonus in distanceBonuses) {
			if (bonus.no == no)
				return bonus;
		}
		return null;
	}

	void RaiseUpdateShop()
	{
		if (onUpdateShop != null)
			onUpdateShop();
	}

	/// <summary>
	/// False for a missing or damaged file (the damage is logged).
	/// </summary>
	bool Load()
	{
		string json = ServiceUtil.LoadDecryptTextFile("shopUserData");
		if (json.Length == 0)
			return false;

		try
		{
			ShopUserData loaded = JsonMapper.ToObject<ShopUserData>(json);
			if (loaded == null)
				return false;
			userData = loaded;
		}
		catch (Exception e)
		{
			logger.LogError(e.ToString());
			return false;
		}
		return true;
	}

	bool Save()
	{
		string json = JsonMapper.ToJson(userData);
		return ServiceUtil.SaveEncryptTextFile("shopUserData", json);
	}
}
