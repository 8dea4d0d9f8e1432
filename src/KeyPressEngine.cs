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
    int[] virtualPressFrame = { -2, -2, -2, -2 };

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
        return Input.GetButtonDown(directionNames[(int)direction]) || virtualPressFrame[(int)direction] == Time.frameCount - 1;
    }

    public void VirtualDirectionPress(KeyDirection direction)
    {
        virtualPressFrame[(int)direction] = Time.frameCount;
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
