/*
 * Fires the target's reset and clear animations; the clear keeps its flag until
 * CircleClearComplete runs and passes it to GameGrid.EndGamePhase3.
 */
using UnityEngine;

public class TargetAnimations : MonoBehaviour 
{	
	public GameGrid gameGrid;

	public Animator animator;
	
	public bool alternate;
	
	public void CircleReset ()
	{
		animator.SetTrigger("CircleReset");
	}
	public void CircleClear (bool alternateIn)
	{
		alternate = alternateIn;
		
		animator.SetTrigger("CircleClear");
	}
	
	void CircleClearComplete()
	{
		gameGrid.EndGamePhase3(alternate);
	}
}
