/*
 * Plays scripted runs of the game through GameRun and checks its printed output, its captured
 * screens and its saved files. Flight builds the scripts: Of flattens single commands and command
 * arrays into one list, Player writes the account file before the run, and Saved reads one numeric
 * field back from a saved file. Each test sets up its saves and passes one script to Play. It then
 * asserts on the returned output text, on Screens in the order their "screen" commands ran, and on
 * LastScreen.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Commands that fly the bird (gravity 300 both ways): Start is the tap that starts a run and sets up the hover,
/// Hover keeps it within about 10 of y 0, where the stage maps' coins are, and Rise lifts it about 55 higher,
/// over them. A stage map (20 tiles) takes a little over ten hover cycles; its 5 coins pass in cycles 4 to 8.
/// </summary>
static class Flight
{
	/// <summary>
	/// The start takes 0.6 s (0.1833 + 0.4167), a hover cycle 0.9833 s and a rise 1.4833 s. The
	/// start followed by Hover(11) therefore lasts about 11.4 s.
	/// </summary>
	public static readonly string[] start = { "tap", "hold 0.1833", "wait 0.4167" };
	public static readonly string[] rise = { "hold 0.75", "wait 0.7333" };

	public static string[] Hover(int cycles)
	{
		// Repeats the same two-command pair and flattens it: Hover(2) gives hold, wait, hold,
		// wait, and Hover(0) gives an empty script.
		return Enumerable.Repeat(new[] { "hold 0.5", "wait 0.4833" }, cycles).SelectMany(pair => pair).ToArray();
	}

	/// <summary>
	/// The parts in order, each a command or an array of them.
	/// </summary>
	public static string[] Of(params object[] parts)
	{
		// A string[] part is spliced in whole and any other part is cast to string, so Of("a",
		// new[] { "b", "c" }) gives a, b, c. A part of any other type throws InvalidCastException.
		return parts.SelectMany(part => part as string[] ?? new[] { (string)part }).ToArray();
	}

	/// <summary>
	/// A start on an account file with these fields.
	/// </summary>
	public static GameRun Player(string account)
	{
		GameRun game = new GameRun();
		// Only the outer braces are added, so callers pass bare JSON members: "\"coin\":300" is
		// saved as {"coin":300}.
		game.Save("account", "{" + account + "}");
		return game;
	}

	public static int Saved(GameRun game, string file, string name)
	{
		// Takes the first "name":digits match in the saved text. A missing field or a negative
		// value leaves the group empty, and int.Parse then throws FormatException.
		return int.Parse(Regex.Match(game.Saved(file), "\"" + name + "\":(\\d+)").Groups[1].Value);
	}
}

public class PlayTests
{
	/// <summary>
	/// lastApTime 0 lies far in the past, so the timed hearts reach their cap of 30. In these
	/// tests, stage lastClearStage + 1 is the highest stage entered.
	/// </summary>
	static GameRun Player(int lastClearStage)
	{
		return Flight.Player("\"lastClearStage\":" + lastClearStage + ",\"coin\":300,\"lastApTime\":0");
	}

	[Fact]
	public void AStageButtonSpendsAnExtraHeartFirstAndLoadsItsStageALockedOneDingsAndNoHeartAlerts()
	{
		// No timed heart (its time lies ahead), one extra heart.
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		GameRun game = Flight.Player("\"lastClearStage\":0,\"coin\":300,\"extraAp\":1,\"lastApTime\":" + (now + 3600));
		// Stage2 is locked because lastClearStage is 0. The second Stage1 click comes after the
		// extra heart is spent, with no timed heart refilled.
		string output = game.Play("wait 5", "click Stage2/StageIcon", "wait 0.05", "screen", "click Stage1/StageIcon", "wait 0.2", "screen",
			"wait 3", "screen", "click BackButton", "wait 3", "click Stage1/StageIcon", "wait 1", "screen");

		Screen[] screens = game.Screens;
		// The ding's index must lie between 0 and the heart sound's index, so both sounds occur
		// and the ding comes first.
		Assert.InRange(output.IndexOf("sound: ding\n"), 0, output.IndexOf("sound: heart\n"));
		Assert.NotEqual(0, screens[0].Position("Main Camera").y);
		Assert.True(screens[1].Has("Stage1/HeartEffectTk2d"));
		Assert.True(screens[2].Has("Pipes/Stage1"));
		Assert.True(screens[2].Has("ReadyPanel/Guide"));
		// Slid in from x -216.
		Assert.Equal(-110, screens[2].Position("Bird").x);
		Assert.Contains("alert: You have no hearts left. Wait for them to refill.", output);
		// Only the first Stage1 click loads the play scene; the second stops at the alert.
		Assert.Single(Regex.Matches(output, "scene: Play"));
		Assert.Equal("0", screens[3].Text("TopBar/HeartValue"));
		Assert.Equal(0, Flight.Saved(game, "account", "extraAp"));
		// The hour-ahead lastApTime is saved back at the run's clock, within a minute of the now
		// taken before the run.
		Assert.InRange(Flight.Saved(game, "account", "lastApTime"), now, now + 60);
	}

	[Fact]
	public void AHoveringRunPicksUpEveryCoinAndClearsTheStageWithThreeStarsAndItsBonus()
	{
		GameRun game = Player(0);
		// Hover(4) reaches the first coin, which passes in cycle 4. Eight more cycles run past the
		// map's end, and the 8 s wait lets the win panel come up before the last screen.
		string output = game.Play(Flight.Of("wait 5", "click Stage1/StageIcon", "wait 3", Flight.start, Flight.Hover(4), "screen",
			Flight.Hover(8), "wait 8", "screen"));

		Screen during = game.Screens[0];
		// One coin after four cycles.
		Assert.Equal("1", during.Text("CoinScore/Coin"));
		Assert.True(during.Has("TileMap1 Render Data/Blink"));
		// There are as many star sounds as the map has coins.
		Assert.Equal(5, Regex.Matches(output, "sound: star\n").Count);
		// 37 is 32 for the distance plus 5 coins, not multiplied, because no distance bonus is
		// saved.
		Assert.Contains("sound: star\nscore submitted: 37\nsound: win\n", output);
		Screen result = game.LastScreen;
		Assert.True(result.Has("WinPanel/Banner"));
		Assert.Equal("37", result.Text("ResultItemScore/Contents/Score"));
		// All five coins give 100% and three stars, so Star2, the third, uses the big sprite.
		Assert.Equal("star_big", result.Sprite("Star2"));
		Assert.Equal("100%", result.Text("Percent"));
		int bonus = int.Parse(result.Text("ResultItemStageRewardCoin/Contents/Coin"));
		// The stage reward varies between runs, so only its range is checked; the saved coins must
		// then hold that same number.
		Assert.InRange(bonus, 27, 34);
		Assert.Equal(300 + bonus, Flight.Saved(game, "account", "coin"));
		Assert.Equal(1, Flight.Saved(game, "account", "lastClearStage"));
		Assert.Equal(37, Flight.Saved(game, "account", "bestScore"));
		Assert.Equal("[{\"stageNo\":1,\"star\":3}]", game.Saved("stageClearHistory"));
		Assert.False(result.Disabled("NextStageButton"));
	}

	[Fact]
	public void TheTopEdgeCrashesTheBirdAndRetryTappedTwiceWhileTheHeartEffectRunsSpendsOneHeart()
	{
		GameRun game = Player(0);
		// Holding for 3 s after the tap flies the bird into the top edge. The two RetryButton
		// clicks are 0.3 s apart, while the first click's heart effect still runs.
		string output = game.Play("wait 5", "click Stage1/StageIcon", "wait 3", "tap", "hold 3", "wait 3", "screen",
			"click RetryButton", "wait 0.3", "click RetryButton", "wait 3", "click BackButton", "wait 3", "screen");

		// The crash sounds come right before a score of 3 is submitted.
		Assert.Contains("sound: punch\nsound: meow\nscore submitted: 3\n", output);
		Screen result = game.Screens[0];
		Assert.InRange(result.Position("Bird").y, -160, -148);
		Assert.Equal(0, result.Position("ResultItemScore/Contents").x);
		// A failed run brings in the score item but leaves the stage reward item off to the left.
		Assert.True(result.Position("ResultItemStageRewardCoin/Contents").x < -900);
		Assert.True(result.Disabled("NextStageButton"));
		Assert.Equal("[]", game.Saved("stageClearHistory"));
		Assert.Equal(1, Flight.Saved(game, "account", "lastPlayStage"));
		// One heart to enter, one for the retry.
		Assert.Equal(2, Regex.Matches(output, "sound: heart\n").Count);
		// Two hearts spent from the full 30 leave 28.
		Assert.Equal("28", game.LastScreen.Text("TopBar/HeartValue"));
	}

	[Fact]
	public void StarsComeFromTheShareOfCoinsKeepTheBestAndAreThreeOnStagesEndingIn5()
	{
		GameRun game = Player(4);
		// Rising in cycle 8 misses one coin (4 of 5). In the retry, rising in cycle 7 misses two
		// (3 of 5). Stage 5's run rises right after the start.
		string output = game.Play(Flight.Of("wait 5", "click Stage1/StageIcon", "wait 3", Flight.start, Flight.Hover(7), Flight.rise, Flight.Hover(4),
			"wait 8", "screen", "click RetryButton", "wait 3", Flight.start, Flight.Hover(6), Flight.rise, Flight.Hover(5), "wait 8", "screen",
			"click HomeButton", "wait 3", "click Stage5/StageIcon", "wait 3", Flight.start, Flight.rise, Flight.Hover(11), "wait 8", "screen"));

		Screen[] results = game.Screens;
		// 80% gives two stars: Star1 is big and Star2 empty.
		Assert.Equal(("80%", "star_big", ""), (results[0].Text("Percent"), results[0].Sprite("Star1"), results[0].Sprite("Star2")));
		// 60% gives one star: Star0 is big and Star1 empty.
		Assert.Equal(("60%", "star_big", ""), (results[1].Text("Percent"), results[1].Sprite("Star0"), results[1].Sprite("Star1")));
		// Stage 5 gives three stars even at 0%.
		Assert.Equal(("0%", "star_big"), (results[2].Text("Percent"), results[2].Sprite("Star2")));
		// Stage 1 keeps the 2 stars of its first run rather than the later 1.
		Assert.Equal("[{\"stageNo\":1,\"star\":2},{\"stageNo\":5,\"star\":3}]", game.Saved("stageClearHistory"));
	}

	[Fact]
	public void PauseWorksOnlyDuringPlayStopsTheRunAndResumeRestoresIt()
	{
		GameRun game = Player(0);
		// Escape and the app pause before the start tap open no pause panel, and the pause button
		// does not exist until the tap.
		string output = game.Play(Flight.Of("wait 5", "click Stage1/StageIcon", "wait 3", "key Escape", "pause", "click PauseButton", "screen",
			Flight.start, "click PauseButton", "screen", "wait 2", "screen", "click ResumeButton", Flight.Hover(1), "screen",
			"key Escape", "wait 1", "screen", "key Escape", "screen", "pause", "resume", "wait 1", "screen", "click PausePanel/HomeButton", "wait 2"));

		Screen[] screens = game.Screens;
		Assert.False(screens[0].Has("PausePanel"));
		Assert.Contains("no button: PauseButton", output);
		Assert.True(screens[1].Has("PausePanel/ResumeButton"));
		int x = screens[1].Position("TileMap1 Render Data").x;
		// Two seconds paused leave the map where it was.
		Assert.Equal(x, screens[2].Position("TileMap1 Render Data").x);
		// One hover cycle (0.9833 s) after resuming, the map has moved 97 to 100 to the left.
		Assert.InRange(screens[3].Position("TileMap1 Render Data").x, x - 100, x - 97);
		Assert.True(screens[3].Has("PauseButton"));
		// Escape during play opens the pause panel, and a second Escape closes it.
		Assert.True(screens[4].Has("PausePanel"));
		Assert.False(screens[5].Has("PausePanel"));
		// The app pause pauses again and coming back leaves it paused.
		Assert.Equal(screens[5].Position("TileMap1 Render Data"), screens[6].Position("TileMap1 Render Data"));
		Assert.True(screens[6].Has("PausePanel"));
		// The pause panel's HomeButton ends in the Stage scene.
		Assert.EndsWith("scene: Stage\n", output);
	}

	[Fact]
	public void TheResultPanelCountsTheScoreWithTheDistanceBonusShowsItsItemsInOrderAndItsButtonsWork()
	{
		// lastClearStage 13 lets Stage11 and Stage12 be entered. lastAdTimeInGame is long past,
		// and the result panel shows its free coin offer.
		GameRun game = Flight.Player("\"lastClearStage\":13,\"coin\":300,\"lastApTime\":0,\"lastAdTimeInGame\":1000");
		game.seed = "9";
		// Bonus number 4 is the 20% shown as Bonus, at 5% per number.
		game.Save("shopUserData", "{\"lastDistanceBonusNo\":4}");
		string output = game.Play(Flight.Of("wait 5", "click Stage11/StageIcon", "wait 3", Flight.start, Flight.Hover(11), "wait 1.5", "screen",
			"wait 5.5", "screen", "click RankingButton", "click ShareButton", "click RateButton", "click NextStageButton", "wait 3", "screen",
			"tap", "wait 8", "click HomeButton", "wait 2"));

		Screen[] screens = game.Screens;
		// At 1.5 s the score item is in, but the star item is still off to the left and the bottom
		// nav is absent: the items come in one at a time.
		Assert.True(screens[0].Position("ResultItemScore/Contents").x > -900);
		Assert.True(screens[0].Position("ResultItemStar/Contents").x < -900);
		Assert.False(screens[0].Has("BottomNav"));
		Screen result = screens[1];
		// (1024 / 32 + 5 coins) * 1.2
		Assert.Equal("44", result.Text("ResultItemScore/Contents/Score"));
		// 44.4 drops its fraction. Flight is the 32 for the distance, Coin the 5 coins, and Bonus
		// the 20%.
		Assert.Equal(("32", "5", "20"), (result.Text("Flight"), result.Text("ResultItemScore/Contents/Coin"), result.Text("Bonus")));
		// The last item, the rate offer, is in; then the bottom nav.
		Assert.Equal(0, result.Position("ResultItemRateApp/Contents").x);
		Assert.True(result.Has("BottomNav/HomeButton"));
		Assert.Equal(("50", "1", "35"), (result.Text("CoinValue"), result.Text("ResultItemFreeCoin/Contents/HeartValue"), result.Text("ResultItemStageRewardCoin/Contents/Coin")));
		// The ranking, share and rate buttons report in click order. Opening the rate page also
		// saves recommended in the account.
		Assert.Contains("leaderboards shown\nsound: button\nshare: Flying Cat | https://example.com/flying-cat/google-play | picture 1136x640\n"
			+ "sound: button\nurl: https://example.com/flying-cat/google-play\nsound: dada\n", output);
		Assert.Contains("\"recommended\":true", game.Saved("account"));
		// NextStageButton loads stage 12.
		Assert.True(screens[2].Has("Pipes/Stage12"));
		Assert.EndsWith("scene: Stage\n", output);
	}

	[Fact]
	public void AClearedMissionShowsItsAlertDropsCoinsPaysAndUnlocksItsAchievement()
	{
		GameRun game = Player(19);
		// OkButton closes the mission alert. One 0.0167 s step later the dropping coins are on
		// screen, and 3 s after that the result panel is complete.
		string output = game.Play(Flight.Of("wait 5", "click Stage20/StageIcon", "wait 3", Flight.start, Flight.Hover(11), "wait 6", "screen",
			"click OkButton", "wait 0.0167", "screen", "wait 3", "screen"));

		Assert.Contains("sound: win\nalert: Mission complete: Clear stage 20! You got 1,000 coins.\n", output);
		Screen[] screens = game.Screens;
		// The coins drop from a ring of radius 20 around the UI camera's centre.
		MatchCollection coins = Regex.Matches(output.Split("screen: ")[2], "\n      DropCoin @\\((-?\\d+),(-?\\d+)\\)");
		// 17 to 23 leaves 3 either side of the radius.
		Assert.All(coins, coin => Assert.InRange(Math.Sqrt(Math.Pow(int.Parse(coin.Groups[1].Value), 2) + Math.Pow(int.Parse(coin.Groups[2].Value), 2)), 17, 23));
		// At least one coin below the centre shows the drop covers more than the upper half of the
		// ring.
		Assert.Contains(coins, coin => int.Parse(coin.Groups[2].Value) < 0);
		Assert.Contains("achievement unlocked: YOUR_ACHIEVEMENT_ID_1\n", output);
		Assert.Equal("[\"YOUR_ACHIEVEMENT_ID_1\"]", game.Saved("missionDone"));
		int bonus = int.Parse(screens[2].Text("ResultItemStageRewardCoin/Contents/Coin"));
		// The saved coins add the stage reward and the mission's 1,000.
		Assert.Equal(300 + bonus + 1000, Flight.Saved(game, "account", "coin"));
		Assert.Equal(0, screens[2].Position("ResultItemScore/Contents").x);
	}

	[Fact]
	public void OnlyTheFirstClearOfStage80ShowsTheAllClearPanelAndPaysItsReward()
	{
		GameRun game = Player(79);
		game.Save("missionDone", "[\"YOUR_ACHIEVEMENT_ID_1\",\"YOUR_ACHIEVEMENT_ID_2\",\"YOUR_ACHIEVEMENT_ID_3\"]");
		// One flight through stage 80 with a screen 2 s after it. Run twice, it adds a screen each
		// time, so Screens holds four entries.
		string[] clear = Flight.Of(Flight.start, Flight.Hover(11), "wait 2", "screen");
		// The first OkButton closes the all-clear alert, and the second closes the mission alert
		// that follows it.
		string output = game.Play(Flight.Of("wait 5", "click Stage80/StageIcon", "wait 3", clear, "wait 5", "click OkButton", "wait 1",
			"click OkButton", "wait 6", "screen", "click RetryButton", "wait 3", clear, "wait 6", "screen"));

		Screen[] screens = game.Screens;
		Assert.Equal((0, -256), screens[0].Position("AllClearPanel"));
		Assert.Contains("alert: You cleared every stage! Here are 10,000 coins as a reward.\nsound: button\n"
			+ "alert: Mission complete: Clear stage 80! You got 4,000 coins.\n", output);
		// Two alerts in all, both from the first clear: the retry's clear shows neither.
		Assert.Equal(2, Regex.Matches(output, "alert: ").Count);
		int bonus = int.Parse(screens[1].Text("ResultItemStageRewardCoin/Contents/Coin"));
		int bonus2 = int.Parse(screens[3].Text("ResultItemStageRewardCoin/Contents/Coin"));
		Assert.True(screens[2].Has("WinPanel/Banner"));
		Assert.False(screens[2].Has("AllClearPanel"));
		// The first clear pays its stage reward, the 10,000 all-clear reward and the 4,000
		// mission. The second clear pays only its own reward.
		Assert.Equal(300 + bonus + 10000 + 4000 + bonus2, Flight.Saved(game, "account", "coin"));
	}
}
