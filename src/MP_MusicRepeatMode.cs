/*
 * Repeat modes where 0 is Default, distinct from None at 1.
 */
using UnityEngine;

public enum MP_MusicRepeatMode : int 
{
	Default  = 0,
	None     = 1,
	One      = 2,
	All      = 3 
}
