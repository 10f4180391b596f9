/*
 * Boots the game in its own process on a newly created save folder and waits five seconds. It then
 * checks that the scenes go from Loading to Stage with the intro sound and music, that the new
 * account shows 300 coins and 30 hearts, and that the stage map shows stage 1 open and stage 2 and
 * the boss stage 10 locked.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void BootMakesANewAccountPlaysTheIntroAndShowsTheStageMap()
	{
		GameRun game = new GameRun();
		string output = game.Play("wait 5", "screen");

		Assert.Contains("scene: Loading\n", output);
		Assert.Contains("sound: upward\n", output);
		Assert.Contains("scene: Stage\n", output);
		Assert.Contains("BGM: playing", output);
		Screen screen = game.LastScreen;
		Assert.Equal("300", screen.Text("TopBar/CoinValue"));
		Assert.Equal("30", screen.Text("TopBar/HeartValue"));
		Assert.Equal("???", screen.Text("RankValue"));
		Assert.Equal("stage_unlock", screen.Sprite("Stage1/StageIcon"));
		Assert.Equal("stage_lock", screen.Sprite("Stage2/StageIcon"));
		Assert.Equal("stage_boss_lock", screen.Sprite("Stage10/StageIcon"));
	}
}
