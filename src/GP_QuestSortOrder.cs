/*
 * Quest sort orders; 0 lists recently updated first, 1 lists ending-soon first.
 */
using UnityEngine;

public enum GP_QuestSortOrder : int 
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0, 
	SORT_ORDER_ENDING_SOON_FIRST = 1
}
