/*
 * Shows the chosen volume setting each frame as a whole number, its 0 to 1 value times ten
 * rounded; e.g. 0.7 shows 7.
 */
using UnityEngine;

public class SoundVolumeDisplayUpdater : MonoBehaviour 
{	
	public GameGrid gameGrid;
	
	public VolumeColliderType volumeType;
	public TextMesh textMesh;
	
	string textDisplay;
	int tempInt;
	
	void Awake ()
	{
		// Replaces any inspector-assigned text mesh with the one on this object.
		textMesh = GetComponent<TextMesh>();
	}

	void Update ()
	{
		if(volumeType == VolumeColliderType.MUSIC)
		{
			tempInt = Mathf.RoundToInt(gameGrid.gameOptions.gameData.musicVolumeMod * 10);
		}
		else if(volumeType == VolumeColliderType.SOUND)
		{
			tempInt = Mathf.RoundToInt(gameGrid.gameOptions.gameData.soundVolumeMod * 10);
		}
		
		textDisplay = tempInt.ToString();
		
		textMesh.text = textDisplay;
	}
}
