/*
 * Platform contract for leaderboards, achievements by id and local notifications.
 * ScheduleNotification returns an int id, the kind of id that CancelLocalNotificationById takes.
 */
using System.Collections;

public interface NativeService
{
	int rank { get; }

	IEnumerator Initialize();
	void ShowLeaderboards();
	void ShowAchievements();
	void SumitScore(long score);
	void UnlockAchievementById(string id);
	void RevealAchievementById(string id);
	void IncrementAchievementById(string achievementId, int numsteps);
	int ScheduleNotification(int sec, string title, string text, bool sound);
	void CancelLocalNotificationById(int id);
	void CancelAllLocalNotifications();
}
