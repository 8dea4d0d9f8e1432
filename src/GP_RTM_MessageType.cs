/*
 * Real-time message delivery kinds: Reliable is 0, Unreliable is 1.
 */
using UnityEngine;

public enum GP_RTM_MessageType : int 
{
	Reliable   = 0,
	Unreliable = 1
}
