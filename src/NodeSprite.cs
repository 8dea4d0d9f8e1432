/*
 * Node sprite variants: straight directions, end caps, no direction, then corner pairs.
 */
using UnityEngine;

public enum NodeSprite	
{
	UP, 
	DOWN, 
	LEFT, 
	RIGHT, 
	UPEND, 
	DOWNEND, 
	LEFTEND, 
	RIGHTEND,
	NODIR,
	UPRIGHT,
	UPLEFT,
	DOWNRIGHT,
	DOWNLEFT,
	LEFTUP,
	LEFTDOWN,
	RIGHTUP,
	RIGHTDOWN
}
