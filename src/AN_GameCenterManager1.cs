/*
 * Leaderboard time span and collection enums; here FRIENDS is 0 and GLOBAL is 1.
 */
using UnityEngine;

public enum GK_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1, 
	TODAY = 0
}

public enum GK_CollectionType {
	GLOBAL = 1, 
	FRIENDS = 0
}
