/*
 * Shared tuning values for floating alerts: placement offsets, drift per second, and fade start
 * and rate.
 */
using UnityEngine;

public class TimeAlertParams : MonoBehaviour
{
	public Vector3 movement;
	public Vector3 offset;
	public float targetYPositionLimit;
	public float startAlpha;
	public float fadeRate;
	
	public Vector3 healthAlertOffset;
	public float offsetTime;
}
