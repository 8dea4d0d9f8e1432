/*
 * Purchase outcomes coded 0 to 3: purchased, failed, deferred, restored.
 */
using UnityEngine;

public enum InAppPurchaseState : int 
{
	Purchased = 0,
	Failed = 1,
	Deferred = 2,	
	Restored = 3
}
