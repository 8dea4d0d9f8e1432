using UnityEngine;

/// <summary>
/// Reads the buttons and directions under their enum names. A press counts for the whole frame, for
/// every script that asks; a virtual direction press counts in the frame after it is made.
/// </summary>
public class KeyPressEngine : MonoBehaviour
{
    public static KeyPressEngine instance;
    public OptionsEngine optionsEngine;
    public GameObject onScreenKeyboard;
    static readonly string[] buttonNames = { "Confirm", "Cancel", "Start", "Esc", "Select" };
    static readonly string[] directionNames = { "Up", "Down", "Left", "Right" };
    // The frame of each direction's latest virtual press, and of the one before it, so a press is
    // still reported in the frame after it even when that frame makes another.
    int[] virtualPressFrame = { -2, -2, -2, -2 };
    int[] earlierPressFrame = { -2, -2, -2, -2 };

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (GetButtonPress(KeyButton.ESC))
        {
            EscPressFunction();
        }
    }

    public bool GetButtonPress(KeyButton button)
    {
        return Input.GetButtonDown(buttonNames[(int)button]);
    }

    public bool GetDirectionPress(KeyDirection direction)
    {
        int d = (int)direction;
        return Input.GetButtonDown(directionNames[d]) || virtualPressFrame[d] == Time.frameCount - 1 || earlierPressFrame[d] == Time.frameCount - 1;
    }

    public void VirtualDirectionPress(KeyDirection direction)
    {
        int d = (int)direction;
        if (virtualPressFrame[d] != Time.frameCount)
        {
            earlierPressFrame[d] = virtualPressFrame[d];
            virtualPressFrame[d] = Time.frameCount;
        }
    }

    public void EscPressFunction()
    {
        if (optionsEngine.gameObject.activeInHierarchy)
        {
            optionsEngine.EscReceived();
        }
    }

    public void SetVirtualKeyboard(bool visible)
    {
        onScreenKeyboard.SetActive(visible);
    }
}
