/*
 * Touch or keyboard control that nudges the shared music or effects volume setting in steps of
 * 0.1, clamped to the range 0 to 1. Each collider holds one direction: increase ones react to the
 * right key and decrease ones to the left. Music changes are pushed to the song player at once,
 * while effects changes take hold on the next effect played.
 */
using UnityEngine;

public class SoundVolumeCollider : MonoBehaviour 
{
	public GameGrid gameGrid;
	
	public VolumeColliderType volumeColliderType;
	public VolumeColliderDirection volumeColliderDirection;
	
	
	/// <summary>
	/// Reached on touch, and runs the same step as the matching key.
	/// </summary>
	void OnTouchDown ()
	{
		AdjustVolume();
	}
	
	void Update ()
	{
		// Every enabled collider polls the key each frame, so all colliders with this direction
		// step on the same press, whatever their volume type.
		if(volumeColliderDirection == VolumeColliderDirection.INCREASE)
		{
			if(gameGrid.keyPressEngine.GetDirectionPress(KeyDirection.RIGHT))
			{
				IncreaseVolume();
			}
		}
		else if(volumeColliderDirection == VolumeColliderDirection.DECREASE)
		{
			if(gameGrid.keyPressEngine.GetDirectionPress(KeyDirection.LEFT))
			{
				DecreaseVolume();
			}
		}
	}
	
	void AdjustVolume ()
	{
		if(volumeColliderDirection == VolumeColliderDirection.INCREASE)
		{
			IncreaseVolume();
		}
		else if(volumeColliderDirection == VolumeColliderDirection.DECREASE)
		{
			DecreaseVolume();
		}
	}

	void IncreaseVolume ()
	{
		if(volumeColliderType == VolumeColliderType.MUSIC)
		{
			gameGrid.gameOptions.gameData.musicVolumeMod = gameGrid.gameOptions.gameData.musicVolumeMod + .1f;
			
			// Clamps the top to exactly 1; e.g. 0.95 plus 0.1 becomes 1.
			if(gameGrid.gameOptions.gameData.musicVolumeMod > 1f)
				gameGrid.gameOptions.gameData.musicVolumeMod = 1f;
		
			gameGrid.beatSync.AdjustMusicVolume();
		}
		else if(volumeColliderType == VolumeColliderType.SOUND)
		{
			gameGrid.gameOptions.gameData.soundVolumeMod = gameGrid.gameOptions.gameData.soundVolumeMod + .1f;
			
			if(gameGrid.gameOptions.gameData.soundVolumeMod > 1f)
				gameGrid.gameOptions.gameData.soundVolumeMod = 1f;	
		}
		
		// Feedback plays even when the value was already at its limit.
		gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchUp);
	
	}
	
	void DecreaseVolume ()
	{
		if(volumeColliderType == VolumeColliderType.MUSIC)
		{
			gameGrid.gameOptions.gameData.musicVolumeMod = gameGrid.gameOptions.gameData.musicVolumeMod - .1f;
			
			// Clamps the bottom to exactly 0; e.g. 0.05 minus 0.1 becomes 0.
			if(gameGrid.gameOptions.gameData.musicVolumeMod < 0f)
				gameGrid.gameOptions.gameData.musicVolumeMod = 0f;		
		
			gameGrid.beatSync.AdjustMusicVolume();
		}
		else if(volumeColliderType == VolumeColliderType.SOUND)
		{
			gameGrid.gameOptions.gameData.soundVolumeMod = gameGrid.gameOptions.gameData.soundVolumeMod - .1f;
			
			if(gameGrid.gameOptions.gameData.soundVolumeMod < 0f)
				gameGrid.gameOptions.gameData.soundVolumeMod = 0f;		
		}
		
		gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchDown);		
	}
}
