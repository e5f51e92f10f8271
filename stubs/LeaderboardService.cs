// Plain stand-in for the leaderboard service: it logs what is handed in and keeps the last score.
using UnityEngine;

public static class LeaderboardService {
	public static long LastScore { get; private set; }

	public static void ReportScore(string board, long score) {
		LastScore = score;
		Debug.Log("LeaderboardService: score " + score + " to " + board);
	}

	public static void ReportAchievement(string id, int value) {
		Debug.Log("LeaderboardService: achievement " + id + " = " + value);
	}
}
