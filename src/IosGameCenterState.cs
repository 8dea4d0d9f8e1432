/*
 * Game Center connection states; 0 is UNKNOWN, before online or offline.
 */
using UnityEngine;

public enum IosGameCenterState : int
{
	UNKNOWN = 0,
	ONLINE  = 1,
	OFFLINE = 2
}
