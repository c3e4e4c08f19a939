// Stand-in for the sign-in and leaderboard service (not rebuilt): sign-in always succeeds, each board
// keeps its best score in memory, and showing a board prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialServiceManager
{
	private static readonly SocialServiceManager instance = new SocialServiceManager();
	private readonly Dictionary<LeaderboardType, int> boards = new Dictionary<LeaderboardType, int>();
	private bool loggedIn;

	public static SocialServiceManager Instance { get { return instance; } }

	public bool IsLoggedIn() { return loggedIn; }

	public void Login(Action onSuccess, Action onFailure)
	{
		loggedIn = true;
		Debug.Log("[SOCIAL] signed in");
		onSuccess();
	}

	public void PostToLeaderboard(LeaderboardType type, int score, Action onSuccess = null, Action onFailure = null)
	{
		int best;
		if (!boards.TryGetValue(type, out best) || score > best) boards[type] = score;
		Debug.Log("[SOCIAL] posted " + score + " to " + type);
		if (onSuccess != null) onSuccess();
	}

	public void ShowLeaderboard(LeaderboardType type)
	{
		int best;
		Debug.Log("[SOCIAL] " + type + " leaderboard: " + (boards.TryGetValue(type, out best) ? "best " + best : "empty"));
	}
}
