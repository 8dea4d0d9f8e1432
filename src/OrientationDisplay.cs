/*
 * Each frame, colours the label of the stored screen orientation with onColor and the other two
 * with offColor. A tap that changes the setting is therefore reflected on the next frame.
 */
using UnityEngine;

public class OrientationDisplay : MonoBehaviour
{
    public GameGrid gameGrid;
    public TextMesh landscapeText;
    public TextMesh landscapeReverseText;
    public TextMesh portraitText;
    public Color onColor;
    public Color offColor;
	
	void Update ()
    {
        // A value other than these three leaves all colours as last set.
        if (gameGrid.gameOptions.gameData.screenOrientation == CustomScreenOrientation.Landscape)
        {
            landscapeText.color = onColor;
            landscapeReverseText.color = offColor;
            portraitText.color = offColor;
        }
        else if (gameGrid.gameOptions.gameData.screenOrientation == CustomScreenOrientation.LandscapeReverse)
        {
            landscapeText.color = offColor;
            landscapeReverseText.color = onColor;
            portraitText.color = offColor;
        }
        else if (gameGrid.gameOptions.gameData.screenOrientation == CustomScreenOrientation.Portrait)
        {
            landscapeText.color = offColor;
            landscapeReverseText.color = offColor;
            portraitText.color = onColor;
        }
	}
}
