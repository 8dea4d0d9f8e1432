/*
 * Four input directions, implicitly numbered 0 to 3: up, down, left, right.
 */
using UnityEngine;

public enum KeyDirection
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
}
