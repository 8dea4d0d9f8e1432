/*
 * Music playback states coded 0 to 5, including seeking forward and backward.
 */
using UnityEngine;

public enum MP_MusicPlaybackState : int 
{
	Stopped           = 0,
	Playing           = 1,
	Paused            = 2,
	MPMInterrupted    = 3,
	SeekingForward    = 4, 
	SeekingBackward   = 5  
}
