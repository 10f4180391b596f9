// Stand-in for Google Play games services behind the mobile plug-in (not available here): one player, scores and achievements in memory; what the player would see is reported.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGames
{
	static Dictionary<string, long> bestScores = new Dictionary<string, long>();
	static Dictionary<string, GPAchievementState> achievementStates = new Dictionary<string, GPAchievementState>();
	static Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

	public static bool isConnected { get; private set; }

	public static void Connect()
	{
		if(isConnected)
			return;
		// Connecting always succeeds at once here, unlike Google Play sign-in, which is
		// asynchronous and can fail.
		isConnected = true;
		Engine.Report("play games connected");
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		long best;
		if(!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
		Engine.Report("score submitted: " + score);
	}

	public static long GetBestScore(string leaderboardId)
	{
		long best;
		bestScores.TryGetValue(leaderboardId, out best);
		return best;
	}

	// The only player is first once a score was submitted.
	public static int GetRank(string leaderboardId)
	{
		return bestScores.ContainsKey(leaderboardId) ? 1 : 0;
	}

	public static void ShowLeaderboards()
	{
		Engine.Report("leaderboards shown");
	}

	public static void ShowAchievements()
	{
		Engine.Report("achievements shown");
	}

	public static GPAchievementState GetAchievementState(string id)
	{
		GPAchievementState state;
		if(!achievementStates.TryGetValue(id, out state))
			state = GPAchievementState.STATE_HIDDEN;
		return state;
	}

	public static void RevealAchievement(string id)
	{
		if(GetAchievementState(id) != GPAchievementState.STATE_HIDDEN)
			return;
		achievementStates[id] = GPAchievementState.STATE_REVEALED;
		Engine.Report("achievement revealed: " + id);
	}

	public static void UnlockAchievement(string id)
	{
		if(GetAchievementState(id) == GPAchievementState.STATE_UNLOCKED)
			return;
		achievementStates[id] = GPAchievementState.STATE_UNLOCKED;
		Engine.Report("achievement unlocked: " + id);
	}

	public static void IncrementAchievement(string id, int steps)
	{
		int total;
		achievementSteps.TryGetValue(id, out total);
		total += steps;
		// Steps only add up here and never unlock the achievement, unlike Google Play, which
		// unlocks an incremental achievement once its required steps are reached.
		achievementSteps[id] = total;
		Engine.Report("achievement incremented: " + id + " +" + steps + " (" + total + " steps)");
	}
}
