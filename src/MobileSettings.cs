/*
 * Maps the saved orientation choice to the platform's screen orientation; Landscape gives
 * LandscapeLeft, LandscapeReverse gives LandscapeRight, and other values leave it unchanged.
 */
using UnityEngine;

public class MobileSettings : MonoBehaviour
{
	public GameOptions gameOptions;

	public void SetScreenOrientation()
	{
		if (gameOptions.gameData.screenOrientation == CustomScreenOrientation.Landscape)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (gameOptions.gameData.screenOrientation == CustomScreenOrientation.LandscapeReverse)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else if (gameOptions.gameData.screenOrientation == CustomScreenOrientation.Portrait)
		{
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}
}
