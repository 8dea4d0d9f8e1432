/*
 * Real-time package kinds; the integer values match the message type enum member for member.
 */
using UnityEngine;

public enum GP_RTM_PackageType : int 
{
	RELIABLE    = 0,
	UNRELIABLE  = 1
}
