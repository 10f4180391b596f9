/*
 * Checks the account, notification, stage, mission, setting and shop services in process against
 * files written straight to the persistent data path. Start writes the account file and Restart
 * runs the account service's Initialize to completion, so each check sees the loaded state.
 * Reports collects Engine.Reported messages only while its action runs. Timed hearts refill one
 * per 180 s from lastApTime, up to 30, and extraAp counts on top of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class SaveRuleTests
{
	/// <summary>
	/// Read from Service.time on each use, so two reads in one test can differ.
	/// </summary>
	static long now { get { return Service.time.GetUnixTime(); } }

	static void Write(string file, string json)
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, file), json);
	}

	/// <summary>
	/// A start on this account file.
	/// </summary>
	static Model.Account Start(string json)
	{
		Write("account", json);
		return Restart();
	}

	static Model.Account Restart()
	{
		InProcess.Run(Service.account.Initialize());
		return Service.account.me;
	}

	static List<string> Reports(Action action)
	{
		List<string> reports = new List<string>();
		Action<string> report = reports.Add;
		Engine.Reported += report;
		// The handler is removed in finally, so an action that throws leaves no listener behind
		// for later code.
		try { action(); }
		finally { Engine.Reported -= report; }
		return reports;
	}

	[Fact]
	public void HeartsAreCountedFromTheSavedTimeAndCappedAt30()
	{
		InProcess.Fresh();
		Assert.Equal(30, Service.account.apTotal);

		// 600 s at 180 s a heart gives 3 timed hearts (3.33 floored); with 2 extra, the total is
		// 5.
		Start("{\"lastApTime\":" + (now - 600) + ",\"extraAp\":2}");
		Assert.Equal(3, Service.account.ap);
		Assert.Equal(5, Service.account.apTotal);

		// 31 refills' worth is capped at 30.
		Start("{\"lastApTime\":" + (now - 31 * 180) + "}");
		Assert.Equal(30, Service.account.ap);
	}

	[Fact]
	public void ClockValuesInTheFutureArePulledBackAndUnsetAdTimesStartNow()
	{
		InProcess.Fresh();
		long before = now;
		Model.Account me = Start("{\"lastApTime\":" + (before + 3600) + ",\"lastAdTimeInShop\":" + (before + 86400) + "}");

		// Each clock value ends up between the start and the end of the load. The future ones are
		// pulled back, and the unset lastAdTimeInGame starts at the load time.
		Assert.InRange(me.lastApTime, before, now);
		Assert.InRange(me.lastAdTimeInShop, before, now);
		Assert.InRange(me.lastAdTimeInGame, before, now);
		// With lastApTime at the load time, no timed heart has refilled.
		Assert.Equal(0, Service.account.ap);
	}

	[Fact]
	public void ASpendTakesExtraHeartsFirstThenMovesTheRefillTime()
	{
		InProcess.Fresh();
		long from = now - 600;
		Model.Account me = Start("{\"lastApTime\":" + from + ",\"extraAp\":1}");

		Assert.True(Service.account.ReduceAp());
		Assert.Equal(0, me.extraAp);
		// Spending the extra heart leaves lastApTime alone.
		Assert.Equal(from, me.lastApTime);

		Assert.True(Service.account.ReduceAp());
		// The second spend takes a timed heart and moves lastApTime one refill (180 s) later.
		// Restart reads it back from the saved file, and the 420 s left give 2 hearts.
		Assert.Equal(from + 180, Restart().lastApTime);
		Assert.Equal(2, Service.account.ap);

		// From full hearts the refill time comes up to 29 refills ago, whatever its age.
		Start("{\"lastApTime\":0}");
		long before = now;
		Assert.True(Service.account.ReduceAp());
		Assert.Equal(29, Service.account.ap);
		Assert.InRange(Service.account.me.lastApTime, before - 29 * 180, now - 29 * 180);

		Start("{\"lastApTime\":" + now + "}");
		// With no heart of either kind, the spend fails.
		Assert.False(Service.account.ReduceAp());
		Assert.Equal(0, Service.account.apTotal);
	}

	[Fact]
	public void TheHeartsFullNotificationIsCancelledAndRescheduledAndItsIdKeptForTheNextStart()
	{
		InProcess.Fresh();
		Start("{\"lastApTime\":" + (now - 600) + "}");

		// The spend moves lastApTime 180 s later, and 30 refills from there fill the hearts.
		long full = Service.account.me.lastApTime + 180 + 30 * 180, before = now;
		List<string> reports = Reports(() => Service.account.ReduceAp());
		Match scheduled = Regex.Match(string.Join("\n", reports), "^notification scheduled #(\\d+) in (\\d+)s: Hearts full! - Your hearts are full again. Time to fly!$");
		// now is read after the spend, so full - now is the lower bound and full - before the
		// upper one.
		Assert.InRange(long.Parse(scheduled.Groups[2].Value), full - now, full - before);
		int id = int.Parse(scheduled.Groups[1].Value);
		reports = Reports(() => Service.account.ReduceAp());
		// A later spend first cancels the pending notification, then schedules one with the next
		// id.
		Assert.Equal("notification cancelled #" + id, reports[0]);
		Assert.StartsWith("notification scheduled #" + (id + 1) + " in ", reports[1]);

		// The next start cancels the last one; with the hearts full by then, none is scheduled.
		InProcess.Run(Service.noti.Initialize());
		Start("{\"lastApTime\":0}");
		Assert.Equal(new[] { "notification cancelled #" + (id + 1) }, Reports(() => Service.noti.UpdateHeartFull()));
	}

	[Fact]
	public void DamagedSavesAreLoggedAndTheGameStartsFresh()
	{
		InProcess.Fresh();
		foreach (string file in new[] { "account", "stageClearHistory", "missionDone", "setting", "shopUserData", "notification" })
		{
			// The truncated JSON fails to parse in every one of the six files.
			Write(file, "{\"coin\":9");
		}
		StageServiceImpl stage = new StageServiceImpl();
		MissionServiceImpl mission = new MissionServiceImpl();
		SettingServiceImpl setting = new SettingServiceImpl();
		// Console.Error is swapped for a StringWriter to catch the services' logs, and it is
		// restored in finally even if a load throws.
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			InProcess.Run(Service.account.Initialize());
			InProcess.Run(stage.Initialize());
			InProcess.Run(mission.Initialize());
			InProcess.Run(setting.Initialize());
			InProcess.Run(Service.shop.Initialize());
			InProcess.Run(Service.noti.Initialize());
		}
		finally
		{
			Console.SetError(console);
		}

		foreach (string logger in new[] { "AccountService", "StageService", "MissionService", "SettingService", "ShopService", "NotificationService" })
		{
			Assert.Contains("error: [" + logger + "] ", log.ToString());
		}
		// Each service falls back to its defaults: 300 coins, full hearts, no stars, no mission
		// done, BGM on and no distance bonus.
		Assert.Equal(300, Service.account.me.coin);
		Assert.Equal(30, Service.account.apTotal);
		Assert.Equal(0, stage.GetStarCount());
		Assert.False(mission.IsDone("YOUR_ACHIEVEMENT_ID_1"));
		Assert.True(setting.values.useBgm);
		Assert.Equal(0, Service.shop.userData.lastDistanceBonusNo);
		// No heart-full id was loaded, so UpdateHeartFull has nothing to cancel.
		Assert.Empty(Reports(() => Service.noti.UpdateHeartFull()));
	}
}
