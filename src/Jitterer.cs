/*
 * While enabled, moves this object every jitterWaitTime seconds to a random local x,y within plus
 * or minus maxJitter from the shared JittererParams, only when the game's screen-shake setting is
 * on; disabling stops the loop.
 */
using UnityEngine;
using System.Collections;

public class Jitterer : MonoBehaviour 
{
	public JittererParams jittererParams;

	public void SetJitterAmount (float jitterIn)
	{
		jittererParams.maxJitter = jitterIn;
	}

	public void SetJitterWait (float timeIn)
	{
		jittererParams.jitterWaitTime = timeIn;
	}

	void OnEnable()
	{
		StartCoroutine(Jitter());
	}

	public IEnumerator Jitter()
	{
		while(true)
		{
			if(jittererParams.gameGrid.gameOptions.gameData.graphicsScreenShake == true)
			{
				Vector3 jitterAmount = new Vector3(((Random.value * 2) - 1) * jittererParams.maxJitter, ((Random.value * 2) - 1) * jittererParams.maxJitter, 0);
				gameObject.transform.localPosition = jitterAmount;
			}

			yield return new WaitForSeconds(jittererParams.jitterWaitTime);		
		}		
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
