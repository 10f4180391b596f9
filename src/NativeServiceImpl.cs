using UnityEngine;
using System.Collections;

/// <summary>
/// The game's side of the platform: Google Play games (leaderboard, achievements) and local
/// notifications.
/// </summary>
public class NativeServiceImpl : Singleton<NativeServiceImpl>, NativeService
{
	const string leaderboardId = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// The player's rank on the leaderboard; 0 when unknown.
	/// </summary>
	public int rank { get { return PlayGames.GetRank(leaderboardId); } }

	public IEnumerator Initialize()
	{
		PlayGames.Connect();
		yield break;
	}

	public void ShowLeaderboards()
	{
		PlayGames.ShowLeaderboards();
	}

	public void ShowAchievements()
	{
		PlayGames.ShowAchievements();
	}

	public void SumitScore(long score)
	{
		PlayGames.SubmitScore(leaderboardId, score);
	}

	public void UnlockAchievementById(string id)
	{
		PlayGames.UnlockAchievement(id);
	}

	public void RevealAchievementById(string id)
	{
		PlayGames.RevealAchievement(id);
	}

	public void IncrementAchievementById(string achievementId, int numsteps)
	{
		PlayGames.IncrementAchievement(achievementId, numsteps);
	}

	public int ScheduleNotification(int sec, string title, string text, bool sound)
	{
		return LocalNotifications.Schedule(sec, title, text, sound);
	}

	public void CancelLocalNotificationById(int id)
	{
		LocalNotifications.Cancel(id);
	}

	public void CancelAllLocalNotifications()
	{
		LocalNotifications.CancelAll();
	}
}
