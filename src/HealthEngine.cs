/*
 * Builds a row of full-heart and empty-heart objects in Awake, each holding two camera sprites,
 * and shows lives by growing and shrinking them. Empty hearts mark the maximum and full hearts the
 * current lives; lost hearts shrink, may slide down and blink through a per-heart coroutine kept
 * in blinkCoroutineList. All lists are indexed by heart number from 0 to totalHearts-1 and filled
 * only in BuildHeartObjects, so totalHearts must be set before Awake. Infinite mode shows a
 * separate container and pins both max and current at one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HealthEngine : MonoBehaviour 
{
	public ColorMap colorMap;

	public GameObject fullHeartObjectCam1;
	public GameObject emptyHeartObjectCam1;

	public GameObject fullHeartObjectCam2;
	public GameObject emptyHeartObjectCam2;

	public GameObject fullHeartObjectContainer;
	public GameObject emptyHeartObjectContainer;

	public GameObject heartObjectParent;

	public GameObject infiniteContainer;
	public GameObject infiniteCam1;
	public GameObject infiniteCam2;

	public List<GameObject> fullHeartContainerList = new List<GameObject>();
	public List<GameObject> emptyHeartContainerList = new List<GameObject>();
	
	public List<GrowInShrinkOut> fullHeartGrowShrinkList = new List<GrowInShrinkOut>();
	public List<GrowInShrinkOut> emptyHeartGrowShrinkList = new List<GrowInShrinkOut>();

	public List<GameObject> fullHeartCam1List = new List<GameObject>();
	public List<GameObject> emptyHeartCam1List = new List<GameObject>();

	public List<GameObject> fullHeartCam2List = new List<GameObject>();
	public List<GameObject> emptyHeartCam2List = new List<GameObject>();

	/// <summary>
	/// One slot per full heart, null when that heart has no blink running.
	/// </summary>
	List<IEnumerator> blinkCoroutineList = new List<IEnumerator>();

	public int totalHearts;
	public int currentMaxHearts;
	public int currentHearts;

	public int colorMapNumber;

	public float xDistanceBetweenHearts;

	public bool infinite;
	public float lifeLossBlinkTime;

	public GameObject OneUpObject;
	public float OneUpShowTime;

	void Awake ()
	{
		BuildHeartObjects();
	}

	/// <summary>
	/// This overload always turns infinite mode off.
	/// </summary>
	public void SetMaxHearts (int maxHearts)
	{
		SetMaxHearts(maxHearts, false);
	}

	public void SetMaxHearts (int maxHearts, bool infiniteIn)
	{
		if(infiniteIn == false)
		{
			DeactivateInfinite();
		}

		currentMaxHearts = maxHearts;

		// Clamped to the number of built hearts, e.g. 8 with totalHearts 5 becomes 5.
		if(currentMaxHearts > totalHearts)
		{
			currentMaxHearts = totalHearts;
		}

		// Shrinking every shown empty heart first and then regrowing the first currentMaxHearts
		// leaves exactly the new maximum visible when it drops.
		for(int i = 0; i < totalHearts; i++)
		{
			if(emptyHeartGrowShrinkList[i].gameObject.activeInHierarchy == true)
			{
				emptyHeartGrowShrinkList[i].ShrinkOut();
			}
		}

		for(int i = 0; i < currentMaxHearts; i++)
		{
			emptyHeartContainerList[i].SetActive(true);
			emptyHeartGrowShrinkList[i].GrowIn();
		}
	}

	public void SetInfinite ()
	{
		infinite = true;

		infiniteContainer.SetActive(true);

		// Passing true stops SetMaxHearts from switching infinite mode back off.
		SetMaxHearts(1, true);
		SetCurrentHearts(1);
	}

	public void DeactivateInfinite ()
	{	
		infinite = false;

		infiniteContainer.SetActive(false);
	}

	/// <summary>
	/// currentHeartsIn indexes the heart lists, so it must not exceed totalHearts.
	/// </summary>
	public void SetCurrentHearts (int currentHeartsIn)
	{	
		if(currentHeartsIn > currentHearts)
		{
			// Growth starts from the current count, capped at the max, e.g. current 1 and input 3
			// grow hearts 1 and 2.
			if(currentHearts > currentMaxHearts)
			{
				currentHearts = currentMaxHearts;
			}

			for(int i = currentHearts; i < currentHeartsIn; i++)
			{
				fullHeartContainerList[i].SetActive(true);
				fullHeartGrowShrinkList[i].ResetYPosition();
				fullHeartGrowShrinkList[i].GrowIn();

				// A heart that was still blinking from an earlier loss has its blink stopped as it
				// regrows.
				if(blinkCoroutineList[i] != null)
				{
					StopCoroutine(blinkCoroutineList[i]);
					blinkCoroutineList[i] = null;
				}
			}
		}
		else if (currentHeartsIn < currentHearts)
		{
			// Hearts are lost from the highest index down, e.g. 3 to 1 blinks out hearts 2 and 1;
			// heart 0 blinks without sliding down.
			for(int i = currentHearts-1; i >= currentHeartsIn; i--)
			{
				if(i == 0)
				{
					BlinkOut(i, false);
				}
				else
				{
					BlinkOut(i, true);
				}
			}
		}

		currentHearts = currentHeartsIn;
	}

	public void StopAllBlinks ()
	{
		for(int i = 0; i < totalHearts; i++)
		{
			if(blinkCoroutineList[i] != null)
			{
				StopCoroutine(blinkCoroutineList[i]);
				blinkCoroutineList[i] = null;
			}
		}
	}
	
	/// <summary>
	/// Only a shown full heart blinks; its coroutine is stored so SetCurrentHearts and
	/// StopAllBlinks can stop it.
	/// </summary>
	public void BlinkOut (int heartNum, bool slideDown)
	{
		if(fullHeartGrowShrinkList[heartNum].gameObject.activeInHierarchy == true)
		{
			fullHeartGrowShrinkList[heartNum].ShrinkOut();

			if(slideDown == true)
			{
				fullHeartGrowShrinkList[heartNum].SlideDown();
			}

			IEnumerator blinkCoroutine = BlinkOutCoroutine(heartNum);

			blinkCoroutineList[heartNum] = blinkCoroutine;

			StartCoroutine(blinkCoroutine);
		}
	}

	/// <summary>
	/// Loops until the heart's object is no longer active in the hierarchy, toggling every
	/// lifeLossBlinkTime. The first pass flashes: sprites turn white, or go transparent with their
	/// colour kept when the map colour is already white; the next pass restores the map colours.
	/// </summary>
	public IEnumerator BlinkOutCoroutine (int heartNum)
	{
		bool isWhite = false;

		while(fullHeartGrowShrinkList[heartNum].gameObject.activeInHierarchy == true)
		{
			SpriteRenderer heartSprite;

			if(isWhite == true)
			{
				heartSprite = fullHeartCam1List[heartNum].GetComponent<SpriteRenderer>();
				heartSprite.color = colorMap.GetColor(1, colorMapNumber);
				heartSprite = fullHeartCam2List[heartNum].GetComponent<SpriteRenderer>();
				heartSprite.color = colorMap.GetColor(2, colorMapNumber);
			}
			else
			{
				heartSprite = fullHeartCam1List[heartNum].GetComponent<SpriteRenderer>();
				if(colorMap.GetColor(1, colorMapNumber) == Color.white)
				{
					heartSprite.color = new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, 0.0f);
				}
				else
				{	
					heartSprite.color = Color.white;
				}

				heartSprite = fullHeartCam2List[heartNum].GetComponent<SpriteRenderer>();
				if(colorMap.GetColor(2, colorMapNumber) == Color.white)
				{
					heartSprite.color = new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, 0.0f);
				}
				else
				{	
					heartSprite.color = Color.white;
				}
			}
			isWhite = !isWhite;
			yield return new WaitForSeconds(lifeLossBlinkTime);
		}
	}

	/// <summary>
	/// Cam1 sprites take colour map entry 1 and cam2 sprites entry 2 for the current
	/// colorMapNumber, covering full, empty and infinite icons.
	/// </summary>
	public void SetHeartColors ()
	{
		SpriteRenderer heartSprite;

		//FULL CAM1
		for(int i = 0; i < fullHeartCam1List.Count; i++)
		{
			heartSprite = fullHeartCam1List[i].GetComponent<SpriteRenderer>();
			heartSprite.color = colorMap.GetColor(1, colorMapNumber);
		}
		//EMPTY CAM1
		for(int i = 0; i < emptyHeartCam1List.Count; i++)
		{
			heartSprite = emptyHeartCam1List[i].GetComponent<SpriteRenderer>();
			heartSprite.color = colorMap.GetColor(1, colorMapNumber);
		}

		//FULL CAM2
		for(int i = 0; i < fullHeartCam2List.Count; i++)
		{
			heartSprite = fullHeartCam2List[i].GetComponent<SpriteRenderer>();
			heartSprite.color = colorMap.GetColor(2, colorMapNumber);
		}
		//EMPTY CAM2
		for(int i = 0; i < emptyHeartCam2List.Count; i++)
		{
			heartSprite = emptyHeartCam2List[i].GetComponent<SpriteRenderer>();
			heartSprite.color = colorMap.GetColor(2, colorMapNumber);
		}

		heartSprite = infiniteCam1.GetComponent<SpriteRenderer>();
		heartSprite.color = colorMap.GetColor(1, colorMapNumber);
		heartSprite = infiniteCam2.GetComponent<SpriteRenderer>();
		heartSprite.color = colorMap.GetColor(2, colorMapNumber);
	}

	/// <summary>
	/// Full and empty hearts are built in matching order, so index i refers to the same slot in
	/// every list.
	/// </summary>
	void BuildHeartObjects ()
	{
		for (int i = 0; i < totalHearts; i++)
		{
			GameObject heartObject = (GameObject)Instantiate(fullHeartObjectContainer);
			
			GameObject tempHeartObjCam1 = (GameObject)Instantiate(fullHeartObjectCam1);
			GameObject tempHeartObjCam2 = (GameObject)Instantiate(fullHeartObjectCam2);

			// Both sprite copies go under the container's first child, so the container prefab
			// needs at least one child.
			tempHeartObjCam1.transform.parent = heartObject.transform.GetChild(0);
			tempHeartObjCam2.transform.parent = heartObject.transform.GetChild(0);
			
			heartObject.transform.parent = heartObjectParent.transform;
			
			tempHeartObjCam1.transform.localScale = Vector3.one;
			tempHeartObjCam2.transform.localScale = Vector3.one;
			
			// Hearts sit in a row spaced evenly, e.g. spacing 0.5 puts heart 3 at x = 1.5; each
			// starts inactive.
			heartObject.transform.localPosition = new Vector3(xDistanceBetweenHearts * i, 0, 0);

			heartObject.SetActive(false);

			heartObject.name = "FullHeart" + i.ToString();
			
			fullHeartContainerList.Add(heartObject);
			fullHeartCam1List.Add(tempHeartObjCam1);
			fullHeartCam2List.Add(tempHeartObjCam2);
			fullHeartGrowShrinkList.Add(heartObject.GetComponent<GrowInShrinkOut>());

			// A null slot per full heart keeps blinkCoroutineList aligned with the heart indexes.
			blinkCoroutineList.Add(null);
		}

		for (int i = 0; i < totalHearts; i++)
		{
			GameObject heartObject = (GameObject)Instantiate(emptyHeartObjectContainer);
			
			GameObject tempHeartObjCam1 = (GameObject)Instantiate(emptyHeartObjectCam1);
			GameObject tempHeartObjCam2 = (GameObject)Instantiate(emptyHeartObjectCam2);
			
			tempHeartObjCam1.transform.parent = heartObject.transform.GetChild(0);
			tempHeartObjCam2.transform.parent = heartObject.transform.GetChild(0);
			
			heartObject.transform.parent = heartObjectParent.transform;
			
			tempHeartObjCam1.transform.localScale = Vector3.one;
			tempHeartObjCam2.transform.localScale = Vector3.one;
			
			heartObject.transform.localPosition = new Vector3(xDistanceBetweenHearts * i, 0, 0);
			
			heartObject.SetActive(false);
			
			heartObject.name = "EmptyHeart" + i.ToString();
			
			emptyHeartContainerList.Add(heartObject);
			emptyHeartCam1List.Add(tempHeartObjCam1);
			emptyHeartCam2List.Add(tempHeartObjCam2);
			emptyHeartGrowShrinkList.Add(heartObject.GetComponent<GrowInShrinkOut>());
		}
	}

	public void ShowOneUp()
	{
		// Stopping first makes a repeated call restart the full OneUpShowTime.
		StopCoroutine("ShowOneUpCoroutine");
		StartCoroutine("ShowOneUpCoroutine");
	}

	public void HideOneUp()
	{
		StopCoroutine("ShowOneUpCoroutine");
		OneUpObject.SetActive(false);
	}

	IEnumerator ShowOneUpCoroutine()
	{
		OneUpObject.SetActive(true);
		yield return new WaitForSeconds(OneUpShowTime);
		OneUpObject.SetActive(false);
	}
}
