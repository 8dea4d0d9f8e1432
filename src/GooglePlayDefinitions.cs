/*
 * Enumerations for leaderboard time spans and collections, achievement state and type, activity
 * result codes and app state status codes, all with explicit values so numeric codes map directly
 * onto members.
 */
using UnityEngine;

public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1, 
	TODAY = 0
}


/// <summary>
/// GLOBAL is 0 here, whereas GK_CollectionType gives GLOBAL the value 1, so the two collection
/// enums cannot be cast into each other.
/// </summary>
public enum GPCollectionType {
	GLOBAL = 0, 
	FRIENDS = 1
}

public enum GPAchievementState {
	STATE_UNLOCKED = 0, 
	STATE_REVEALED = 1, 
	STATE_HIDDEN = 2
}

public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}




/// <summary>
/// Shares OK -1, cancel 0 and first-user 1 with AdroidActivityResultCodes, then adds games-specific
/// failures numbered from 10001 to 10008.
/// </summary>
public enum GP_GamesActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0, 
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008,
}

/// <summary>
/// Values skip from 7 to 14 and jump to 2000 for write and key errors, so the codes are not
/// contiguous and cannot be iterated by counting.
/// </summary>
public enum GP_AppStateStatusCodes {
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1, 
	STATUS_CLIENT_RECONNECT_REQUIRED = 2, 
	STATUS_NETWORK_ERROR_STALE_DATA = 3, 
	STATUS_NETWORK_ERROR_NO_DATA = 4, 
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5, 
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6, 
	STATUS_DEVELOPER_ERROR = 7, 
	STATUS_INTERRUPTED = 14, 
	STATUS_TIMEOUT = 15, 
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000, 
	STATUS_WRITE_SIZE_EXCEEDED = 2001, 
	STATUS_STATE_KEY_NOT_FOUND = 2002, 
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}	
