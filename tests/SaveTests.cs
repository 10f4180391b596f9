using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SaveTests
{
	static readonly long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	/// <summary>
	/// Enters stage 20 (a heart) and flies it level to the end: three stars.
	/// </summary>
	static readonly string[] clearStage20 = new[] { "click Stage20/StageIcon", "wait 3", "tap", "hold 0.5" }
		.Concat(Enumerable.Repeat(new[] { "wait 1", "hold 1" }, 10).SelectMany(pair => pair))
		.Concat(new[] { "wait 5" }).ToArray();

	static string Play(GameRun game, params string[][] parts)
	{
		return game.Play(parts.SelectMany(part => part).ToArray());
	}

	static long Saved(GameRun game, string accountField)
	{
		return long.Parse(Regex.Match(game.Saved("account"), "\"" + accountField + "\":(\\d+)").Groups[1].Value);
	}

	[Fact]
	public void CoinsHeartsStarsMissionsSettingsAndPurchasesSurviveARestart()
	{
		GameRun game = new GameRun();
		game.Save("account", "{\"lastClearStage\":19,\"lastPlayStage\":19,\"coin\":5000,\"lastApTime\":" + (now - 600) + ",\"lastAdTimeInShop\":" + (now + 86400) + "}");
		game.Save("stageClearHistory", "[{\"stageNo\":1,\"star\":2},{\"stageNo\":19,\"star\":1}]");
		game.Save("missionDone", "[\"YOUR_ACHIEVEMENT_ID_6\"]");

		string first = Play(game, new[] { "wait 5" }, clearStage20, new[] { "click OkButton", "wait 5", "click HomeButton", "wait 4",
			"click MenuButton", "wait 1", "click BgmButton", "click FxButton", "click LangButton", "wait 1", "click KoButton", "wait 4",
			"click ShopButton", "wait 1", "click Bubble/BuyButton", "wait 1", "click OkButton", "click Tab02", "wait 1", "click DistanceBonusItem/BuyButton", "wait 1" });
		Assert.Contains("alert: Mission complete: Clear stage 20! You got 1,000 coins.", first);
		// 5000 + the stage reward (36 to 44 at stage 20, three stars) + 1000 mission - 200 bubble - 500 bonus.
		long coin = Saved(game, "coin");
		Assert.InRange(coin, 5336, 5344);
		// The shop's ad time is no longer a day ahead.
		Assert.True(Saved(game, "lastAdTimeInShop") <= now + 60);
		// Six minutes pass while the game is closed: 2 hearts left after the spend, 2 more refilled.
		long apTime = Saved(game, "lastApTime");
		game.Save("account", game.Saved("account").Replace("\"lastApTime\":" + apTime, "\"lastApTime\":" + (apTime - 360)));

		string second = game.Play("wait 5", "click MenuButton", "wait 1", "screen", "click MenuPanel/BackButton", "wait 1",
			"click ShopButton", "wait 1", "screen", "click Tab02", "wait 1", "screen");
		Assert.Contains("BGM: stopped", second);
		Screen[] screens = game.Screens;
		Screen map = screens[0];
		Assert.Equal(coin.ToString("#,0"), map.Text("TopBar/CoinValue"));
		Assert.Equal("4", map.Text("TopBar/HeartValue"));
		Assert.Equal("star3", map.Sprite("Stage20/Star"));
		Assert.Equal("star1", map.Sprite("Stage19/Star"));
		Assert.Equal("stage_unlock", map.Sprite("Stage21/StageIcon"));
		Assert.Equal("stage_lock", map.Sprite("Stage22/StageIcon"));
		Assert.Equal("button_sound_off", map.Sprite("MenuPanel/BgmButton"));
		Assert.Equal("button_sound_fx_off", map.Sprite("MenuPanel/FxButton"));
		Assert.True(map.Has("LanguageSelector/ko"));
		Assert.Equal("X2", screens[1].Text("Bubble/Count"));
		Assert.True(screens[2].Has("DistanceBonusItem/AlreadyBuyIt"));
		Assert.Equal("거리 보너스 +5%", screens[2].Text("DistanceBonusItem/Name"));

		// The mission is done: a second clear of stage 20 pays only the stage reward.
		string third = Play(game, new[] { "wait 5" }, clearStage20);
		Assert.DoesNotContain("alert:", third);
		Assert.InRange(Saved(game, "coin") - coin, 36, 44);
	}

	[Fact]
	public void SpendingAHeartReplacesTheHeartsFullNotification()
	{
		GameRun game = new GameRun();
		game.Save("account", "{\"lastClearStage\":3,\"coin\":300,\"lastApTime\":" + (now - 600) + "}");
		game.Save("setting", "{\"useBgm\":true,\"useFx\":true,\"lang\":\"ja\"}");

		string output = game.Play("wait 5", "click Stage1/StageIcon", "wait 3", "click BackPanel/BackButton", "wait 2", "click Stage1/StageIcon", "wait 2");
		// The spend moves the heart time to 420 s ago: full 30 refills of 180 s after it, less the seconds since the save was written.
		Match scheduled = Regex.Match(output, "notification scheduled #1 in (\\d+)s: ハートが満タンです！ - ハートが全回復しました。また一緒に飛びましょう！\n");
		Assert.InRange(int.Parse(scheduled.Groups[1].Value), 30 * 180 - 420 - 60, 30 * 180 - 420);
		Assert.Matches("notification cancelled #1\nnotification scheduled #2 in \\d+s: ハートが満タンです！", output);
		Assert.Equal("{\"heartFullId\":2}", game.Saved("notification"));
	}
}
