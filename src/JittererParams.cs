/*
 * Holds jitter settings shared by Jitterer (maxJitter, jitterWaitTime) and JittererTimed (the
 * timed fields); the setters only store values, which the jitter loops read on each step.
 */
using UnityEngine;

public class JittererParams : MonoBehaviour 
{
	public GameGrid gameGrid;

	public float maxJitter;
	public float jitterWaitTime;

	public float timedJitterTime;
	public float timedMaxJitter;
	public float timedWaitTime;

	public void SetParams (float maxJitterIn, float jitterWaitTimeIn)
	{
		maxJitter = maxJitterIn;
		jitterWaitTime = jitterWaitTimeIn;
	}

	public void SetParamsTimed (float jitterTimeIn, float timedMaxJitterIn, float timedWaitTimeIn)
	{
		timedJitterTime = jitterTimeIn;
		timedMaxJitter = timedMaxJitterIn;
		timedWaitTime = timedWaitTimeIn;
	}
}
