/*
 * Debug sound browser that walks one index across every song, then every sound effect, then one
 * extra slot for the stepped increaser sequence, wrapping at both ends. The label refreshes after
 * each step and on enable, and landing on the extra slot resets the increaser so it replays from
 * its first step.
 */
using UnityEngine;

public class SoundTest : MonoBehaviour {

	public TextMesh currentSoundText;

	/// <summary>
	/// Valid range is 0 to song count plus effect count, inclusive.
	/// </summary>
	int selectedSound = 1;
	
	public void TestSound ()
	{
		// Past the songs, the index minus the song count becomes the SFX value; e.g. 4 songs and
		// index 6 plays effect 2.
		if(selectedSound < GameGrid.instance.beatSync.songList.Count)
			GameGrid.instance.beatSync.PlaySongWithFade(selectedSound, false, false, false, false);
		else if(selectedSound < GameGrid.instance.beatSync.songList.Count + GameGrid.instance.sfxEngine.soundEffectsList.Count)
			GameGrid.instance.sfxEngine.PlaySFX((SFX)(selectedSound - GameGrid.instance.beatSync.songList.Count));
		else
			GameGrid.instance.sfxEngine.PlayIncreaserSFX(true);
	}
	
	public void IncrementSelectedSound ()
	{
		selectedSound = selectedSound + 1;
		
		// The top value, song count plus effect count, is kept as the increaser slot before
		// wrapping to 0.
		if(selectedSound > GameGrid.instance.beatSync.songList.Count + GameGrid.instance.sfxEngine.soundEffectsList.Count)
			selectedSound = 0;
		
		UpdateCurrentSoundText();
	}
	
	public void DecrementSelectedSound ()
	{
		selectedSound = selectedSound - 1;
		
		if(selectedSound < 0)
			selectedSound = GameGrid.instance.beatSync.songList.Count + GameGrid.instance.sfxEngine.soundEffectsList.Count;
		
		UpdateCurrentSoundText();
	}
	
	void OnEnable ()
	{
		UpdateCurrentSoundText();
	}
	
	/// <summary>
	/// Effects are labelled from 1: with 4 songs, index 4 shows SFX 001, and the increaser slot
	/// shows one past the last effect.
	/// </summary>
	void UpdateCurrentSoundText ()
	{
		
		//reset if at sfx cycle
		if(selectedSound == GameGrid.instance.beatSync.songList.Count + GameGrid.instance.sfxEngine.soundEffectsList.Count)
			GameGrid.instance.sfxEngine.ResetIncreaserSFX();
		
		//update text
		if(selectedSound < GameGrid.instance.beatSync.songList.Count)
			currentSoundText.text = "@ " + GameGrid.instance.beatSync.songList[selectedSound].songName;
		else
			currentSoundText.text = "SFX 0" + (selectedSound+1-GameGrid.instance.beatSync.songList.Count).ToString("00");
	}
}
