using UnityEngine;

// Sets the target framerate for all platforms
public class FramerateLimiter : MonoBehaviour
{
	public int target = 60;

	void Start()
	{
		// With vSync on, targetFrameRate is ignored, so vSync is turned off first.
		QualitySettings.vSyncCount = 0;
	}

	// Update is called once per frame
	void Update()
	{
		// Set again each frame whenever it differs, so changes to target, or from elsewhere, are
		// overridden.
		if(target != Application.targetFrameRate)
			Application.targetFrameRate = target;
	}
}
