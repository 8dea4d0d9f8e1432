/*
 * Turns a horizontal drag of the first touch into virtual left and right direction presses. The
 * first press needs a drag of firstXDelta and moves the reference offset by firstXOffset; after
 * that, every further xDeltaForSwipe of drag past the offset fires another press, so a long drag
 * repeats. Dragging the finger left gives RIGHT presses and dragging it right gives LEFT, because
 * distance is measured as start minus current.
 */
using UnityEngine;

public class SwipeEngine : MonoBehaviour 
{
	public GameGrid gameGrid;
	
	public Vector3 firstPos;
	public Vector3 currentPos;
	
	public float xCurrentDifference;
	public float xOffset;
	public float xSumDifference;
	public float xSumDifferencePrevious;
	
	public float xDeltaForSwipe;
	
	public bool firstPosSet;
	
	public bool firstSwipe;
	public float firstXDelta;
	public float firstXOffset;
	
	void OnEnable ()
	{
		// A touch already in progress when the object is enabled is ignored until a new touch
		// begins.
		firstPosSet = false;
	}
	
	void Update () 
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			
			if(touch.phase == TouchPhase.Began)
			{
				firstPos = Camera.main.ScreenToWorldPoint(touch.position);
				currentPos = firstPos;
				
				xOffset = 0f;
				
				firstPosSet = true;				
				firstSwipe = true;
				
				xSumDifference = 0f;
				xSumDifferencePrevious = 0f;
			}
			else if(firstPosSet)
			{
				currentPos = Camera.main.ScreenToWorldPoint(touch.position);
				
				// Positive when the finger is left of where it started.
				xCurrentDifference = firstPos.x - currentPos.x;
							
				if(firstSwipe)
				{
					if(xCurrentDifference > firstXDelta)
					{
						xOffset = xOffset + firstXOffset;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.RIGHT);
						firstSwipe = false;
					}
					else if(xCurrentDifference < -firstXDelta)
					{
						xOffset = xOffset - firstXOffset;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.LEFT);
						firstSwipe = false;
					}
				}
				else
				{	
					// Example with xDeltaForSwipe 1 and offset 1: a drag of 2.2 gives 1.2, which
					// fires RIGHT and raises the offset to 2; the next frame at the same spot
					// measures 0.2 and fires nothing.
					xSumDifference = xCurrentDifference - xOffset;
					
					if(xSumDifference > xDeltaForSwipe)
					{
						xOffset = xOffset + xDeltaForSwipe;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.RIGHT);
						xSumDifferencePrevious = xSumDifference;
					}
					else if(xSumDifference < -xDeltaForSwipe)
					{
						xOffset = xOffset - xDeltaForSwipe;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.LEFT);
						xSumDifferencePrevious = xSumDifference;
					}
					else if(xSumDifference > 0f && xSumDifferencePrevious < 0f)
					{
						xOffset = xOffset + xDeltaForSwipe;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.RIGHT);
					}
					else if(xSumDifference < 0f && xSumDifferencePrevious > 0f)
					{
						xOffset = xOffset - xDeltaForSwipe;
						gameGrid.keyPressEngine.VirtualDirectionPress(KeyDirection.LEFT);						
					}
				}
			}
		}
	}
}
