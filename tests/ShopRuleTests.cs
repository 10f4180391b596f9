/*
 * Calls ShopService directly in process to check which items can be bought, what they cost and
 * what gets saved. Distance bonuses are sold strictly in order, each number adding 5% to
 * currentDistanceBonus. Bubbles and the magnet are capped, and a refused purchase leaves the coins
 * as they were.
 */
using System.IO;
using Model;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class ShopRuleTests
{
	[Fact]
	public void OnlyTheNextDistanceBonusIsSoldAndOnlyForItsPrice()
	{
		InProcess.Fresh();
		ShopService shop = Service.shop;
		DistanceBonus first = shop.distanceBonuses[0];
		DistanceBonus second = shop.distanceBonuses[1];
		Service.account.me.coin = 1000;
		Assert.Equal(0, shop.currentDistanceBonus.bonus);
		Assert.Same(first, shop.nextDistanceBonus);

		int updates = 0;
		OnUpdateShop counted = () => updates++;
		shop.onUpdateShop += counted;
		// The second bonus is refused while the first is still the next one, and the coins stay at
		// 1000.
		InProcess.Run(shop.Buy(second));
		Assert.Equal(1000, Service.account.me.coin);
		// The first bonus costs 500.
		InProcess.Run(shop.Buy(first));
		// 500 left: the second (1000) is the next one now, but too dear.
		InProcess.Run(shop.Buy(second));
		shop.onUpdateShop -= counted;

		// Only the one purchase that went through raised onUpdateShop.
		Assert.Equal(1, updates);
		Assert.Equal(500, Service.account.me.coin);
		Assert.True(shop.HasIt(first));
		Assert.False(shop.HasIt(second));
		Assert.False(shop.CanBuyIt(first));
		Assert.True(shop.CanBuyIt(second));
		Assert.Equal(5, shop.currentDistanceBonus.bonus);
		Assert.Same(second, shop.nextDistanceBonus);
		// The purchase writes the bought number to the shopUserData file.
		Assert.Equal("{\"lastDistanceBonusNo\":1}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "shopUserData")));

		shop.userData.lastDistanceBonusNo = 10;
		// Number 10 gives 50% and leaves no next bonus: every bonus counts as held and none can be
		// bought.
		Assert.Equal(50, shop.currentDistanceBonus.bonus);
		Assert.Null(shop.nextDistanceBonus);
		Assert.DoesNotContain(shop.distanceBonuses, bonus => shop.CanBuyIt(bonus) || !shop.HasIt(bonus));
	}

	[Fact]
	public void BubblesStopAtThreeAndTheMagnetIsBoughtOnce()
	{
		InProcess.Fresh();
		Account me = Service.account.me;
		me.coin = 5000;
		for (int i = 0; i < 4; i++)
		{
			InProcess.Run(Service.shop.BuyBubble());
		}
		InProcess.Run(Service.shop.BuyMagnet());
		InProcess.Run(Service.shop.BuyMagnet());

		Assert.Equal(3, me.bubbleCount);
		Assert.True(me.hasMagnet);
		// Three bubbles at 200 and one magnet at 3000. The fourth bubble and the second magnet are
		// refused and cost nothing.
		Assert.Equal(5000 - 3 * 200 - 3000, me.coin);

		// Too few coins for the next bubble once one is spent in a run.
		me.bubbleCount = 2;
		me.coin = 199;
		InProcess.Run(Service.shop.BuyBubble());
		Assert.Equal(2, me.bubbleCount);
		Assert.Equal(199, me.coin);
	}
}
