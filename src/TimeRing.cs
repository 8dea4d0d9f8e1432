using UnityEngine;
using System.Collections;

/// <summary>
/// Drives two independent countdown rings, one per camera; each has its own target position,
/// duration and coroutine.
/// </summary>
public class TimeRing : MonoBehaviour
{
	public GameGrid gameGrid;
	public ColorMap colorMap;
	public GameObject timeRingCam1;
	public GameObject timeRingCam2;
	public float maxScale;
	public float minScale;
	public float timeRingStartTime;
	float timeCam1;
	float timeCam2;
	public float maxRotationRate;
	Vector3 targetPositionCam1;
	Vector3 targetPositionCam2;

	/// <summary>
	/// Calling this again for a ring that is still running restarts it from full size, because
	/// StopCoroutine by name ends the previous run.
	/// </summary>
	public void TimeRingActivate(int camNumber, Vector3 targetPosition, float timeIn)
	{
		//If a new ring is activated, reset the timer
		if (camNumber == 1)
		{
			targetPositionCam1 = targetPosition;
			timeCam1 = timeIn;
			StopCoroutine("TimeRingCoroutineCam1");
			StartCoroutine("TimeRingCoroutineCam1");
		}
		else
		{
			targetPositionCam2 = targetPosition;
			timeCam2 = timeIn;
			StopCoroutine("TimeRingCoroutineCam2");
			StartCoroutine("TimeRingCoroutineCam2");
		}
	}

	public bool IsActive(int camNumber)
	{
		if (camNumber == 1)
		{
			return timeRingCam1.activeSelf;
		}
		else
		{
			return timeRingCam2.activeSelf;
		}
	}

	public IEnumerator TimeRingCoroutineCam1()
	{
		GameObject timeRingObject = timeRingCam1;
		Vector3 targetPosition = targetPositionCam1;
		timeRingObject.SetActive(true);

		//Set initial position for this timering
		SetTimeRingPosition(timeRingObject, targetPosition);

		//Set random rotation
		SetTimeRingRotation(timeRingObject);

		//Set colors
		SetColor(1);

		//Maximum size (starting time) for the time ring
		float currentScale = maxScale;

		// A zero duration would divide by zero below; 0.01 s makes the ring collapse on its first
		// frame instead.
		if (timeCam1 == 0)
		{
			timeCam1 = 0.01f;
		}

		//How much is shrunk per second
		float shrinkRate = (maxScale - minScale) / timeCam1;

		//Random rotation rate, either CC or C at max -maxRotationRate
		float currentRotationRate = Random.Range(-maxRotationRate, maxRotationRate);

		//Set initial scale
		Vector3 timeRingScale = new Vector3(currentScale, currentScale, 1);
		timeRingObject.transform.localScale = timeRingScale;

		// Example: maxScale 2, minScale 0.5 and a 3 s time give a shrink of 0.5 per second. The
		// last frame can set a scale just under minScale before the ring is hidden.
		while (currentScale >= minScale)
		{			
			yield return null;

			//Update scaling
			currentScale -= shrinkRate * Time.deltaTime;
			timeRingScale = new Vector3(currentScale, currentScale, 1);
			timeRingObject.transform.localScale = timeRingScale;

			//Rotate in Z axis
			timeRingObject.transform.Rotate(Vector3.forward, currentRotationRate * Time.deltaTime);
		}

		timeRingObject.SetActive(false);
	}

	public IEnumerator TimeRingCoroutineCam2()
	{
		GameObject timeRingObject = timeRingCam2;
		Vector3 targetPosition = targetPositionCam2;
		timeRingObject.SetActive(true);
		
		//Set initial position for this timering
		SetTimeRingPosition(timeRingObject, targetPosition);
		
		//Set random rotation
		SetTimeRingRotation(timeRingObject);
		
		//Set colors
		SetColor(2);
		
		//Maximum size (starting time) for the time ring
		float currentScale = maxScale;
		
		// A zero duration would divide by zero below; 0.01 s makes the ring collapse on its first
		// frame instead.
		if (timeCam2 == 0)
		{
			timeCam2 = 0.01f;
		}
		
		//How much is shrunk per second
		float shrinkRate = (maxScale - minScale) / timeCam2;
		
		//Random rotation rate, either CC or C at max -maxRotationRate
		float currentRotationRate = Random.Range(-maxRotationRate, maxRotationRate);
		
		//Set initial scale
		Vector3 timeRingScale = new Vector3(currentScale, currentScale, 1);
		timeRingObject.transform.localScale = timeRingScale;
		
		while (currentScale >= minScale)
		{			
			yield return null;
			
			//Update scaling
			currentScale -= shrinkRate * Time.deltaTime;
			timeRingScale = new Vector3(currentScale, currentScale, 1);
			timeRingObject.transform.localScale = timeRingScale;
			
			//Rotate in Z axis
			timeRingObject.transform.Rotate(Vector3.forward, currentRotationRate * Time.deltaTime);
		}
		
		timeRingObject.SetActive(false);
	}

	void SetTimeRingPosition(GameObject timeRingObject, Vector3 positionIn)
	{
		timeRingObject.transform.localPosition = positionIn;
	}

	void SetTimeRingRotation(GameObject timeRingObject)
	{
		// Rotate adds to the current angle, so the start angle is random on top of wherever the
		// last run stopped.
		timeRingObject.transform.Rotate(Vector3.forward, Random.Range(0f, 360f));
	}

	public void HideAllTimeRings()
	{
		timeRingCam1.SetActive(false);
		timeRingCam2.SetActive(false);
	}

	void SetColor(int camNumber)
	{
		//Sets colors
		SpriteRenderer timeRingRenderer;
		
		if (camNumber == 1)
		{
			// The cast throws if the ring's renderer is not a SpriteRenderer.
			timeRingRenderer = (SpriteRenderer)timeRingCam1.renderer;
		}
		else
		{
			timeRingRenderer = (SpriteRenderer)timeRingCam2.renderer;
		}

		// The ring colour is looked up by camera number, so each camera's ring can differ.
		timeRingRenderer.color = colorMap.GetColor(camNumber, 8);
	}

}
