using System;
using System.Text.RegularExpressions;
using Xunit;

public class StageMapTests
{
	// xunit makes a new instance for each test: the time its save files are written.
	readonly long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	/// <summary>
	/// Stage 12 cleared, stage 5 last played, 10 timed hearts and 40 extra, three stages with stars.
	/// </summary>
	GameRun Player()
	{
		GameRun game = new GameRun();
		game.Save("account", "{\"lastClearStage\":12,\"lastPlayStage\":5,\"coin\":1234,\"extraAp\":40,\"lastApTime\":" + (now - 1810) + "}");
		game.Save("stageClearHistory", "[{\"stageNo\":1,\"star\":3},{\"stageNo\":5,\"star\":2},{\"stageNo\":12,\"star\":1}]");
		return game;
	}

	[Fact]
	public void TheMapShowsClearedStagesStarsTheCatAndTheCountersAndTheRankOnceAScoreIsIn()
	{
		GameRun game = Player();
		string output = game.Play("wait 5", "screen", "click Stage5/StageIcon", "wait 4", "tap", "wait 10", "click HomeButton", "wait 3", "screen");

		Screen map = game.Screens[0];
		Assert.Equal("5", map.Text("Stage5/TextNo"));
		Assert.Equal("stage_unlock", map.Sprite("Stage13/StageIcon"));
		Assert.Equal("stage_lock", map.Sprite("Stage14/StageIcon"));
		Assert.Equal("stage_boss_unlock", map.Sprite("Stage10/StageIcon"));
		Assert.Equal("stage_boss_lock", map.Sprite("Stage20/StageIcon"));
		Assert.Equal("star3", map.Sprite("Stage1/Star"));
		Assert.Equal("star2", map.Sprite("Stage5/Star"));
		Assert.Equal("star1", map.Sprite("Stage12/Star"));
		Assert.False(map.Has("Stage13/Star"));
		Assert.Equal(map.Position("Stage5"), map.Position("Cat"));
		Assert.Equal("1,234", map.Text("TopBar/CoinValue"));
		Assert.Equal("50", map.Text("TopBar/HeartValue"));
		Assert.Equal("???", map.Text("RankValue"));

		// The run spent an extra heart and submitted a score: the rank is known back on the map.
		Assert.Contains("score submitted:", output);
		Screen back = game.LastScreen;
		Assert.Equal("49", back.Text("TopBar/HeartValue"));
		Assert.Equal("1", back.Text("RankValue"));
		Assert.Equal(back.Position("Stage5"), back.Position("Cat"));
	}

	[Fact]
	public void TheMenuTogglesMusicAndEffectsOpensAboutAndReloadsTheMapInTheChosenLanguage()
	{
		GameRun game = Player();
		string output = game.Play("wait 5", "click MenuButton", "wait 1", "click BgmButton", "click FxButton", "click AboutButton", "wait 1", "screen",
			"key Escape", "wait 1", "click LangButton", "wait 1", "click KoButton", "wait 3", "key Escape", "wait 1", "click NoButton", "click MenuButton", "wait 1", "screen");

		// Only the Menu and BGM buttons are heard: effects were off from then on.
		Assert.Equal(2, Regex.Matches(output, "sound: button\n").Count);
		Screen about = game.Screens[0];
		Assert.Contains("BGM: stopped", output);
		Assert.Equal((0, 0), about.Position("MenuPanel"));
		Assert.Equal((0, 0), about.Position("AboutPanel"));
		Assert.Equal("{\"useBgm\":false,\"useFx\":false,\"lang\":\"ko\"}", game.Saved("setting"));

		// Escape closed the about panel only (the menu's Language button was there to press); the language reloaded
		// the map, and the menu shows the saved toggles.
		Assert.DoesNotContain("no button", output);
		Assert.Matches("scene: Stage\n(.|\n)*scene: Stage\n", output);
		Screen map = game.LastScreen;
		Assert.False(map.Has("AboutPanel"));
		Assert.Equal("button_sound_off", map.Sprite("MenuPanel/BgmButton"));
		Assert.Equal("button_sound_fx_off", map.Sprite("MenuPanel/FxButton"));
		Assert.True(map.Has("LanguageSelector/ko"));
		Assert.False(map.Has("LanguageSelector/en"));
		Assert.Contains("alert: 게임을 종료할까요?\n", output);
	}

	[Fact]
	public void EscapeOnTheMapAsksToQuitNoStaysAndYesQuits()
	{
		GameRun game = Player();
		string output = game.Play("wait 5", "key Escape", "wait 1", "screen", "click NoButton", "wait 1", "key Escape", "wait 1", "click YesButton", "wait 1", "screen");

		// Yes quits before the last screen: the one printed is the question's.
		Screen asked = game.LastScreen;
		Assert.True(asked.Has("BlackPanel"));
		Assert.True(asked.Has("AlertBox/Footer/YesNo"));
		Assert.Equal(2, Regex.Matches(output, "alert: Do you want to quit the game\\?\n").Count);
		Assert.EndsWith("quit\n", output);
	}

	[Fact]
	public void EscapeAgainWhileTheQuitQuestionIsOpenClosesItWithoutASecondOne()
	{
		GameRun game = Player();
		string output = game.Play("wait 5", "key Escape", "wait 1", "key Escape", "wait 1", "screen");

		Assert.Single(Regex.Matches(output, "alert: "));
		Assert.DoesNotContain("\nquit\n", output);
		Screen map = game.LastScreen;
		Assert.False(map.Has("AlertBox"));
		Assert.False(map.Has("Tk2dBlackPanel"));
		Assert.Equal("stage_unlock", map.Sprite("Stage13/StageIcon"));
	}

	[Fact]
	public void TheRankAndAchievementsButtonsOpenThePlatformsBoards()
	{
		string output = Player().Play("wait 5", "click RankButton", "click AchievementsButton");

		Assert.Contains("leaderboards shown\nachievements shown\n", output);
	}
}
