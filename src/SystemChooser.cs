/*
 * Once at Awake, shows the mobile object set and hides the regular one when the configured system
 * is mobile, and does the reverse for any other system.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemChooser : MonoBehaviour 
{
	public GameGrid gameGrid;
	
	public List<GameObject> mobileObjects;
	public List<GameObject> regularObjects;

	void Awake ()
	{
		if(gameGrid.gameOptions.gameSystem == GameSystems.MOBILE)
		{
			for(int i=0;i<mobileObjects.Count;i++)
				mobileObjects[i].SetActive(true);
			
			for(int i=0;i<regularObjects.Count;i++)
				regularObjects[i].SetActive(false);
		}
		else
		{
			for(int i=0;i<mobileObjects.Count;i++)
				mobileObjects[i].SetActive(false);
			
			for(int i=0;i<regularObjects.Count;i++)
				regularObjects[i].SetActive(true);
			
		}
	}
}
