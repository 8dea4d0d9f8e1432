/*
 * Runs the virtual-keyboard setup screen in two phases: first the player drags the keyboard into
 * place, then picks its size. OnEnable loads the saved position, shows the keyboard and starts the
 * position phase. Each Update moves the keyboard buttons to the finger while a touch is held. The
 * first release after a touch stores the position in gameData and switches to the size phase.
 * After that, IncreaseSize and DecreaseSize, which are driven by the size colliders, cycle the
 * stored size, and AcceptSize or a confirm press hands control back to OptionsEngine's settings
 * submenu.
 */
using UnityEngine;

public class OnScreenKeyboardPositioner : MonoBehaviour
{
    public GameGrid gameGrid;
    public OptionsEngine optionsEngine;
    public OnScreenKeyboard onScreenKeyboard;
    /// <summary>
    /// Set in OnEnable and cleared at the end of the first Update, so input is ignored for exactly
    /// one frame.
    /// </summary>
    public bool startFrame;
    /// <summary>
    /// Becomes true only when a touch begins during the position phase, so releasing a touch that
    /// started earlier cannot end the phase.
    /// </summary>
    public bool clicked;
    /// <summary>
    /// Holds the keyboard offset from the camera, with z kept at 0. It is applied every frame of
    /// the position phase.
    /// </summary>
    public Vector3 currentPosition;
    public bool positionPhase;
    public GameObject setPosMessage;
    public GameObject setSizeMessage;

    void OnEnable()
    {
        startFrame = true;
        positionPhase = true;
        setPosMessage.SetActive(true);
        setSizeMessage.SetActive(false);
        clicked = false;
        // Starting from the saved offset means the keyboard appears where it was last placed, even
        // before any touch.
        currentPosition = new Vector3(gameGrid.gameOptions.gameData.settingsVirtualPositionX, 
                                      gameGrid.gameOptions.gameData.settingsVirtualPositionY,
                                      0f);
        onScreenKeyboard.gameObject.SetActive(true);
    }
    	
    void Update()
    {
        // On the enabling frame neither phase runs, so a touch or confirm that opened this screen
        // is not read as a drag or as accepting the size.
        if (positionPhase && !startFrame)
        {
            PositionPhase();
        }
        else if (!startFrame)
        {
            SizePhase();
        }

        if (startFrame)
        {
            startFrame = !startFrame;
        }
    }

    void PositionPhase()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The keyboard follows the finger only once a touch has begun on this screen.
                clicked = true;
            }

            if (clicked)
            {
                // Subtracting the camera position turns the world point into an offset from the
                // camera, which is then used as a local position. Zeroing z keeps the buttons on
                // the camera's plane.
                currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                currentPosition -= Camera.main.transform.position;
                currentPosition.z = 0;
            }
        }
        else if (clicked)
        {
            // The phase ends on the first frame with no touches after a tracked touch, so the
            // keyboard stays where the finger was lifted.
            EndPositionPhase();
        }

        // This runs on every position-phase frame, touched or not, so the saved or dragged offset
        // is always shown.
        onScreenKeyboard.onScreenKeyboardButtons.transform.localPosition = currentPosition;
    }

    void EndPositionPhase()
    {
        gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
        // The offset is read back from the transform, not from currentPosition, so the stored
        // value is exactly what is displayed.
        gameGrid.gameOptions.gameData.settingsVirtualPositionX = onScreenKeyboard.onScreenKeyboardButtons.transform.localPosition.x;
        gameGrid.gameOptions.gameData.settingsVirtualPositionY = onScreenKeyboard.onScreenKeyboardButtons.transform.localPosition.y;
        positionPhase = false;
        setPosMessage.SetActive(false);
        setSizeMessage.SetActive(true);
    }

    void SizePhase()
    {
        if (gameGrid.keyPressEngine.GetButtonPress(KeyButton.CONFIRM))
        {
            AcceptSize();
        }
    }

    public void IncreaseSize()
    {
        // The enum is treated as an index from 0 to count-1. For example, with three sizes, index
        // 2 plus one gives 3, which is at least 3 and so wraps to 0.
        int size = (int)gameGrid.gameOptions.gameData.settingsVirtualSize;
        size ++;

        if (size >= System.Enum.GetNames(typeof(OnScreenKeyboardSize)).Length)
        {
            size = 0;
        }

        gameGrid.gameOptions.gameData.settingsVirtualSize = (OnScreenKeyboardSize)size;
        // UpdateSize is called after the value is stored, so the keyboard is rebuilt from the new
        // setting.
        onScreenKeyboard.UpdateSize();
        gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchUp);
    }

    public void DecreaseSize()
    {
        int size = (int)gameGrid.gameOptions.gameData.settingsVirtualSize;
        size --;

        // With three sizes, index 0 minus one gives -1, which wraps to 3 - 1 = 2.
        if (size < 0)
        {
            size = System.Enum.GetNames(typeof(OnScreenKeyboardSize)).Length - 1;
        }

        gameGrid.gameOptions.gameData.settingsVirtualSize = (OnScreenKeyboardSize)size;
        onScreenKeyboard.UpdateSize();
        gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchDown);
    }

    public void AcceptSize()
    {
        // This sets OptionsEngine's current suboption to SETTINGS, which ends the VIRTUALPOS state
        // in which its KeyCheck ignores keys.
        optionsEngine.DisplaySuboption(OptionSuboption.SETTINGS);
        onScreenKeyboard.gameObject.SetActive(false);
        gameGrid.sfxEngine.PlaySFX(SFX.MainMenuStart);
    }
}
