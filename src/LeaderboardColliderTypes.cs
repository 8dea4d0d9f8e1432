/// <summary>
/// Leaderboard screen collider roles, implicitly numbered 0 to 6 in declared order.
/// </summary>
public enum LeaderboardColliderTypes
{
	SELECTRIGHT,
	SELECTLEFT,
	RETURNSELECT,
	SELECTUP,
	SELECTDOWN,
	GETONLINE,
	ERRORCLEAR
}
