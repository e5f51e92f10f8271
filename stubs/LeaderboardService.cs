// Plain stand-in for the leaderboard service: it only records what was handed in.
using UnityEngine;

public static class LeaderboardService {
	public static string LastBoard { get; private set; }
	public static long LastScore { get; private set; }
	public static string LastAchievement { get; private set; }
	public static int LastAchievementValue { get; private set; }

	public static void ReportScore(string board, long score) {
		LastBoard = board;
		LastScore = score;
		Debug.Log("LeaderboardService: score " + score + " to " + board);
	}

	public static void ReportAchievement(string id, int value) {
		LastAchievement = id;
		LastAchievementValue = value;
		Debug.Log("LeaderboardService: achievement " + id + " = " + value);
	}
}
