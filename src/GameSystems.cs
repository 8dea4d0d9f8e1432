/*
 * Target system categories PC, MOBILE and CONSOLE, implicitly numbered 0 to 2.
 */
using UnityEngine;

public enum GameSystems 
{
	PC,
	MOBILE,
	CONSOLE
}
