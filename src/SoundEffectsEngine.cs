/*
 * Plays one-shot effects chosen by casting an SFX value to a list index, scaling each source's
 * base volume by the player's sound volume setting at play time. A second list forms a stepped
 * sequence: each increase call plays the next entry and loops over the list's tail, and a decrease
 * call resets the step and plays the completion-down effect.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SFXParams
{
	public float baseVolume;
	public AudioSource audioSource;
	[Range(0f, 3f)]
	public float pitchModMin = 1f;
	[Range(0f, 3f)]
	public float pitchModMax = 1f;	
}

public class SoundEffectsEngine : MonoBehaviour 
{
	public GameGrid gameGrid;
	
	public List<SFXParams> soundEffectsList = new List<SFXParams>();
	public List<SFXParams> increaserSFXList = new List<SFXParams>();
	
	public int increaserValue;
	public float increaserBaseVolume;
	public int increaserCycle;

	/// <summary>
	/// Lets the regular effects keep playing while the audio listener is paused; sources in
	/// increaserSFXList are left as they are.
	/// </summary>
	void Awake()
	{
		for(int i=0; i < soundEffectsList.Count; i++)
			soundEffectsList[i].audioSource.ignoreListenerPause = true;
	}
	
	public void PlaySFX (SFX sfxNum)
	{
		PlaySFX(sfxNum, false);
	}

	public void PlaySFX (SFX sfxNum, bool pitchRandomize)
	{
		// An index past the list end prints an error instead of throwing.
		if((int)sfxNum < soundEffectsList.Count)
		{
			soundEffectsList[(int)sfxNum].audioSource.volume = soundEffectsList[(int)sfxNum].baseVolume * gameGrid.gameOptions.gameData.soundVolumeMod;
			
			if(pitchRandomize)
				soundEffectsList[(int)sfxNum].audioSource.pitch = Random.Range(soundEffectsList[(int)sfxNum].pitchModMin, soundEffectsList[(int)sfxNum].pitchModMax);
			else
				soundEffectsList[(int)sfxNum].audioSource.pitch = 1f;
			
			
			soundEffectsList[(int)sfxNum].audioSource.Play();
		}
		else
			print("Error: Attempting to play unassigned sound effect");			
	}

	public void PlayIncreaserSFX (bool increase)
	{
		// Past the end, the step jumps back increaserCycle entries; e.g. Count 10 and
		// increaserCycle 3 play 7, 8, 9, then 7 again.
		if(increase)
		{
			//make sure increaserValue is in range
			if(increaserValue >= increaserSFXList.Count)
				increaserValue = increaserSFXList.Count - increaserCycle;
			
			increaserSFXList[increaserValue].audioSource.volume = increaserBaseVolume * gameGrid.gameOptions.gameData.soundVolumeMod;
			increaserSFXList[increaserValue].audioSource.Play();
			increaserValue++;
		}
		else
		{
			ResetIncreaserSFX();
			PlaySFX(SFX.CompleteDown);
		}
	}
	
	public void ResetIncreaserSFX ()
	{
		increaserValue = 0;
	}
}
