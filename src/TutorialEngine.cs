/*
 * Shows one tutorial panel at a time by stretching it in along Y, and shrinks the other visible
 * panels out the same way. shrinkList runs parallel to tutorialList and marks panels that are
 * shrinking, so a panel is never given two shrink coroutines and ShowTutorial can cancel a shrink
 * by clearing its flag. StretchTutorialIn reads currentTutorial every frame, so ShowTutorial sets
 * it before starting the coroutine. ExitTutorial plays the exit sound and hands control back to
 * the main menu through the game grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TutorialEngine : MonoBehaviour {

	public GameGrid gameGrid;
	//This is to initialize the tutorial list
	//To add more game objects, just use the editor to add them
	public List<int> tutorialPatternList = new List<int>();
	public List<GameObject> tutorialList = new List<GameObject>();
	public List<bool> shrinkList;
	public int currentTutorial;
	public float stretchInRate;
	public float shrinkOutRate;

	void Awake()
	{
		// shrinkList is sized only here, one false flag per panel, so it must keep the same length
		// as tutorialList for the index-based lookups to match.
		shrinkList = new List<bool>();
		for (int i = 0; i < tutorialList.Count; i ++)
		{
			shrinkList.Add(false);
		}

		ClearAllTutorials();
	}

	public void ClearAllTutorials()
	{
		// Stopping the stretch first keeps a running stretch from rescaling a panel after it has
		// been hidden.
		StopCoroutine("StretchTutorialIn");
		for (int i = 0; i < tutorialList.Count; i++)
		{
			tutorialList[i].gameObject.SetActive(false);
		}
	}

	public void ShrinkAllTutorials()
	{
		StopCoroutine("StretchTutorialIn");
		for (int i = 0; i < tutorialList.Count; i++)
		{
			// Only visible panels that are not already shrinking start a shrink, so repeated calls
			// do not stack coroutines on one panel.
			if (tutorialList[i].gameObject.activeSelf == true && shrinkList[i] == false)
			{
				shrinkList[i] = true;

				StartCoroutine(ShrinkTutorialOut(i));
			}
		}
	}

	IEnumerator ShrinkTutorialOut(int shrinkNum)
	{
		float size = 1f;
		Vector3 tutorialSize;
	
		// size drops by shrinkOutRate per second; with a rate of 4 the panel flattens in about a
		// quarter second and is then deactivated.
		while(size > 0f)
		{
			// ShowTutorial clears the flag of a panel shown again, which ends its shrink here.
			if (shrinkList[shrinkNum] == false)
			{
				yield break;
			}

			tutorialSize = new Vector3(1f, size, 1f);
			tutorialList[shrinkNum].transform.localScale = tutorialSize;

			size -= shrinkOutRate * Time.deltaTime;
			yield return null;
		}
		tutorialList[shrinkNum].gameObject.SetActive(false);
	}


	public void ShowTutorial(int tutNum)
	{
		ShrinkAllTutorials();

		currentTutorial = tutNum;
		// A tutNum of 0 only shrinks the visible panels and shows nothing, so panel 0 is never
		// stretched in by this method.
		if (tutNum > 0)
		{
			// Clearing the flag after ShrinkAllTutorials lets a panel that was just marked to
			// shrink cancel that shrink and be shown again.
			shrinkList[tutNum] = false;
			StartCoroutine("StretchTutorialIn");
		}

	}

	
	IEnumerator StretchTutorialIn()
	{
		tutorialList[currentTutorial].gameObject.SetActive(true);
		
		float size = 0f;
		Vector3 tutorialSize;
		// The last step usually overshoots past 1, so after the loop the scale is snapped to
		// exactly 1.
		while(size <= 1f)
		{
			tutorialSize = new Vector3(1f, size, 1f);
			tutorialList[currentTutorial].transform.localScale = tutorialSize;
			size += stretchInRate * Time.deltaTime;
			yield return null;
		}

		tutorialSize = new Vector3(1f, 1f, 1f);
		tutorialList[currentTutorial].transform.localScale = tutorialSize;

	}

	public void ExitTutorial()
	{
		//Move into the title screen
		gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);

		gameGrid.MainMenuInitialize();
	}


}
