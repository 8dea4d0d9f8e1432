/*
 * Pops floating text alerts for time gained, a life traded for time, or score. Each one is taken
 * from the text pool, activated, and placed at the target plus a fixed offset. A time alert that
 * follows a life alert within offsetTime seconds is shifted further by healthAlertOffset, and
 * ClearAllTimeAlerts deactivates every pooled text.
 */
using UnityEngine;

public class TimeAlertEngine : MonoBehaviour
{
	public TextMeshPooler timeAlertPool;
	
	public TimeAlertParams timeAlertParams;

	public float lastLifeAlertTime;

	public GameObject target;
	
	
	public void ShowTimeAlert (float timeIn)
	{
		TextMesh timeAlert = timeAlertPool.GetPooledTextMesh();
		timeAlert.gameObject.SetActive(true);
		
		SetAlertInitialPosition(timeAlert);
		
		// E.g. offsetTime 0.5 and a life alert at 10.0: a time alert at 10.3 is shifted, and one
		// at 10.6 is not.
		if(Time.time < lastLifeAlertTime + timeAlertParams.offsetTime)
			timeAlert.transform.Translate(timeAlertParams.healthAlertOffset);
		
		// f2 gives two decimals: 1.5 shows +1.50 SEC.
		timeAlert.text = "+" + timeIn.ToString("f2") + " SEC";
	}
	
	public void ShowTimeLifeAlert (float timeIn)
	{
		lastLifeAlertTime = Time.time;
	
		TextMesh timeAlert = timeAlertPool.GetPooledTextMesh();
		timeAlert.gameObject.SetActive(true);
		
		SetAlertInitialPosition(timeAlert);
		
		timeAlert.text = "-1 LIFE, +" + timeIn.ToString("f2") + " SEC";
	}
	
	public void ShowScoreAlert (int scoreIn, int multiplier)
	{
		TextMesh timeAlert = timeAlertPool.GetPooledTextMesh();
		timeAlert.gameObject.SetActive(true);
		
		SetAlertInitialPosition(timeAlert);
		
		timeAlert.text = multiplier.ToString() + " X " + scoreIn.ToString() + " PTS";
	}
	
	public void SetAlertInitialPosition (TextMesh timeAlertIn)
	{
		// The target's world position is written as a local position, so the alert lands on the
		// target only when its parent has an identity transform.
		timeAlertIn.transform.localPosition = target.transform.position;
		timeAlertIn.transform.Translate(timeAlertParams.offset);
	}
	
	public void ClearAllTimeAlerts ()
	{
		for (int i=0; i< timeAlertPool.pooledTextMeshs.Count; i++)
		{
			timeAlertPool.pooledTextMeshs[i].gameObject.SetActive(false);
		}
	}
}
