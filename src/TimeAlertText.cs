/*
 * Makes a pooled alert drift and fade. Each enable restarts at startAlpha; each frame moves it by
 * movement per second and lowers alpha by fadeRate per second, and once alpha reaches zero the
 * object deactivates, returning itself to the pool.
 */
using UnityEngine;

public class TimeAlertText : MonoBehaviour
{
	public TimeAlertParams timeAlertParams;
	public TextMesh textMesh;
    public float currentAlpha;
	
	Color updateColor;
	
	void Awake ()
	{
		// Needs an object tagged TimeAlertParams in the scene when this wakes.
		timeAlertParams = GameObject.FindWithTag("TimeAlertParams").GetComponent<TimeAlertParams>();
		textMesh = GetComponent<TextMesh>();
	}
	
	void OnEnable ()
	{
		currentAlpha = timeAlertParams.startAlpha;
		updateColor = textMesh.color;
		updateColor.a = currentAlpha;
		textMesh.color = updateColor;
	}
	
	void Update ()
	{		
		transform.Translate(timeAlertParams.movement * Time.deltaTime);
		
		if(currentAlpha <= 0)
			gameObject.SetActive(false);
		else
		{
			updateColor = textMesh.color;
			updateColor.a = currentAlpha;
			textMesh.color = updateColor;
			
			currentAlpha = currentAlpha - (timeAlertParams.fadeRate * Time.deltaTime);			
		}
	}
}
