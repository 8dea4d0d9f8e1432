/*
 * StartJitter shakes this object to random local x,y offsets within plus or minus timedMaxJitter
 * every timedWaitTime seconds until timedJitterTime has passed, then returns it to zero; unlike
 * Jitterer it ignores the screen-shake setting.
 */
using UnityEngine;
using System.Collections;

public class JittererTimed : MonoBehaviour 
{
	public JittererParams jittererParams;

	public float jitterEndTime;

	public void SetJitterAmount (float jitterIn)
	{
		jittererParams.timedMaxJitter = jitterIn;
	}
	
	public void SetJitterWait (float timeIn)
	{
		jittererParams.timedWaitTime = timeIn;
	}

	public void StartJitter ()
	{
		// Calling again replaces a running shake and sets the end a full timedJitterTime from now.
		jitterEndTime = Time.time + jittererParams.timedJitterTime;
		StopAllCoroutines();
		StartCoroutine(Jitter());
	}

	public IEnumerator Jitter()
	{
		while(Time.time < jitterEndTime)
		{
			Vector3 jitterAmount = new Vector3(((Random.value * 2) - 1) * jittererParams.timedMaxJitter, ((Random.value * 2) - 1) * jittererParams.timedMaxJitter, 0);
			
			gameObject.transform.localPosition = jitterAmount;
			yield return new WaitForSeconds(jittererParams.timedWaitTime);		
		}
		gameObject.transform.localPosition = Vector3.zero;	
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
