/*
 * Checks stage rules in this process by calling StageServiceImpl directly: the star bonus coin,
 * how endless sets are drawn and sped up, and how many bubbles a run carries. Tests that touch the
 * account call InProcess.Fresh first for a new save folder and run the service coroutines to their
 * end with InProcess.Run. The in-process collection keeps them from running in parallel, because
 * they share the Service singletons.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class PlayRuleTests
{
	[Fact]
	public void TheBonusCoinIsAThirdOfTheStagesBaseForEachStarWithin10PercentAndIsPaid()
	{
		InProcess.Fresh();
		StageServiceImpl stage = new StageServiceImpl();
		stage.currentStageNo = 20;
		int paid = 0;
		foreach (int star in new[] { 0, 1, 3 })
		{
			for (int i = 0; i < 50; i++)
			{
				Model.OutResult<int> result = new Model.OutResult<int>();
				// For one star the allowed range is 12..15, since 44/3 rounds up; for three stars
				// it is 36..44; for no stars it is exactly 0.
				InProcess.Run(stage.ReqBonusCoin(star, result));
				// (30 + 20 * 0.5) * 0.9 .. 1.1, a third per star.
				Assert.InRange(result.value, Mathf.RoundToInt(36 / 3f * star), Mathf.RoundToInt(44 / 3f * star));
				paid += result.value;
			}
		}
		// The fresh account starts with 300 coins, so every bonus must have been added to the
		// balance.
		Assert.Equal(300 + paid, Service.account.me.coin);
	}

	[Fact]
	public void EndlessSetsGrowFrom4To6StagesNormalOnesOnePerBlockOf20ThenASpecialAndABossAndRun5PercentFasterUpTo150()
	{
		// The draws are random, so 100 runs, each on a new service, sample many sets.
		for (int run = 0; run < 100; run++)
		{
			StageServiceImpl stage = new StageServiceImpl();
			List<int> speeds = new List<int>();
			for (int set = 0; set < 12; set++)
			{
				List<int> stages = stage.RandomEndlessStages();
				speeds.Add(stage.endlessGameSpeed);
				if (set > 2)
				{
					continue;
				}
				// Set 0 has 2 normal stages plus one ending in 0 and one ending in 5, making 4
				// stages; set 2 has 6.
				int normal = set + 2;
				Assert.Equal(normal + 2, stages.Count);
				for (int i = 0; i < normal; i++)
				{
					// Normal stage i comes from block i*20+1..i*20+19 and is never a multiple of
					// 5, so stage 25 or 30 is refused.
					Assert.InRange(stages[i], i * 20 + 1, i * 20 + 19);
					Assert.NotEqual(0, stages[i] % 5);
				}
				Assert.Equal(0, stages[normal] % 10);
				Assert.InRange(stages[normal], 10, 40 + set * 20);
				Assert.Equal(5, stages[normal + 1] % 10);
				Assert.InRange(stages[normal + 1], 15, 35 + set * 20);
				Assert.Equal(0, stage.currentStageNo);
			}
			// The speed climbs 5 per set from 100 and stops at 150 from the eleventh set on.
			Assert.Equal(new[] { 100, 105, 110, 115, 120, 125, 130, 135, 140, 145, 150, 150 }, speeds);
		}
	}

	[Fact]
	public void AnEndlessRunCarriesAtMost3OfTheBoughtBubblesAndACampaignRunNone()
	{
		InProcess.Fresh();
		// Overwrites the fresh account's file, then reloads it, so the service reads 5 bubbles and
		// a best score of 77.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "account"), "{\"bubbleCount\":5,\"bestScore\":77}");
		InProcess.Run(Service.account.Initialize());
		StageServiceImpl stage = new StageServiceImpl();
		stage.RandomEndlessStages();

		stage.endlessMode = true;
		stage.StartNewStage();
		Assert.Equal((3, 0, 150, 77), (stage.reaminBubbleCount, stage.endlessIteration, stage.endlessGameSpeed, stage.previousRecord));
		stage.endlessMode = false;
		stage.StartNewStage();
		Assert.Equal(0, stage.reaminBubbleCount);
	}
}
