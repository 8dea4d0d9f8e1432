/// <summary>
/// Leaderboard kinds: high score ranking is 0, best time ranking 1.
/// </summary>
public enum LeaderboardType
{
	HIGHSCORE,
	BESTTIME
}
