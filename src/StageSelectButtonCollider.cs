/*
 * Forwards a touch on this collider to the linked button's press animation.
 */
using UnityEngine;

public class StageSelectButtonCollider : MonoBehaviour 
{
	public StageSelectButton stageSelectButton;
	
	void OnTouchDown ()
	{
		stageSelectButton.ButtonPressed();
	}
}
