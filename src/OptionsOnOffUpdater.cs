/*
 * Polls gameData every frame and writes one setting into this object's TextMesh. Flags are shown
 * as ON or OFF, and the virtual keyboard size is shown as its enum name. Because it polls, each
 * label follows changes made by OptionsEngine without any callback.
 */
using UnityEngine;

public class OptionsOnOffUpdater : MonoBehaviour 
{
    public GameOptions gameOptions;
    public OptionOnOffEnum optionOnOff;
	public TextMesh textMesh;
	
	void Awake () 
	{
        // Overwrites any TextMesh assigned in the inspector with the one on this GameObject.
        textMesh = GetComponent<TextMesh>();
	}
	
	void Update () 
	{
        // A value of optionOnOff that matches no branch leaves the text as it was.
        if (optionOnOff == OptionOnOffEnum.BACKGROUND)
        {
            SetText(gameOptions.gameData.graphicsBackground);
        }
        else if (optionOnOff == OptionOnOffEnum.SCREENSHAKE)
        {
            SetText(gameOptions.gameData.graphicsScreenShake);
        }
        else if (optionOnOff == OptionOnOffEnum.BACKBUTTON)
        {
            SetText(gameOptions.gameData.settingsBackButton);
        }
        else if (optionOnOff == OptionOnOffEnum.VIRTUALKEYBOARD)
        {
            SetText(gameOptions.gameData.settingsVirtualKeyboard);
        }
        else if (optionOnOff == OptionOnOffEnum.VIRTUALSIZE)
        {
            // ToString gives the enum member's name, so the label reads exactly as
            // OnScreenKeyboardSize names it.
            SetString(gameOptions.gameData.settingsVirtualSize.ToString());
        }
        else if (optionOnOff == OptionOnOffEnum.CURSOR)
        {
            SetText(gameOptions.gameData.settingsMouseCursor);
        }
	}

    void SetText(bool stateIn)
    {
        if (stateIn)
        {
            textMesh.text = "ON";
        }
        else
        {
            textMesh.text = "OFF";
        }
    }

    void SetString(string stringIn)
    {
        textMesh.text = stringIn;
    }
}
