/*
 * Plays the shop, the resource panel, the free reward panel and the result panel's offer through
 * GameRun. It checks coin and heart totals on screen and in the saved account. Player saves full
 * timed hearts and makes the shop's free coin ready or just taken by setting lastAdTimeInShop 700
 * s back or at now. Saved reads one numeric account field back.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
	// xunit makes a new instance for each test: the time its save files are written.
	readonly long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	/// <summary>
	/// An account with these coins and extra hearts, full timed hearts, and the shop's free coin ready (lastAdTimeInShop
	/// older than the 600 s interval) or just taken.
	/// </summary>
	GameRun Player(int coin, bool freeCoinReady, int extraAp = 0)
	{
		GameRun game = new GameRun();
		game.Save("account", "{\"lastClearStage\":3,\"lastPlayStage\":3,\"coin\":" + coin + ",\"extraAp\":" + extraAp +
			",\"lastApTime\":0,\"lastAdTimeInShop\":" + (freeCoinReady ? now - 700 : now) + "}");
		return game;
	}

	static long Saved(GameRun game, string field)
	{
		// Parses as long because these fields include Unix times; a missing field throws
		// FormatException.
		return long.Parse(Regex.Match(game.Saved("account"), "\"" + field + "\":(\\d+)").Groups[1].Value);
	}

	[Fact]
	public void BubblesUpToThreeAndTheMagnetAreBoughtForTheirPrice()
	{
		GameRun game = Player(5000, false);
		// Each BuyButton click opens a purchase alert, which OkButton closes before the next
		// click.
		string output = game.Play("wait 5", "click ShopButton", "wait 1",
			"click Bubble/BuyButton", "wait 1", "click OkButton", "wait 1", "click Bubble/BuyButton", "wait 1", "click OkButton", "wait 1",
			"click Bubble/BuyButton", "wait 1", "click OkButton", "wait 1", "click Magnet/BuyButton", "wait 1", "click OkButton", "wait 1", "screen");

		Assert.Equal(4, Regex.Matches(output, "alert: Purchase complete!\n").Count);
		Screen shop = game.LastScreen;
		// 5000 - 3 × 200 - 3000 = 1400, shown with a thousands separator.
		Assert.Equal("1,400", shop.Text("TopBar/CoinValue"));
		Assert.Equal("X3", shop.Text("Bubble/Count"));
		Assert.True(shop.Has("Bubble/AlreadyBuyIt"));
		// At three bubbles the buy button gives way to AlreadyBuyIt.
		Assert.False(shop.Has("Bubble/BuyButton"));
		Assert.True(shop.Has("Magnet/AlreadyBuyIt"));
		Assert.Matches("\"coin\":1400,\"bubbleCount\":3,.*\"hasMagnet\":true", game.Saved("account"));
	}

	[Fact]
	public void BuyingWithTooFewCoinsSaysSoOnceAndSpendsNothing()
	{
		GameRun game = Player(150, false);
		// Two clicks at 150 coins, under the 200 a bubble costs, yield a single alert.
		string output = game.Play("wait 5", "click ShopButton", "wait 1", "click Bubble/BuyButton", "wait 1", "click Bubble/BuyButton", "wait 1",
			"click OkButton", "wait 1", "screen");

		Assert.Single(Regex.Matches(output, "alert: "));
		Assert.Contains("alert: Not enough coins.\n", output);
		Screen shop = game.LastScreen;
		Assert.Equal("150", shop.Text("TopBar/CoinValue"));
		Assert.Equal("X1", shop.Text("Bubble/Count"));
		Assert.False(shop.Has("AlertBox"));
		Assert.Equal(150, Saved(game, "coin"));
		// The free coin was just taken: the shop counts down and the free reward panel stays out of sight.
		Assert.Matches("^Free coins in (10:00|09:\\d\\d)$", shop.Text("FreeCoin/BuyButton/Label"));
		Assert.True(shop.Disabled("FreeCoin/BuyButton"));
		// The panel stays at -700, its place when hidden; it shows at -469.
		Assert.Equal((-700, 0), shop.Position("FreeRewardPanel/FreeReward"));
	}

	[Fact]
	public void TheFreeCoinButtonPaysAfterTheAdAndRestartsItsCountdown()
	{
		// The free coin is ready (700 s ago), with 1000 coins and 2 extra hearts.
		GameRun game = Player(1000, true, 2);
		string output = game.Play("wait 5", "click ShopButton", "wait 1", "screen", "click FreeCoin/BuyButton", "wait 4", "screen");

		Screen before = game.Screens[0];
		Assert.Equal("Get 100 free coins", before.Text("FreeCoin/BuyButton/Label"));
		Assert.False(before.Disabled("FreeCoin/BuyButton"));
		// GAME_SEED 1 draws the Google interstitial; the free reward panel out on the map pays nothing for it.
		Assert.Contains("ad: interstitial shown\n", output);
		Screen after = game.LastScreen;
		// The ad pays 100 coins. The hearts stay at 30 timed plus 2 extra, which is 32.
		Assert.Equal("1,100", after.Text("TopBar/CoinValue"));
		Assert.Equal("32", after.Text("TopBar/HeartValue"));
		Assert.Matches("^Free coins in (10:00|09:\\d\\d)$", after.Text("FreeCoin/BuyButton/Label"));
		Assert.True(after.Disabled("FreeCoin/BuyButton"));
		// The countdown restarts from the ad's time, saved as lastAdTimeInShop.
		Assert.InRange(Saved(game, "lastAdTimeInShop"), now, now + 60);
	}

	[Fact]
	public void OnlyTheNextDistanceBonusIsBoughtAndTheBonusUpPanelShowsTheRise()
	{
		GameRun game = Player(5000, false);
		// Number 2 is held, so the current bonus is 10% and the 15% one is next.
		game.Save("shopUserData", "{\"lastDistanceBonusNo\":2}");
		string output = game.Play("wait 5", "click ShopButton", "wait 1", "click Tab02", "wait 1", "screen",
			"click DistanceBonusItem/BuyButton", "wait 1.5", "screen");

		// The rows sit 68 apart, scrolled so that the one after the current bonus is in the middle.
		string list = output.Substring(0, output.LastIndexOf("screen: ", StringComparison.Ordinal));
		Assert.Contains("AlreadyBuyIt @(180,68)", list);
		// The next bonus row sits at y 0 with its price. The row above is bought, and the row
		// below is disabled.
		Assert.Contains("Name \"Distance bonus +15%\" @(-150,0)\n            Price \"2,000\" @(60,0)\n            BuyButton @(180,0)", list);
		Assert.Contains("BuyButton (disabled) @(180,-68)", list);

		Screen bought = game.LastScreen;
		Assert.Equal("10%", bought.Text("BonusUpPanel/FromBonus"));
		Assert.Equal("15%", bought.Text("BonusUpPanel/ToBonus"));
		// 5000 - 2000 = 3000.
		Assert.Equal("3,000", bought.Text("TopBar/CoinValue"));
		string refreshed = output.Substring(output.LastIndexOf("screen: ", StringComparison.Ordinal));
		Assert.Contains("AlreadyBuyIt @(180,68)\n", refreshed);
		// After the purchase, the 15% row shows as bought and 20% at 3,000 is next.
		Assert.Contains("Name \"Distance bonus +20%\" @(-150,0)\n            Price \"3,000\" @(60,0)\n            BuyButton @(180,0)", refreshed);
		Assert.Equal("{\"lastDistanceBonusNo\":3}", game.Saved("shopUserData"));
	}

	[Fact]
	public void TheResourcePanelCountsHeartsAndTheLikePagePaysOnce()
	{
		GameRun game = Player(1000, false, 2);
		// lastApTime is 1000 s back: 5 refills of 180 s take 900 s, and 100 s of the sixth have
		// passed.
		game.Save("account", game.Saved("account").Replace("\"lastApTime\":0", "\"lastApTime\":" + (now - 1000)));
		string output = game.Play("wait 5", "click ResourceButton", "wait 1", "screen", "click LikeButton", "wait 0.5", "click LikeButton", "wait 3", "screen");

		Screen before = game.Screens[0];
		Assert.Equal("5/30", before.Text("HeartItem/Heart"));
		Assert.Equal("2", before.Text("HeartItem/Extra"));
		// 1000 s since the refill began: the next heart is due in 80 s, less the seconds the start took.
		Assert.Matches("^01:[0-2]\\d$", before.Text("HeartItem/Recharge"));
		// The like page offers 500 coins and 5 hearts.
		Assert.Equal("500", before.Text("FacebookPageItem/CoinValue"));
		Assert.Equal("5", before.Text("FacebookPageItem/HeartValue"));

		// Two LikeButton clicks 0.5 s apart open the page once.
		Assert.Single(Regex.Matches(output, "url: "));
		Assert.Contains("url: https://example.com/flying-cat/facebook\n", output);
		Screen after = game.LastScreen;
		Assert.Equal("7", after.Text("HeartItem/Extra"));
		Assert.True(after.Has("FacebookPageItem/AlreadyBuyIt"));
		Assert.False(after.Has("LikeButton"));
		// The top bar follows on its one-second refresh.
		Assert.Equal("1,500", after.Text("TopBar/CoinValue"));
		// 5 timed hearts plus 7 extra (2 + 5) make 12, and the coins are 1000 + 500.
		Assert.Equal("12", after.Text("TopBar/HeartValue"));
		Assert.Contains("\"likePage\":true", game.Saved("account"));
	}

	[Fact]
	public void TheFreeRewardPanelSlidesInPaysCoinsAndAHeartAfterTheAdAndSlidesOut()
	{
		GameRun game = Player(1000, true, 2);
		// With the free coin ready, the free reward panel slides in on the map without any click;
		// clicking it plays the ad.
		string output = game.Play("wait 5", "screen", "click FreeReward", "wait 4", "click ResourceButton", "wait 1", "screen");

		Screen shown = game.Screens[0];
		Assert.Equal((-469, 0), shown.Position("FreeRewardPanel/FreeReward"));
		Assert.True(shown.Has("FreeRewardPanel/EventEater"));
		Assert.Equal("100", shown.Text("FreeReward/CoinValue"));
		Assert.Equal("1", shown.Text("FreeReward/HeartValue"));

		Assert.Contains("ad: interstitial shown\n", output);
		Screen after = game.LastScreen;
		Assert.Equal((-700, 0), after.Position("FreeRewardPanel/FreeReward"));
		Assert.False(after.Has("FreeRewardPanel/EventEater"));
		Assert.Equal("1,100", after.Text("TopBar/CoinValue"));
		Assert.Equal("30/30", after.Text("HeartItem/Heart"));
		// The reward's heart goes to the extra count, 2 to 3, because the timed hearts are full;
		// with them full, the recharge shows "-".
		Assert.Equal("3", after.Text("HeartItem/Extra"));
		Assert.Equal("-", after.Text("HeartItem/Recharge"));
		Assert.InRange(Saved(game, "lastAdTimeInShop"), now, now + 60);
		// With the hearts full, no heart-full notification id is saved.
		Assert.Equal("{}", game.Saved("notification"));
	}

	[Fact]
	public void TheResultPanelsFreeCoinOfferPaysCoinsAndAHeartAfterTheAd()
	{
		GameRun game = Player(100, false);
		// lastAdTimeInGame is 400 s back, and the result panel shows its free coin offer.
		game.Save("account", game.Saved("account").Replace("\"lastApTime\":0", "\"lastApTime\":0,\"lastAdTimeInGame\":" + (now - 400)));
		// A single tap followed by 10 s with no input ends the run, so the result panel is up when
		// CoinButton is clicked.
		string output = game.Play("wait 5", "click Stage1/StageIcon", "wait 4", "tap", "wait 10", "screen", "click CoinButton", "wait 4");

		Screen result = game.LastScreen;
		Assert.Equal("50", result.Text("ResultItemFreeCoin/Contents/CoinValue"));
		Assert.Equal("1", result.Text("ResultItemFreeCoin/Contents/HeartValue"));
		Assert.Contains("ad: interstitial shown\n", output);
		// 100 + 50 coins. The offer's heart goes to extraAp, 0 to 1, while the heart spent on
		// entry came from the timed ones.
		Assert.Equal(150, Saved(game, "coin"));
		Assert.Equal(1, Saved(game, "extraAp"));
		// The offer's time restarts at the ad.
		Assert.InRange(Saved(game, "lastAdTimeInGame"), now, now + 60);
	}
}
