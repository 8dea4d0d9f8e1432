/*
 * Quest states numbered from 1, so the default value 0 names no member.
 */
using UnityEngine;

public enum GP_QuestState : int 
{
	STATE_UPCOMING  = 1, 
	STATE_OPEN      = 2, 
	STATE_ACCEPTED  = 3, 
	STATE_COMPLETED = 4,
	STATE_EXPIRED  = 5,   
	STATE_FAILED    = 6  
}
