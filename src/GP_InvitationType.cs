/*
 * Two invitation kinds coded as integers: real-time is 0, turn-based is 1.
 */
using UnityEngine;

public enum GP_InvitationType : int 
{
	INVITATION_TYPE_REAL_TIME  = 0,
	INVITATION_TYPE_TURN_BASED = 1
}
