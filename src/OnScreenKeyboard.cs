using UnityEngine;

public class OnScreenKeyboard : MonoBehaviour
{
    public GameOptions gameOptions;
    public GameObject onScreenKeyboardButtons;
    // One scale for each OnScreenKeyboardSize, in the enum's order.
    public float[] sizeScales = { 0.75f, 1f, 1.25f };

    public void UpdateSize()
    {
        float scale = sizeScales[(int)gameOptions.gameData.settingsVirtualSize];
        onScreenKeyboardButtons.transform.localScale = new Vector3(scale, scale, 1f);
    }
}
