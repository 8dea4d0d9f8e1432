using UnityEngine;

/// <summary>
/// Shared tuning read by BackgroundDrawer and BackgroundMover. The mover rewrites
/// floorScrollRateMultiplierX and Y every frame.
/// </summary>
public class BackgroundDrawerParams : MonoBehaviour {

	public GameOptions gameOptions;
	public BeatSync beatSync;
	
	public bool backgroundMoverEnabled; // this is the parent for both backgrounds as well as the pocket dimension incoming band

	public float stageSpeedMultiplier; // random-ish but chosen for the stage; applies to floor
	public float stageSkyScaleMultiplier; // chosen for the stage, applies to sky as well as speed
	public float stageSkySpeedMultiplier; // inverse of SkyScaleMultiplier for same reason ( affect horizontal pace )

	public float stageSkyScaleMultiplierMax;
	public float stageSkyScaleMultiplierMin;

	public float floorTileScale;

	public float floorScrollRateX;
	public float floorScrollRateY;

	public float floorScrollRateMultiplierX;
	public float floorScrollRateMultiplierY;

	public float floorScrollRateMaxMultiplierX;
	public float floorScrollRateMinMultiplierX;
	public float floorScrollRateMaxMultiplierY;
	public float floorScrollRateMinMultiplierY;

	public float floorStartX;
	public float floorEndX;
	public float floorStartY;
	public float floorEndY;

	public float floorOffsetY; // near bottom
	/// <summary>
	/// Wrap distances for ScrollFloor. They must be positive, or its wrap loops never exit.
	/// </summary>
	public float floorRecycleX;
	public float floorRecycleY;
	public float floorRotationX;

	public Vector3 floorPosition;
	public Vector3 floorBackgroundPosition;
	public Vector3 floorBackgroundScale;
	public Vector3 horizonPosition;
	public Vector3 horizonScale;

	public float skyTileScaleMaxY;
	public float skyTileScaleMinY;
	public float skyTileScaleX;

	public float skyScrollRate;
	public float skyStartX;
	public float skyEndX;

	public Vector3 skyStartScale;
	public Vector3 skyEndScale;
	/// <summary>
	/// Fraction of one beat spent expanding the sky in SkyGrow.
	/// </summary>
	public float bounceRatio;
	/// <summary>
	/// Lower bound on the tempo used by SkyGrow, keeping the beat length finite.
	/// </summary>
	public float minGrowBPM;

	public Vector3 skyBackgroundPosition;
	public Vector3 skyBackgroundScale;

	public float sky2SegmentAngle = 15; // using 15 uses 12 segments instead of 18, with no noticeable differences, saves poly and color burn; DOES NOT save fill
	public float sky2RotationRate;

	public Vector3 backgroundOffPosition;
	public Vector3 backgroundOffScale;

	/// <summary>
	/// Sky speed is the reciprocal of sky scale. For example, 1.25 gives 0.8, so bigger buildings
	/// scroll slower. The minimum must be above zero.
	/// </summary>
	public void SetSkyMultipliers ( )
	{

		stageSkyScaleMultiplier = Random.Range ( stageSkyScaleMultiplierMin, stageSkyScaleMultiplierMax );
		stageSkySpeedMultiplier = 1.0f / stageSkyScaleMultiplier;

	}

}
