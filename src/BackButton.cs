/*
 * At start, hides this object when the settingsBackButton option is off.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	public GameOptions gameOptions;

	// Use this for initialization
	void Start () {
		
		if ( gameOptions.gameData.settingsBackButton == false )
		{

			gameObject.SetActive ( false );

		}

	}

}
