/*
 * Shows one alert from alertList at a time, scaling a shared scaler object up on entry and down on
 * exit. SendAlert stores the index in nextAlert and starts ShrinkTextOut and GrowTextIn.
 * GrowTextIn waits until ShrinkTextOut raises alertCleared, then activates and grows the new
 * alert, holds it for its minimum time and shrinks it. ClearAlert shrinks the current alert and
 * cancels any pending grow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertEngine : MonoBehaviour {

	public List<GameObject> alertList = new List<GameObject> ( );
	public GameObject scaler;

	/// <summary>
	/// Index into alertList of the alert on screen, or -1 when none is shown.
	/// </summary>
	public int currentAlert = -1;
	public int nextAlert = -1;

	/// <summary>
	/// Handshake flag: ShrinkTextOut sets it and GrowTextIn consumes it, so a new alert only
	/// appears after the old one is gone.
	/// </summary>
	public bool alertCleared = false;
	public bool inClearTransition = false; // When we're transitioning between clearing one alert to showing the current one.
	
	public float currentAlertStartTime = 0;
	public float currentAlertMinTime = 0;

	public float startingSize; // from 
	public float fullSize; // to 
	public float growRate;

	public float shrinkToSize; // to (FROM IS ALWAYS AT fullSize)
	public float shrinkRate;

	public float growToSize;
	public float growRate2;

	public Color cam1color;

	public void ClearAlert ( )
	{

		if ( currentAlert >= 0 )
		{

			inClearTransition = true;
			StopCoroutine ( "ShrinkTextOut" );
			StartCoroutine ( "ShrinkTextOut" );
			StopCoroutine ( "GrowTextIn" );

		}

	}

	public void SendAlert ( int type, float minTime, bool timeOverride )
	{

		// A new alert replaces the current one only after the current one's minimum time has run
		// out, unless timeOverride is set.
		if ( timeOverride || Time.time > currentAlertStartTime + currentAlertMinTime )
		{

			currentAlertStartTime = Time.time;
			currentAlertMinTime = minTime;
			nextAlert = type;
			
			if ( inClearTransition == false )
			{

				inClearTransition = true;
				StopCoroutine ( "ShrinkTextOut" );
				StartCoroutine ( "ShrinkTextOut" );

			}
			
			StopCoroutine ( "GrowTextIn" );
			StartCoroutine ( "GrowTextIn" );

		}

	}

	public IEnumerator GrowTextIn ( )
	{

		while ( alertCleared == false )
		{

			yield return null;

		}

		alertCleared = false;

		currentAlert = nextAlert;

		alertList[currentAlert].SetActive ( true );

		float currentSize = startingSize;
		Vector3 sizeVector = new Vector3 ( currentSize, currentSize, 1 );
		scaler.transform.localScale = sizeVector;

		while ( currentSize < fullSize )
		{

			currentSize += ( growRate * Time.deltaTime );

			if ( currentSize > fullSize )
			{

				currentSize = fullSize;

			}

			sizeVector = new Vector3 ( currentSize, currentSize, 1 );
			scaler.transform.localScale = sizeVector;

			yield return null;

		}
// Hold this size for a minimum length of time.
		while ( Time.time < currentAlertStartTime + currentAlertMinTime )
		{

			yield return null;

		}
// Shrink out and clear the alert.
		inClearTransition = true;
		StopCoroutine ( "ShrinkTextOut" );
		StartCoroutine ( "ShrinkTextOut" );

	}

	public IEnumerator ShrinkTextOut ( )
	{

		if ( currentAlert >= 0 && alertList [currentAlert].activeSelf == true )
		{

			// Shrinking starts from the current x scale, so an alert cut off mid-grow shrinks from
			// where it stands.
			float currentSize = scaler.transform.localScale.x;
			Vector3 sizeVector = new Vector3 ( currentSize, currentSize, 1 );
			while ( currentSize > shrinkToSize )
			{

				currentSize -= ( shrinkRate * Time.deltaTime );

				if ( currentSize < shrinkToSize )
				{

					currentSize = shrinkToSize;

				}

				sizeVector = new Vector3 ( currentSize, currentSize, 1 );
				scaler.transform.localScale = sizeVector;

				yield return null;

			}

			alertList [currentAlert].SetActive ( false );

		}

		alertCleared = true;
		currentAlert = -1;
		inClearTransition = false;

	}

}
