/*
 * Drives the options menu as two pieces of state: the highlighted entry (currentOption) and the
 * visible submenu (currentSuboption). Key input goes through KeyCheck on each Update, while taps
 * arrive from OptionColliderCheck through OptionSelectTouch followed by OptionAccept. OptionAccept
 * carries out the chosen entry: it flips gameData flags, opens or leaves submenus, or starts a
 * save wipe. Both the arrows and the submenus are looked up by enum value: arrowsList[i] belongs
 * to option i and subMenusList[i] to suboption i. When a submenu opens, lastOption records the
 * main-list entry that opened it, so the submenu's back entry can restore the highlight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionsEngine : MonoBehaviour 
{
    public MainMenu mainMenu;
    public GameObject mainOption;
    /// <summary>
    /// Its integer value is also the index of the arrow shown in arrowsList.
    /// </summary>
    public OptionScreenOption currentOption;
    /// <summary>
    /// The main-list entry to return to when a first-level submenu is left. Only the five
    /// submenu-opening branches of OptionAccept write it.
    /// </summary>
    public OptionScreenOption lastOption;
    /// <summary>
    /// Its integer value is the index of the visible object in subMenusList.
    /// </summary>
    public OptionSuboption currentSuboption;
    public GameObject backButton;
    public KeyPressEngine keyPressEngine;

    public List<GameObject> subMenusList = new List<GameObject>();
    public List<GameObject> arrowsList = new List<GameObject>();

    public MobileSettings mobileSettings;
    /// <summary>
    /// Active only when the game system is MOBILE. Navigation reads its activeSelf to decide
    /// whether ORIENTATION can be reached.
    /// </summary>
    public GameObject orientationObject;
		
	void OnEnable () 
    {
        // Every time the menu opens, it starts on the main list with BACKTOMENU highlighted,
        // whatever was chosen before.
        currentOption = OptionScreenOption.BACKTOMENU;
        lastOption = currentOption;
        currentSuboption = OptionSuboption.MAIN;
        ArrowDisplay((int)currentOption);
        DisplaySuboption(currentSuboption);

        if (mainMenu.gameGrid.gameOptions.gameSystem == GameSystems.MOBILE)
        {
            orientationObject.SetActive(true);
        }
        else
        {
            orientationObject.SetActive(false);
        }
	}
	
	void Update () 
    {
        KeyCheck();	
	}

    void KeyCheck()
    {
        // While positioning the keyboard, confirm belongs to OnScreenKeyboardPositioner, and while
        // resetting the reload is under way, so the menu ignores keys.
        if (currentSuboption != OptionSuboption.VIRTUALPOS && currentSuboption != OptionSuboption.RESETTING)
        {
            // Confirm is checked before directions, so a frame with both presses only accepts.
            if (keyPressEngine.GetButtonPress(KeyButton.CONFIRM) ||
                keyPressEngine.GetButtonPress(KeyButton.START))
            {
                OptionAccept(currentOption);
            }
            else if (keyPressEngine.GetDirectionPress(KeyDirection.UP))
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchUp);
                
                // The named cases join the two ends of each submenu's list so the highlight wraps
                // around, for example up from BACKGROUND lands on BACKGRAPHICS. Every other entry
                // steps to the previous enum value, so the entries of one submenu must be
                // consecutive in OptionScreenOption.
                if (currentOption == OptionScreenOption.SETTINGS)
                {
                    currentOption = OptionScreenOption.BACKTOMENU;
                }
                else if (currentOption == OptionScreenOption.BACKBUTTON)
                {
                    currentOption = OptionScreenOption.BACKSETTINGS;
                }
                else if (currentOption == OptionScreenOption.BACKSETTINGS)
                {
                    // On non-mobile systems ORIENTATION is hidden, so up from BACKSETTINGS skips
                    // to CURSOR.
                    if (orientationObject.activeSelf)
                    {
                        currentOption = OptionScreenOption.ORIENTATION;
                    }
                    else
                    {
                        currentOption = OptionScreenOption.CURSOR;
                    }
                }
                else if (currentOption == OptionScreenOption.BACKGROUND)
                {
                    currentOption = OptionScreenOption.BACKGRAPHICS;
                }
                else if (currentOption == OptionScreenOption.MUSICVOLUME)
                {
                    currentOption = OptionScreenOption.BACKSOUND;
                }
                else if (currentOption == OptionScreenOption.CLEARDATA)
                {
                    currentOption = OptionScreenOption.BACKDATA;
                }
                else if (currentOption == OptionScreenOption.YESCLEAR)
                {
                    currentOption = OptionScreenOption.NOCLEAR;
                }
                else if (currentOption == OptionScreenOption.BACKCREDITS)
                {
                    //do nothing;
                }
                else if (currentOption == OptionScreenOption.LANDSCAPE)
                {
                    currentOption = OptionScreenOption.BACKORIENTATION;
                }
                else
                {
                    // This subtracts one from the enum, for example moving the highlight to the
                    // previous entry in the same submenu.
                    currentOption -= 1;
                }

                ArrowDisplay((int)currentOption);
            }
            else if (keyPressEngine.GetDirectionPress(KeyDirection.DOWN))
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchDown);
                
                if (currentOption == OptionScreenOption.BACKTOMENU)
                {
                    currentOption = OptionScreenOption.SETTINGS;
                }
                else if (currentOption == OptionScreenOption.CURSOR && !orientationObject.activeSelf)
                {
                    currentOption = OptionScreenOption.BACKSETTINGS;
                }
                else if (currentOption == OptionScreenOption.ORIENTATION)
                {
                    currentOption = OptionScreenOption.BACKSETTINGS;
                }
                else if (currentOption == OptionScreenOption.BACKSETTINGS)
                {
                    currentOption = OptionScreenOption.BACKBUTTON;
                }
                else if (currentOption == OptionScreenOption.BACKGRAPHICS)
                {
                    currentOption = OptionScreenOption.BACKGROUND;
                }
                else if (currentOption == OptionScreenOption.BACKSOUND)
                {
                    currentOption = OptionScreenOption.MUSICVOLUME;
                }
                else if (currentOption == OptionScreenOption.BACKDATA)
                {
                    currentOption = OptionScreenOption.CLEARDATA;
                }
                else if (currentOption == OptionScreenOption.NOCLEAR)
                {
                    currentOption = OptionScreenOption.YESCLEAR;
                }
                else if (currentOption == OptionScreenOption.BACKCREDITS)
                {
                    //do nothing
                }
                else if (currentOption == OptionScreenOption.BACKORIENTATION)
                {
                    currentOption = OptionScreenOption.LANDSCAPE;
                }
                else
                {
                    // This adds one to the enum, moving to the next consecutive entry. The wrap
                    // cases above keep it from running into another submenu's entries.
                    currentOption += 1;
                }

                ArrowDisplay((int)currentOption);
            }
        }
    }

    /// <summary>
    /// Moves the highlight with a sound. Nothing happens when the option is already highlighted, so
    /// the sound plays only on a real change.
    /// </summary>
    public void OptionSelect(OptionScreenOption optionIn)
    {
        if (currentOption != optionIn)
        {
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchUp);
            currentOption = optionIn;
            ArrowDisplay((int)optionIn);
        }
    }

    /// <summary>
    /// Same as OptionSelect but silent, since a tap is followed at once by OptionAccept, which
    /// plays its own sound.
    /// </summary>
    public void OptionSelectTouch(OptionScreenOption optionIn)
    {
        if (currentOption != optionIn)
        {
            currentOption = optionIn;
            ArrowDisplay((int)optionIn);
        }
    }

    /// <summary>
    /// Shows only the arrow at index arrowNum. An index outside the list hides every arrow.
    /// </summary>
    void ArrowDisplay(int arrowNum)
    {
        for (int i = 0; i < arrowsList.Count; i++)
        {
            if (i == arrowNum)
            {
                arrowsList[i].SetActive(true);
            }
            else
            {
                arrowsList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Carries out an entry. Branches that change currentOption do so before the final
    /// ArrowDisplay, so the arrow always ends on the new highlight. Toggle branches play the exit
    /// sound when turning a flag off and the start sound when turning it on, judged from the value
    /// before the flip.
    /// </summary>
    public void OptionAccept(OptionScreenOption optionIn)
    {
        if (optionIn == OptionScreenOption.BACKTOMENU)
        {
            mainMenu.BackToMenuFromOptions();
        }
        else if (optionIn == OptionScreenOption.SETTINGS)
        {
            // currentOption is recorded before it is replaced by the back entry. On a tap,
            // OptionSelectTouch has already set it to the tapped entry, so the recorded value is
            // correct on both input paths.
            lastOption = currentOption;
            DisplaySuboption(OptionSuboption.SETTINGS);
            currentOption = OptionScreenOption.BACKSETTINGS;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.GRAPHICS)
        {
            lastOption = currentOption;
            DisplaySuboption(OptionSuboption.GRAPHICS);
            currentOption = OptionScreenOption.BACKGRAPHICS;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.SOUND)
        {
            lastOption = currentOption;
            DisplaySuboption(OptionSuboption.SOUND);
            currentOption = OptionScreenOption.BACKSOUND;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.DATA)
        {
            lastOption = currentOption;
            DisplaySuboption(OptionSuboption.DATA);
            currentOption = OptionScreenOption.BACKDATA;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.CREDITS)
        {
            lastOption = currentOption;
            DisplaySuboption(OptionSuboption.CREDITS);
            currentOption = OptionScreenOption.BACKCREDITS;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.BACKSETTINGS)
        {
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.VIRTUALKEYBOARD)
        {
            // This flips the stored flag only. The highlight and submenu stay unchanged.
            if (mainMenu.gameGrid.gameOptions.gameData.settingsVirtualKeyboard)
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            }
            else
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            }

            mainMenu.gameGrid.gameOptions.gameData.settingsVirtualKeyboard = !mainMenu.gameGrid.gameOptions.gameData.settingsVirtualKeyboard;
        }
        else if (optionIn == OptionScreenOption.VIRTUALSIZE)
        {
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            // currentOption is left on VIRTUALSIZE. While VIRTUALPOS is shown, KeyCheck ignores
            // keys until AcceptSize or EscReceived switches back to SETTINGS.
            DisplaySuboption(OptionSuboption.VIRTUALPOS);
        }
        else if (optionIn == OptionScreenOption.BACKBUTTON)
        {
            if (mainMenu.gameGrid.gameOptions.gameData.settingsBackButton)
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            }
            else
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            }

            // The back button's visibility follows the value the flag is about to take: it is
            // shown when turning on and hidden when turning off.
            if (mainMenu.gameGrid.gameOptions.gameData.settingsBackButton)
            {
                backButton.SetActive(false);
            }
            else
            {
                backButton.SetActive(true);
            }

            mainMenu.gameGrid.gameOptions.gameData.settingsBackButton = !mainMenu.gameGrid.gameOptions.gameData.settingsBackButton;
        }
        else if (optionIn == OptionScreenOption.CURSOR)
        {
            if(mainMenu.gameGrid.gameOptions.gameData.settingsMouseCursor)
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            }
            else
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            }
            
            mainMenu.gameGrid.gameOptions.gameData.settingsMouseCursor = !mainMenu.gameGrid.gameOptions.gameData.settingsMouseCursor;
            // This is called after the flip, so the cursor matches the new value.
            mainMenu.gameGrid.mouseCursor.SetMouseVisibility(mainMenu.gameGrid.gameOptions.gameData.settingsMouseCursor);
        }
        else if (optionIn == OptionScreenOption.ORIENTATION)
        {
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            // lastOption is not touched here, so leaving settings later still returns to the
            // main-list SETTINGS entry.
            DisplaySuboption(OptionSuboption.ORIENTATION);
            currentOption = OptionScreenOption.BACKORIENTATION;
        }
        else if (optionIn == OptionScreenOption.BACKGROUND)
        {
            if (mainMenu.gameGrid.gameOptions.gameData.graphicsBackground)
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            }
            else
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            }

            mainMenu.gameGrid.gameOptions.gameData.graphicsBackground = !mainMenu.gameGrid.gameOptions.gameData.graphicsBackground;

            // This is called after the flag has flipped.
            mainMenu.SwitchCameraForOptions();
        }
        else if (optionIn == OptionScreenOption.SCREENSHAKE)
        {
            if (mainMenu.gameGrid.gameOptions.gameData.graphicsScreenShake)
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            }
            else
            {
                mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            }

            mainMenu.gameGrid.gameOptions.gameData.graphicsScreenShake = !mainMenu.gameGrid.gameOptions.gameData.graphicsScreenShake;
        }
        else if (optionIn == OptionScreenOption.BACKGRAPHICS)
        {
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.BACKSOUND)
        {
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.CLEARDATA)
        {
            DisplaySuboption(OptionSuboption.CLEAR);
            // The confirmation opens with NOCLEAR highlighted, so a second confirm press backs out
            // instead of wiping.
            currentOption = OptionScreenOption.NOCLEAR;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        }
        else if (optionIn == OptionScreenOption.BACKDATA)
        {
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.YESCLEAR)
        {
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.GameEnd);
            // Saves are deleted at once, before the delay. RESETTING then blocks KeyCheck and Esc
            // until the scene reloads.
            SaveData.DeleteAllSaves();
            DisplaySuboption(OptionSuboption.RESETTING);
            // The coroutine is started by name, so the string must match the ResetGame method.
            StartCoroutine("ResetGame");
        }
        else if (optionIn == OptionScreenOption.NOCLEAR)
        {
            DisplaySuboption(OptionSuboption.DATA);
            // This returns to the data submenu, not the main list, with CLEARDATA highlighted
            // again. lastOption keeps the main-list DATA entry for the later back step.
            currentOption = OptionScreenOption.CLEARDATA;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.BACKCREDITS)
        {
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.BACKORIENTATION)
        {
            DisplaySuboption(OptionSuboption.SETTINGS);
            // Orientation is nested inside settings, so the back step returns there with
            // ORIENTATION highlighted instead of restoring lastOption.
            currentOption = OptionScreenOption.ORIENTATION;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (optionIn == OptionScreenOption.LANDSCAPE)
        {
            // The choice is stored in gameData before SetScreenOrientation is called. The
            // highlight stays on the chosen row.
            mainMenu.gameGrid.gameOptions.gameData.screenOrientation = CustomScreenOrientation.Landscape;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            mobileSettings.SetScreenOrientation();
        }
        else if (optionIn == OptionScreenOption.LANDSCAPEREVERSE)
        {
            mainMenu.gameGrid.gameOptions.gameData.screenOrientation = CustomScreenOrientation.LandscapeReverse;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            mobileSettings.SetScreenOrientation();
        }
        else if (optionIn == OptionScreenOption.PORTRAIT)
        {
            mainMenu.gameGrid.gameOptions.gameData.screenOrientation = CustomScreenOrientation.Portrait;
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
            mobileSettings.SetScreenOrientation();
        }

        ArrowDisplay((int)currentOption);
    }

    /// <summary>
    /// Activates only subMenusList[(int)suboptionIn] and deactivates the rest. It then records the
    /// suboption, which KeyCheck and EscReceived use to decide what input means.
    /// </summary>
    public void DisplaySuboption(OptionSuboption suboptionIn)
    {
        for (int i = 0; i < subMenusList.Count; i++)
        {
            if (i == (int)suboptionIn)
            {
                subMenusList[i].SetActive(true);
            }
            else
            {
                subMenusList[i].SetActive(false);
            }
        }

        currentSuboption = suboptionIn;
    }

    /// <summary>
    /// Handles the escape/back action according to the visible submenu.
    /// </summary>
    public void EscReceived()
    {
        if (currentSuboption == OptionSuboption.MAIN)
        {
            OptionAccept(OptionScreenOption.BACKTOMENU);
        }
        else if (currentSuboption == OptionSuboption.RESETTING)
        {
        }
        else if (currentSuboption == OptionSuboption.VIRTUALPOS)
        {
            // Esc here leaves keyboard placement for the settings submenu. Any position already
            // stored by EndPositionPhase stays saved.
            mainMenu.gameGrid.keyPressEngine.SetVirtualKeyboard(false);
            DisplaySuboption(OptionSuboption.SETTINGS);
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
        else if (currentSuboption == OptionSuboption.ORIENTATION)
        {
            DisplaySuboption(OptionSuboption.SETTINGS);
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
            currentOption = OptionScreenOption.ORIENTATION;
            ArrowDisplay((int)currentOption);
        }
        else
        {
            // This also covers the CLEAR confirmation, so Esc there goes straight back to the main
            // list rather than to the data submenu.
            DisplaySuboption(OptionSuboption.MAIN);
            currentOption = lastOption;
            ArrowDisplay((int)currentOption);
            mainMenu.gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
        }
    }

    IEnumerator ResetGame()
    {
        // The wait uses WaitForSeconds, so it counts scaled game time.
        yield return new WaitForSeconds(3);
        // Reloading the current scene rebuilds every object in it, which also resets this menu's
        // state.
        Application.LoadLevel(Application.loadedLevelName);
    }
}
