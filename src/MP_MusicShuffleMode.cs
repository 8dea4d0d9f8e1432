/*
 * Shuffle modes where 0 is Default, distinct from Off at 1.
 */
using UnityEngine;

public enum MP_MusicShuffleMode : int 
{
	Default   = 0,
	Off       = 1,
	Songs     = 2,
	Albums    = 3  
}
