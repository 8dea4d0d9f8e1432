/*
 * Shows the current stage's song title, looked up through the mode's stage list into the song
 * list, and refreshes it every frame so stage changes appear at once.
 */
using UnityEngine;

public class StageSelectSongName : MonoBehaviour
{
	public GameGrid gameGrid;

	public TextMesh songName;
	
	void Awake ()
	{
		songName = GetComponent<TextMesh>();
		
		songName.text = "@ " + gameGrid.beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].songName;
	}
	
	void Update ()
	{
		songName.text = "@ " + gameGrid.beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].songName;
	}
}
