/*
 * Leaderboard backends Android, iOS and Steam, implicitly numbered 0 to 2.
 */
using UnityEngine;

public enum LeaderboardPlatforms
{
	Android,
	iOS,
	Steam
}
