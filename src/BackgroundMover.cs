/*
 * Eases both background groups toward an offset taken from the grid's target cell. Each enabled
 * frame SetGroupPosition maps the cell to positionTarget, and MoveToGroupPosition steps both
 * groups toward it at fixed per-axis rates. The height reached then sets the floor scroll
 * multipliers in bgParams that BackgroundDrawer reads.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour {

	public BackgroundDrawerParams bgParams;

	public GameObject backgroundGroup1;
	public GameObject backgroundGroup2;
	public GameGrid gameGrid;

	public Vector3 maxGroupPositionX;
	public Vector3 maxGroupPositionY;
	public float positionRateX;
	public float positionRateY;
	public float halfWidth;
	public float halfHeight;

	public Vector3 positionTarget;
	
	// Use this for initialization
	void Start ( )
	{

		halfWidth = gameGrid.gridwidth / 2;
		halfHeight = gameGrid.gridheight / 2;
		
	}
	
	// Update is called once per frame
	void Update ( )
	{
	
		if ( bgParams.backgroundMoverEnabled )
		{

			SetGroupPosition ( );
			MoveToGroupPosition ( );

		}

	}

	void SetGroupPosition ( )
	{

		// Scales each axis by the cell's distance from centre in half-grid units; with halfWidth
		// 4, targetX 3 gives 0 and targetX 7 gives 1, the full maxGroupPositionX.
		positionTarget = ( ( gameGrid.targetX + 1 - halfWidth ) / halfWidth ) * maxGroupPositionX;
		positionTarget += ( ( gameGrid.targetY + 1 - halfHeight ) / halfHeight ) * maxGroupPositionY;

	}

	/// <summary>
	/// Same mapping as SetGroupPosition, but both groups jump there at once and the scroll
	/// multipliers are left unchanged.
	/// </summary>
	public void InstantMoveToPosition ( int targetX, int targetY )
	{

		positionTarget = ( ( targetX + 1 - halfWidth ) / halfWidth ) * maxGroupPositionX;
		positionTarget += ( ( targetY + 1 - halfHeight ) / halfHeight ) * maxGroupPositionY;
		backgroundGroup1.transform.localPosition = positionTarget;
		backgroundGroup2.transform.localPosition = positionTarget;

	}

	void MoveToGroupPosition ( )
	{

		// Only group 1 is read; group 2 is given the same position so both stay in step.
		Vector3 currentPos = backgroundGroup1.transform.localPosition;

		if ( currentPos.x < positionTarget.x )
		{

			currentPos.x += ( positionRateX * Time.deltaTime );

			if ( currentPos.x > positionTarget.x )
			{

				currentPos.x = positionTarget.x;

			}

		}
		else if ( currentPos.x > positionTarget.x )
		{

			currentPos.x -= ( positionRateX * Time.deltaTime );
			
			if ( currentPos.x < positionTarget.x )
			{

				currentPos.x = positionTarget.x;

			}

		}

		if ( currentPos.y < positionTarget.y )
		{

			currentPos.y += ( positionRateY * Time.deltaTime );

			if ( currentPos.y > positionTarget.y )
			{

				currentPos.y = positionTarget.y;

			}

		}
		else if ( currentPos.y > positionTarget.y )
		{

			currentPos.y -= ( positionRateY * Time.deltaTime );
			
			if ( currentPos.y < positionTarget.y )
			{

				currentPos.y = positionTarget.y;

			}

		}
		
		backgroundGroup1.transform.localPosition = currentPos;
		backgroundGroup2.transform.localPosition = currentPos;

		SetBackgroundScrollMultiplier ( currentPos );

	}

	void SetBackgroundScrollMultiplier ( Vector3 bgPosition )
	{

		// Equals (M - y) / 2M for M = maxGroupPositionY.y: y = -M gives 1 and the max multipliers,
		// y = M gives 0 and the min; with M 2 and y 1 it is 0.25.
		float multiplierPosition = ( ( maxGroupPositionY.y * 2 ) - ( bgPosition.y + maxGroupPositionY.y ) ) / ( maxGroupPositionY.y * 2 );
		bgParams.floorScrollRateMultiplierX = bgParams.floorScrollRateMinMultiplierX + ( ( bgParams.floorScrollRateMaxMultiplierX - bgParams.floorScrollRateMinMultiplierX ) * multiplierPosition );
		bgParams.floorScrollRateMultiplierY = bgParams.floorScrollRateMinMultiplierY + ( ( bgParams.floorScrollRateMaxMultiplierY - bgParams.floorScrollRateMinMultiplierY ) * multiplierPosition );

	}

}
