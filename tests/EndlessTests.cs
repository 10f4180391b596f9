/*
 * Plays endless mode end to end through GameRun and reads the printed screens. The tests cover the
 * refusal before stage 10 is cleared, the heart the button costs, how a set's maps and speed
 * advance, bubble shields, and what the final crash banks and saves. Player seeds an account past
 * stage 10 with known records. FlySet joins the commands that fly one set through to the next
 * set's start. Assertions index game.Screens in the order the `screen` commands ran, so adding or
 * removing one shifts every index after it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class EndlessTests
{
	/// <summary>
	/// Stage 10 cleared, a best run of 3000 (93 flown) and a best score of 120.
	/// </summary>
	static GameRun Player(string account)
	{
		// The account text goes after a comma, so it must be further key:value pairs without
		// braces; Flight.Player adds the braces, as the save check in the first test shows.
		return Flight.Player("\"lastClearStage\":10,\"coin\":300,\"bestRun\":3000,\"bestScore\":120," + account);
	}

	/// <summary>
	/// Flies set n (1, 2, 3) through: its maps are 20 tiles, set 1 has four, set 2 five, set 3 six, at 100%, 105%, 110%;
	/// the hover stops before the next set's ready panel is gone, then waits for it.
	/// </summary>
	static string[] FlySet(int n)
	{
		// n picks the hover length from the array: set 1 gives 39, set 2 gives 46, set 3 gives 52;
		// an n outside 1..3 throws IndexOutOfRangeException.
		return Flight.Of(Flight.start, Flight.Hover(new[] { 39, 46, 52 }[n - 1]), "wait 4.5");
	}

	[Fact]
	public void TheEndlessButtonBeforeStage10IsClearedOnlySaysSo()
	{
		// Stage 9 is one short of the needed 10. The saved account must equal this text exactly,
		// so the refusal spends no heart and changes no field.
		string account = "\"lastClearStage\":9,\"coin\":300,\"lastApTime\":0";
		GameRun game = Flight.Player(account);
		string output = game.Play("wait 5", "click EndlessButton", "wait 1", "click OkButton", "wait 3", "screen");

		Assert.Contains("sound: button\nalert: Endless mode opens once you clear stage 10.\n", output);
		Assert.DoesNotContain("scene: Play", output);
		Assert.Equal("30", game.LastScreen.Text("TopBar/HeartValue"));
		Assert.Equal("{" + account + "}", game.Saved("account"));
	}

	[Fact]
	public void AfterStage10TheEndlessButtonSpendsAHeartAndStartsSet1OrSaysThereIsNone()
	{
		// With lastApTime an hour ahead of now and one extraAp, the first EndlessButton click
		// spends that heart (extraAp saved as 0) and the second click is refused.
		GameRun game = Player("\"extraAp\":1,\"lastApTime\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600));
		string output = game.Play("wait 5", "click EndlessButton", "wait 0.2", "screen", "wait 2.5", "screen", "wait 2", "tap", "wait 8",
			"click HomeButton", "wait 3", "click EndlessButton", "wait 1", "screen");

		Screen[] screens = game.Screens;
		Assert.True(screens[0].Has("Rank/HeartEffect"));
		Assert.Equal(("#1", "100%"), (screens[1].Text("No"), screens[1].Text("Speed")));
		Assert.Equal("Endless #1", screens[1].Text("StageNo"));
		Assert.Equal("coin0", screens[1].Sprite("CoinIcon"));
		// Piece 0 of the split is the text before the first screen, so piece 2 is the second
		// screen; its four Stage rows are set 1's four maps.
		Assert.Equal(4, Regex.Matches(output.Split("screen: ")[2], "\n      Stage\\d+ @").Count);
		Assert.Contains("alert: You have no hearts left. Wait for them to refill.", output);
		// One Play scene proves the refused second click started no run.
		Assert.Single(Regex.Matches(output, "scene: Play"));
		Assert.Equal("0", screens[2].Text("TopBar/HeartValue"));
		Assert.Equal(0, Flight.Saved(game, "account", "extraAp"));
	}

	[Fact]
	public void ASetsMapsChangeTheGroundAndItsClearStartsTheNextSetFasterWithTheCoinsAndDistanceAndAtMost3Bubbles()
	{
		// Five bubbles are owned, but set 2 shows only 3 carried into the run.
		GameRun game = Player("\"lastApTime\":0,\"bubbleCount\":5");
		// The 13 hover-and-screen rounds print screens 0 through 12. The screen after "wait 2.5"
		// is 13, at set 2's start. The one after the tap is 14.
		string output = game.Play(Flight.Of("wait 5", "click EndlessButton", "wait 4.5", Flight.start,
			Enumerable.Repeat(Flight.Of(Flight.Hover(3), "screen"), 13).SelectMany(part => part).ToArray(),
			"wait 2.5", "screen", "wait 2", "tap", "wait 2", "screen"));

		Screen[] screens = game.Screens;
		Assert.True(screens[0].Has("NewRecordLine"));
		Assert.False(screens[0].Has("ReadyPanel") || screens[0].Has("BackPanel"));
		Assert.Equal("land01", screens[0].Sprite("LandSprite"));
		// The special stage (a multiple of 10) brings the boss ground, fading in over the one before.
		Assert.Contains(screens, screen => screen.Sprite("LandSprite") == "land_boss" && screen.Has("LandSpriteBack"));
		// The 20 coins counted by the last round of set 1 reappear at set 2's start, with the
		// distance of 120.
		Assert.Equal(20, int.Parse(screens[12].Text("CoinScore/Coin")));
		Screen set2 = screens[13];
		Assert.Equal(("#2", "105%", "Endless #2"), (set2.Text("No"), set2.Text("Speed"), set2.Text("StageNo")));
		Assert.Equal(("20", "120", "3"), (set2.Text("CoinScore/Coin"), set2.Text("DistanceScore/Score"), set2.Text("Bubble")));
		// Let fall, the bird hits the ground: a bubble shields it.
		Assert.Equal(("2", true), (screens[14].Text("Bubble"), screens[14].Has("Bird/Shield")));
		Assert.DoesNotContain("sound: punch", output);
	}

	[Fact]
	public void TheCrashBanksTheRunsCoinsKeepsTheBestReportsScoreMissionsAndShowsTheScoreWithoutStars()
	{
		GameRun game = Player("\"lastApTime\":0,\"bubbleCount\":1");
		// The three FlySet calls end at set 4's start, so the first screen, Screens[0], is set 4.
		// The single bubble is spent before the final tap crashes the bird.
		string output = game.Play(Flight.Of("wait 5", "click EndlessButton", "wait 4.5", FlySet(1), FlySet(2), FlySet(3), "screen",
			"tap", "wait 10", "click OkButton", "wait 5", "screen"));

		Screen set4 = game.Screens[0];
		Assert.Equal(("Endless #4", "75", "444"), (set4.Text("StageNo"), set4.Text("CoinScore/Coin"), set4.Text("DistanceScore/Score")));
		Assert.Contains("sound: punch\nsound: meow\nscore submitted: ", output);
		Assert.Contains("alert: Mission complete: Score 500 in endless mode! You got 1,000 coins.\n", output);
		// A hidden achievement: revealed, then unlocked.
		Assert.InRange(output.IndexOf("achievement revealed: YOUR_ACHIEVEMENT_ID_6\n"), 0, output.IndexOf("achievement unlocked: YOUR_ACHIEVEMENT_ID_6\n"));
		Screen result = game.LastScreen;
		int score = int.Parse(result.Text("ResultItemScore/Contents/Score"));
		// The shown score must also be the one submitted and the one saved as bestScore, replacing
		// the seeded 120.
		Assert.InRange(score, 520, 560);
		Assert.Contains("score submitted: " + score + "\n", output);
		Assert.Equal(score, Flight.Saved(game, "account", "bestScore"));
		// The seeded best run of 3000 is replaced by this run's distance.
		Assert.InRange(Flight.Saved(game, "account", "bestRun"), 14208, 15000);
		// The 300 the account started with, plus the 75 the run collected, plus the 1,000 mission
		// reward.
		Assert.Equal(300 + 75 + 1000, Flight.Saved(game, "account", "coin"));
		// The star and stage-reward rows still print, but left of x -900, which the test takes as
		// not shown in endless mode.
		Assert.True(result.Position("ResultItemStar/Contents").x < -900);
		Assert.True(result.Position("ResultItemStageRewardCoin/Contents").x < -900);
		Assert.True(result.Disabled("NextStageButton"));
	}
}
