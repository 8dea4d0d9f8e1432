/*
 * Purchase state codes: 0 purchased, 1 canceled, 2 refunded.
 */
using UnityEngine;

public enum GooglePurchaseState : int 
{
	PURCHASED = 0,
	CANCELED  = 1,
	REFUNDED  = 2
}
