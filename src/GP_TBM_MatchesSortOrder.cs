/*
 * Turn-based match list orders: most recent first is 0, social aggregation 1.
 */
using UnityEngine;

public enum GP_TBM_MatchesSortOrder : int 
{
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}
