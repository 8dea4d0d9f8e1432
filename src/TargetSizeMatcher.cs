/*
 * Copies another object's scale times a multiplier while exactly one beat remains, and otherwise
 * holds the default scale.
 */
using UnityEngine;

public class TargetSizeMatcher : MonoBehaviour 
{
	public GameGrid gameGrid;

	public GameObject objectToMatch;
	
	public Vector3 defaultScale;
	
	public float scaleMultiplier;
	
	void Update ()
	{		
		if(gameGrid.beatsRemaining == 1)
			transform.localScale = objectToMatch.transform.localScale * scaleMultiplier;
		else
			transform.localScale = defaultScale;
	}
}
