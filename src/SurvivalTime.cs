/*
 * Shows the time elapsed since a start point on two text meshes, one per camera, measured on the
 * audio DSP clock. Callers set the start with ResetTime or SetStartTime, and the text only changes
 * when UpdateTime is called, since nothing here refreshes it per frame.
 */
using UnityEngine;

public class SurvivalTime : MonoBehaviour
{
	public GameGrid gameGrid;
	public ColorMap colorMap;
	public int colorMapNumber;
	
	public TextMesh timeCam1;
	public TextMesh timeCam2;
	
	public float startTime;
	public float currentTime;
	
	float timeInteger;
	float timeDecimal;
	
	
	public void SetTimeColor ()
	{
		timeCam1.renderer.material.SetColor("_Color", colorMap.GetColor(1,colorMapNumber));
		timeCam2.renderer.material.SetColor("_Color", colorMap.GetColor(2,colorMapNumber));
	}
	
	public void ResetTime ()
	{
		// Uses the same DSP clock that UpdateTime subtracts from.
		startTime = (float)AudioSettings.dspTime;
		
		UpdateTime();
	}
	
	public void SetStartTime (float startTimeIn)
	{
		startTime = startTimeIn;
		
		UpdateTime();
	}
	
	public void UpdateTime ()
	{
		currentTime = (float)AudioSettings.dspTime - startTime;
		
		timeInteger = Mathf.Floor(currentTime);
		// Hundredths are floored, not rounded: 12.347 seconds shows as 12:34.
		timeDecimal = Mathf.Floor((currentTime - timeInteger) * 100 );
		
		timeCam1.text = "SURVIVAL TIME   " + timeInteger.ToString() + ":" + timeDecimal.ToString("00");
		timeCam2.text = "SURVIVAL TIME   " + timeInteger.ToString() + ":" + timeDecimal.ToString("00");
		
	}
	
	public Bounds GetBounds ()
	{
		return timeCam1.renderer.bounds;		
	}
	
	public void Hide ()
	{
		timeCam1.gameObject.SetActive(false);
		timeCam2.gameObject.SetActive(false);
	}
	
	public void Show ()
	{
		timeCam1.gameObject.SetActive(true);
		timeCam2.gameObject.SetActive(true);
	}
}
