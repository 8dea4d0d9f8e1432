/*
 * Spins this object about Z each frame at the sky rate times the stage speed multiplier.
 */
using UnityEngine;

public class BackgroundSky2Rotator : MonoBehaviour {
	public BackgroundDrawerParams bgParams;

	void Update () {
		transform.Rotate(Vector3.forward*Time.deltaTime*bgParams.sky2RotationRate*bgParams.stageSpeedMultiplier);
	}
}
