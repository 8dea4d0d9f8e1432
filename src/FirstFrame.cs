using UnityEngine;

public class FirstFrame : MonoBehaviour
{
	private int frameCount = 0;
	public bool firstFrame = true;

	// Runs each frame after Update; the gameObject is deactivated after a few frames.
	void LateUpdate()
	{
		frameCount++;

		// Turns off on the third LateUpdate, so firstFrame stays true for two frames after
		// enabling.
		if(frameCount > 2)
		{
			firstFrame = false;
			gameObject.SetActive(false);
		}
	}
}
