/*
 * Shop contract: distance bonuses with current and next tiers, user data, prices and reward
 * amounts, plus coroutine purchases and free-coin requests.
 */
using System.Collections;
using System.Collections.Generic;

public delegate void OnUpdateShop();

public interface ShopService
{
	List<Model.DistanceBonus> distanceBonuses { get; }
	Model.DistanceBonus currentDistanceBonus { get; }
	Model.DistanceBonus nextDistanceBonus { get; }
	Model.ShopUserData userData { get; }
	/// <summary>
	/// This is a settable delegate, so plain assignment replaces any stored handler instead of
	/// adding another one.
	/// </summary>
	OnUpdateShop onUpdateShop { get; set; }
	int freeCoinIntervalInShop { get; }
	int priceBubble { get; }
	int priceMagnet { get; }
	int allClearCoin { get; }
	int pageRewardCoin { get; }
	int pageRewardHeart { get; }

	IEnumerator Initialize();
	IEnumerator Buy(Model.DistanceBonus item);
	IEnumerator ReqFreeCoinInGame(int coin);
	IEnumerator ReqFreeCoinInShop(int coin);
	IEnumerator ReqAllClearCoin();
	IEnumerator BuyBubble();
	IEnumerator BuyMagnet();
	bool HasIt(Model.DistanceBonus item);
	bool CanBuyIt(Model.DistanceBonus item);
	int GetFreeCoinInGame();
	int GetFreeCoinInShop();
	int GetFreeHeart();
}
