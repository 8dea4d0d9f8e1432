using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class GameData
{
	public bool graphicsBackground;
	public bool graphicsScreenShake;
	public float musicVolumeMod;
	public float soundVolumeMod;
	public bool settingsBackButton;
	public bool settingsMouseCursor;
	public bool settingsVirtualKeyboard;
	public OnScreenKeyboardSize settingsVirtualSize;
	public float settingsVirtualPositionX;
	public float settingsVirtualPositionY;
	public CustomScreenOrientation screenOrientation;

	/// <summary>
	/// Background and screen shake start on and both volumes full; the rest start off.
	/// </summary>
	public GameData()
	{
		graphicsBackground = true;
		graphicsScreenShake = true;
		musicVolumeMod = 1f;
		soundVolumeMod = 1f;
	}
}
