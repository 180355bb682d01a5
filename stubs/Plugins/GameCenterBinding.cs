// Stand-in for the leaderboard plugin (GameCenterBinding): no service; it keeps the last score
// reported to each leaderboard in SCORES.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterBinding
{
	public static Dictionary<string, long> SCORES = new Dictionary<string, long>();

	public static bool isGameCenterAvailable()
	{
		return true;
	}

	public static void authenticateLocalPlayer()
	{
		Debug.Log("leaderboard: player signed in");
	}

	public static void reportScore(long score, string leaderboardId)
	{
		SCORES[leaderboardId] = score;
		Debug.Log("leaderboard: " + leaderboardId + " score " + score);
	}
}
