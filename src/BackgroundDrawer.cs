/*
 * Builds and animates a stage backdrop of striped floor tiles, a row of sky building tiles and a
 * fan of sky2 mesh segments, all taken from object pools and colored from colorMap for camNumber.
 * Start sizes the pools by counting the same grid positions that SetBackground later walks, so
 * each position maps to one pooled tile by index. SetBackground type 0 lays out and colors
 * everything and starts the ScrollFloor, ScrollSky and SkyGrow coroutines, which read speeds and
 * scales from bgParams each frame. Any other type hides the floor, horizon and sky pieces. The
 * floor direction set there steers both scroll coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundDrawer : MonoBehaviour {

	public ObjectPooler floorBuildingTilePool;
	public ObjectPooler skyBuildingTilePool;
	public ObjectPooler sky2Pool;
	/// <summary>
	/// Counted up from its current value in MakeFloorPool; the count is passed to
	/// floorBuildingTilePool.GrowPool.
	/// </summary>
	public int floorTilesTotal;
	public int skyTilesTotal;

	public GameObject floorBackgroundTile;
	public GameObject horizonTile;
	public List<GameObject> skyTileList;
	public GameObject defaultBackgroundTile;
	
	public List<Mesh> sky2MeshList;

	public GameObject floorRotator;
	public Direction floorDirection;

	public BackgroundDrawerParams bgParams;
	public ColorMap colorMap;
	public int camNumber;
	float bpm;
	float bounceStartTime;
	float beatLength;
	float phase1Length;
	float phase2Length;
	float bounceEndTime;
	float bouncePhase1EndTime;

	// Use this for initialization
	void Start ( )
	{

		MakeFloorPool ( );
		MakeSkyPool ( );
		MakeSky2 ( );

		SpriteRenderer sr = (SpriteRenderer) defaultBackgroundTile.renderer; 
		sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor1 );

		SetBackground ( 0, Direction.RIGHT );
	// The camera 2 drawer builds its pools and layout, then deactivates itself.
	if ( camNumber == 2 ) gameObject.SetActive ( false );

	}

	void MakeFloorPool ( )
	{

		// Counts whole steps from start to end inclusive: X from -3 to 3 and Y from 0 to 4 give 7
		// × 5 = 35 tiles, matching the 35 positions SetBackground assigns by index.
		for ( float i = bgParams.floorStartX; i <= bgParams.floorEndX; i ++ )
		{

			for ( float j = bgParams.floorStartY; j <= bgParams.floorEndY; j ++ )
			{

				floorTilesTotal ++;

			}

		}

		floorBuildingTilePool.GrowPool ( floorTilesTotal );

	}

	void MakeSkyPool ( )
	{

		for ( float i = bgParams.skyStartX; i <= bgParams.skyEndX; i ++ )
		{

			skyTilesTotal ++;

		}

		skyBuildingTilePool.GrowPool ( skyTilesTotal );

	}

	void MakeSky2 ( )
	{ 
		// Places 360 / angle / 2 segments, each turned twice the segment angle from the last; with
		// an angle of 15 that is 12 segments at 0°, 30°, 60° and onward up to 330°.
		for ( int i = 0; i < ( 360 / bgParams.sky2SegmentAngle / 2 ); i ++ )
		{

			GameObject newTile = sky2Pool.GetPooledObject ( );
			newTile.SetActive ( true );
			newTile.transform.localPosition = Vector3.zero;
			newTile.transform.Rotate ( Vector3.forward, bgParams.sky2SegmentAngle * i * 2 );
			// Each segment's mesh is kept so SetBackground can recolor its vertices.
			sky2MeshList.Add ( newTile.GetComponent < MeshFilter > ( ).mesh );

		}

	}

	void OnDisable ( )
	{

		// Scrolling and growth stop here and restart only on a later SetBackground call.
		StopAllCoroutines ( );

	}

	public void SetBackground ( int type, Direction direction )
	{

		SetBackground ( type, direction, true );

	}

	public void SetBackground ( int type, Direction direction, bool growTrue ) // 0 = normal, 1 = menu
	{

		// With background graphics turned off, every request falls through to the plain background
		// of type 1.
		if ( bgParams.gameOptions.gameData.graphicsBackground == false )
		{

			type = 1;

		}

		// All pooled tiles are hidden and coroutines stopped before rebuilding, so repeated calls
		// never leave old tiles showing or stack a second scroll on the first.
		foreach ( GameObject obj in floorBuildingTilePool.pooledObjects )
		{

			obj.SetActive ( false );

		}

		foreach ( GameObject obj in skyBuildingTilePool.pooledObjects )
		{

			obj.SetActive ( false );

		}

		skyTileList.Clear ( );

		StopAllCoroutines ( );

		floorDirection = direction;

		if ( type == 0 )
		{

			int zPos = 0;
			GameObject instance;

			int instanceNumber = 0;

			for ( float i = bgParams.floorStartX; i <= bgParams.floorEndX; i ++ )
			{

				for ( float j = bgParams.floorStartY; j <= bgParams.floorEndY; j ++ )
				{

					instance = floorBuildingTilePool.pooledObjects[instanceNumber];
					instance.SetActive ( true );
					instance.transform.localPosition = new Vector3 ( i, j, zPos );
					instance.transform.localScale = new Vector3 ( bgParams.floorTileScale, bgParams.floorTileScale, 1 );

					if ( floorDirection == Direction.UP || floorDirection == Direction.DOWN )
					{

						SpriteRenderer sr = (SpriteRenderer) instance.renderer;
						// Float % 2 gives 0 on even whole values and 1 or -1 on odd ones, so
						// stripes alternate across zero; vertical scrolling stripes by row,
						// horizontal by column.
						if ( j % 2 == 0 )
						{
	
							sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor0 ); // lighter
	
						}
						else
						{
	
							sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor1 ); // darker
	
						}

					}
					else
					{

						SpriteRenderer sr = (SpriteRenderer) instance.renderer;
						if ( i % 2 == 0 )
						{

							sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor0 );

						}
						else
						{

							sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor1 );

						}

					}

					instanceNumber ++;

				}

			}

			StartCoroutine ( "ScrollFloor" );

			floorBuildingTilePool.transform.localPosition = bgParams.floorPosition; // a middle location for overlapping
			floorBuildingTilePool.transform.Translate ( 0f, bgParams.floorOffsetY, 0f );

			// Reset before rotating so repeated calls set the tilt rather than add to it.
			floorRotator.transform.localRotation = Quaternion.identity;
			floorRotator.transform.Rotate ( bgParams.floorRotationX, 0, 0 );

			floorBackgroundTile.SetActive ( true );
			floorBackgroundTile.transform.localPosition = bgParams.floorBackgroundPosition;
			floorBackgroundTile.transform.localScale = bgParams.floorBackgroundScale;

			SpriteRenderer sr1 = (SpriteRenderer) floorBackgroundTile.renderer; 
			sr1.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor2 );

			horizonTile.SetActive ( true );
			horizonTile.transform.localPosition = bgParams.horizonPosition;
			horizonTile.transform.localScale = bgParams.horizonScale;

			SpriteRenderer sr2 = (SpriteRenderer) horizonTile.renderer; 
			sr2.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor2 );

			defaultBackgroundTile.SetActive ( true );
			defaultBackgroundTile.transform.localPosition = bgParams.skyBackgroundPosition;
			defaultBackgroundTile.transform.localScale = bgParams.skyBackgroundScale;

			SpriteRenderer srSky = (SpriteRenderer) defaultBackgroundTile.renderer; 
			srSky.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor0 );

			int yCount = 0;
			instanceNumber = 0;

			for ( float i = bgParams.skyStartX; i <= bgParams.skyEndX; i ++ )
			{
				
				instance = skyBuildingTilePool.pooledObjects[instanceNumber];
				instance.SetActive ( true );
				instance.transform.localPosition = new Vector3 ( i, yCount, zPos );
				// Each tile gets a new random height on every rebuild.
				instance.transform.localScale = new Vector3 ( bgParams.skyTileScaleX, Random.Range ( bgParams.skyTileScaleMinY, bgParams.skyTileScaleMaxY ), 1 );

				skyTileList.Add ( instance );

				SpriteRenderer sr3 = (SpriteRenderer) instance.renderer;
				sr3.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor3 );

				instanceNumber ++;

			}

			StartCoroutine ( "ScrollSky" );

			sky2Pool.gameObject.SetActive ( true );

			foreach ( Mesh mesh in sky2MeshList )
			{

				Vector3[] vertices = mesh.vertices;
				Color[] colors = new Color[vertices.Length];

				// Every vertex of every segment gets the same color.
				for ( var i=0; i<vertices.Length; i++ )
				{

					colors[i] = colorMap.GetColor ( camNumber, colorMap.CNTcolor4 );

				}

				mesh.colors = colors;

			}

			// growTrue animates the sky from skyStartScale; otherwise it snaps to the final scale.
			if ( growTrue )
			{

				StartCoroutine ( "SkyGrow" );

			}
			else
			{

				SkyNormalize ( );

			}

		}
		else
		{

			// Floor and sky tiles were already hidden above, so this branch only hides the
			// remaining pieces and moves the plain tile into its off layout.
			sky2Pool.gameObject.SetActive ( false );

			floorBackgroundTile.SetActive ( false );
			horizonTile.SetActive ( false );

			defaultBackgroundTile.transform.localPosition = bgParams.backgroundOffPosition;
			defaultBackgroundTile.transform.localScale = bgParams.backgroundOffScale;

			SpriteRenderer sr = (SpriteRenderer) defaultBackgroundTile.renderer; 
			sr.color = colorMap.GetColor ( camNumber, colorMap.CNTcolor0 );

		}

	}
	
	public IEnumerator ScrollFloor ( ) 
	{

		while ( true )
		{

			Vector3 currentPos = floorBuildingTilePool.transform.localPosition;

			if ( floorDirection == Direction.RIGHT )
			{


				// Speed is the base rate times the multiplier BackgroundMover sets from the
				// background height, times the stage multiplier. Once past one recycle period the
				// container jumps back by whole periods, keeping tiles looping; with floorRecycleX
				// 2, x at -2.1 becomes -0.1.
				currentPos.x -= ( bgParams.floorScrollRateX * bgParams.floorScrollRateMultiplierX * Time.deltaTime * bgParams.stageSpeedMultiplier );
				
				while ( currentPos.x < ( - ( bgParams.floorRecycleX ) ) )
				{

					currentPos.x = currentPos.x + ( bgParams.floorRecycleX );

				}

			}
			else if ( floorDirection == Direction.LEFT )
			{


				currentPos.x += ( bgParams.floorScrollRateX * bgParams.floorScrollRateMultiplierX * Time.deltaTime * bgParams.stageSpeedMultiplier );
				
				while ( currentPos.x > bgParams.floorRecycleX )
				{

					currentPos.x = currentPos.x - ( bgParams.floorRecycleX );

				}

			}
			else if ( floorDirection == Direction.UP )
			{


				currentPos.y -= ( bgParams.floorScrollRateY * bgParams.floorScrollRateMultiplierY * Time.deltaTime * bgParams.stageSpeedMultiplier );
				
				while ( currentPos.y < ( - ( bgParams.floorRecycleY ) ) )
				{

					currentPos.y = currentPos.y + ( bgParams.floorRecycleY );

				}

			}
			else if ( floorDirection == Direction.DOWN ) 
			{


				currentPos.y += ( bgParams.floorScrollRateY * bgParams.floorScrollRateMultiplierY * Time.deltaTime * bgParams.stageSpeedMultiplier );
				
				while ( currentPos.y > bgParams.floorRecycleY )
				{

					currentPos.y = currentPos.y - ( bgParams.floorRecycleY );

				}

			}

			floorBuildingTilePool.transform.localPosition = currentPos;

			yield return null;

		}

	}

	public IEnumerator ScrollSky ( )
	{

		while ( true )
		{

			foreach ( GameObject obj in skyTileList )
			{

				Vector3 currentPos = obj.transform.localPosition;

				if ( floorDirection == Direction.RIGHT )
				{


					// Tiles wrap one at a time by the full span |skyStartX| + |skyEndX|; with -10
					// and 10 a tile reaching -10.5 moves to 9.5. Only LEFT and RIGHT move the sky,
					// so UP and DOWN leave it still.
					currentPos.x -= ( bgParams.skyScrollRate * Time.deltaTime * bgParams.stageSpeedMultiplier * bgParams.stageSkySpeedMultiplier );
				
					while ( currentPos.x < bgParams.skyStartX )
					{
	
						currentPos.x = currentPos.x + ( Mathf.Abs ( bgParams.skyStartX ) + Mathf.Abs ( bgParams.skyEndX ) );
	
					}

				}
				else if ( floorDirection == Direction.LEFT )
				{

					
					currentPos.x += ( bgParams.skyScrollRate * Time.deltaTime * bgParams.stageSpeedMultiplier * bgParams.stageSkySpeedMultiplier );
				
					while ( currentPos.x > bgParams.skyEndX )
					{
	
						currentPos.x = currentPos.x - ( Mathf.Abs ( bgParams.skyStartX ) + Mathf.Abs ( bgParams.skyEndX ) );
	
					}

				}

				obj.transform.localPosition = currentPos;

			}

			yield return null;

		}

	}

	public IEnumerator SkyGrow ( ) 
	{ 
	// Two Phases to one bounce

	// Phase 1: Expand

		bpm = bgParams.beatSync.current_bpm;

		if ( bpm < bgParams.minGrowBPM )
		{

			bpm = bgParams.minGrowBPM;

		}

		bounceStartTime = Time.time;

		// Example: 120 bpm gives a 0.5 s beat and, with bounceRatio 0.5, a 0.25 s expansion;
		// slower tempos are raised to minGrowBPM first.
		beatLength = ( 60 / bpm );
		phase1Length = beatLength * bgParams.bounceRatio;

		bouncePhase1EndTime = bounceStartTime + phase1Length;

		skyBuildingTilePool.transform.localScale = bgParams.skyStartScale;

		// The start scale is shown for one frame before growth begins.
		yield return null;

		Vector3 modifiedSkyEndScale = bgParams.skyEndScale;
		// Only x and y take the stage sky multiplier; z stays at skyEndScale.
		modifiedSkyEndScale.x *= bgParams.stageSkyScaleMultiplier;
		modifiedSkyEndScale.y *= bgParams.stageSkyScaleMultiplier;

		while ( Time.time < bouncePhase1EndTime )
		{

			// Linear interpolation by elapsed time since bounceStartTime over the expansion
			// length.
			skyBuildingTilePool.transform.localScale = bgParams.skyStartScale + ( modifiedSkyEndScale - bgParams.skyStartScale ) * ( Time.time - bounceStartTime ) / ( phase1Length );
			yield return null;

		}

		// The last frame falls short of the end time, so the end scale is set once the loop ends.
		skyBuildingTilePool.transform.localScale = modifiedSkyEndScale;

	}

	private void SkyNormalize ( )
	{

		// Gives the same final scale SkyGrow ends on, applied at once.
		Vector3 modifiedSkyEndScale = bgParams.skyEndScale;
		modifiedSkyEndScale.x *= bgParams.stageSkyScaleMultiplier;
		modifiedSkyEndScale.y *= bgParams.stageSkyScaleMultiplier;

		skyBuildingTilePool.transform.localScale = modifiedSkyEndScale;

	}

}
