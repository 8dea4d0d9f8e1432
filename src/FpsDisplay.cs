using UnityEngine;

//Attach this script to a GUIText to make a frames/second indicator.
//
// It calculates frames/second over each updateInterval,
//  so the display does not keep changing wildly.
//
// It is also fairly accurate at very low FPS counts (<10).
// We do this not by simply counting frames per interval, but
//  by accumulating FPS for each frame. This way we end up with
//  correct overall FPS even if the interval renders something like
// 5.5 frames.

[RequireComponent (typeof(GUIText))]
public class FpsDisplay : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private int frameCount;
	private float accumTime;
	private float timeLeft;

	void Start()
	{
	    timeLeft = updateInterval;
	}

	void Update()
	{
	    timeLeft -= Time.deltaTime;
	    // Adds timeScale/deltaTime, the frame's own rate, scaled by timeScale. Averaging these
	    // rates gives a true figure even when the interval covers only a fraction of a frame.
	    accumTime += Time.timeScale / Time.deltaTime;
	    frameCount ++;

	    // Interval ended - update GUI text and start new interval
	    if(timeLeft <= 0f)
	    {
	        // display two fractional digits (f2 format)
	        float f1 = (accumTime/frameCount);
	        string format = string.Format("Current framerate: {0:F2}", f1);
	        guiText.text = format;

			// Update gui text color
			if(f1 < 10f)
				guiText.material.color = Color.red;
			else if(f1 < 30f)
				guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;

	        // The interval restarts only after the display is updated.
	        timeLeft = updateInterval;
	        accumTime = 0f;
	        frameCount = 0;
	    }
	}
}
