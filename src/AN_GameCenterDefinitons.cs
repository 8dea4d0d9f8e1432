/*
 * Enumerations for match kind, turn-based match and participant status, match outcomes, player
 * connection state, invitation responses and data send mode, each with explicit integer values so
 * numeric codes map directly onto members.
 */
using UnityEngine;

public enum GK_MatchType {
	TurnBased = 0,
	RealTime = 1
}

public enum GK_TurnBasedMatchStatus {
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}

/// <summary>
/// Values 6 to 9 give finishing places, after the plain quit, won, lost, tied and time-expired
/// results.
/// </summary>
public enum GK_TurnBasedMatchOutcome {
	None = 0,
	Quit = 1,
	Won = 2,
	Lost = 3,
	Tied = 4,
	TimeExpired = 5,
	First = 6,
	Second = 7,
	Third = 8,
	Fourth = 9
}


public enum GK_TurnBasedParticipantStatus {
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5
}

public enum GK_PlayerConnectionState {
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}

public enum GK_InviteRecipientResponse {
	Accepted = 0, 
	Declined = 1, 
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5
}

public enum GK_MatchSendDataMode
{
	RELIABLE = 0,
	UNRELIABLE = 1
}
