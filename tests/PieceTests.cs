using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The stage pieces beside the coin line (stage 18 a block, 19 a magnet, 20 a shield with a block past it, 21 a
/// coin switch and three blocks), flown through at the height of the rise, over the coins.
/// </summary>
public class PieceTests
{
	static string[] Through(int stageNo, string[] after)
	{
		return Flight.Of("click Stage" + stageNo + "/StageIcon", "wait 3", Flight.start, Flight.rise, Flight.Hover(2), "hold 0.5", "screen", "wait 0.4833",
			after, "click HomeButton", "wait 3");
	}

	[Fact]
	public void APieceEndsTheRunTheMagnetPullsTheCoinsAShieldLetsTheBirdThroughAndTheCoinSwitchTurnsTheBlocksIntoCoins()
	{
		GameRun game = Flight.Player("\"lastClearStage\":21,\"coin\":300,\"lastApTime\":0");
		game.Save("missionDone", "[\"YOUR_ACHIEVEMENT_ID_1\"]");
		string[] clear = Flight.Of(Flight.Hover(8), "wait 6", "screen");
		string output = game.Play(Flight.Of("wait 5", Through(18, Flight.Of(Flight.Hover(3), "screen", "wait 8", "screen")), Through(19, clear),
			Through(20, clear), Through(21, clear)));

		string[] runs = output.Split("scene: Play\n");
		Screen[] screens = game.Screens;
		Assert.Contains("sound: punch\nsound: meow\n", runs[1]);
		// The crash is at the block's height, over the coins.
		Assert.InRange(screens[1].Position("Crash").y, 40, 90);
		Assert.Equal(0, screens[2].Position("ResultItemScore/Contents").x);

		// The magnet pulls the coins up to the bird.
		Assert.True(screens[3].Has("Bird/MagnetEffect"));
		Assert.Equal("5", screens[4].Text("ResultItemScore/Contents/Coin"));

		Assert.Contains("sound: coin\n", runs[3]);
		Assert.True(screens[5].Has("Bird/Shield"));
		Assert.DoesNotContain("sound: punch", runs[3]);
		Assert.True(screens[6].Has("WinPanel/Banner"));

		Assert.Contains("sound: coin\n", runs[4]);
		Assert.True(screens[7].Has("CoinableBlock/Coin"));
		Assert.False(screens[7].Has("CoinableBlock/Block"));
		Assert.Equal(3, Regex.Matches(runs[4], "sound: star\n").Count);
		Assert.Equal("3", screens[8].Text("ResultItemScore/Contents/Coin"));
	}

	[Fact]
	public void AVolcanosStonesGoBackToThePoolOnceTheyFallOffTheBottom()
	{
		GameRun game = Flight.Player("\"lastClearStage\":8,\"coin\":300,\"lastApTime\":0");
		game.Play(Flight.Of("wait 5", "click Stage8/StageIcon", "wait 3", Flight.start, Flight.Hover(9), "screen"));

		// Three eruptions so far, each throwing a stone each way; the first pair has fallen far below the screen.
		MatchCollection stones = Regex.Matches(game.Output.Substring(game.Output.LastIndexOf("screen: ")), "VolStone @\\(-?\\d+,(-?\\d+)\\)");
		Assert.NotEmpty(stones);
		Assert.All(stones, stone => Assert.InRange(int.Parse(stone.Groups[1].Value), -520, 256));
	}
}
