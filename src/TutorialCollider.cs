/*
 * Leaves the tutorial when OnTouchDown is invoked or when the confirm button is pressed in any
 * frame, both going through one shared action.
 */
using UnityEngine;

public class TutorialCollider : MonoBehaviour {

	public TutorialEngine tutorialEngine;
	public KeyPressEngine keyPressEngine;

	void OnTouchDown()
	{
		ColliderAction();
	}

	void Update()
	{
		if (keyPressEngine.GetButtonPress(KeyButton.CONFIRM))
		{
			ColliderAction();
		}
	}

	void ColliderAction()
	{
		tutorialEngine.ExitTutorial();
	}

}
