/*
 * Holds the palette table and the current selections: one background palette for each background
 * slot (1 and 2), plus two sprite colours shared by both slots. Awake starts both slots on palette
 * 0. SetBgColor copies a chosen palette into one slot and replaces the sprite colours, and other
 * components read the selections through GetColor and GetSpriteColor when recolouring.
 */
using UnityEngine;

public class ColorMap : MonoBehaviour {

    public Color[] selectedBgColor1;
    public Color[] selectedBgColor2;
    public Color selectedSpriteColor1;
    public Color selectedSpriteColor2;
    // Palette slots that BackgroundDrawer colours by: lighter and darker floor stripes, floor and
    // horizon, sky buildings, sky segments.
    public int CNTcolor0 = 0;
    public int CNTcolor1 = 1;
    public int CNTcolor2 = 2;
    public int CNTcolor3 = 3;
    public int CNTcolor4 = 4;
	/// <summary>
	/// SetBgColor indexes this table by colorCode. The copy loops run over the selected arrays'
	/// length, so each entry's bgColor must be at least that long.
	/// </summary>
	public Color2DArray[] colorArray = new Color2DArray[7]; 

	void Awake()
    {
        // Color is a struct, so these are value copies, and later edits to colorArray do not
        // change the selections.
        for (int i = 0; i < selectedBgColor1.Length; i++)
        {
            selectedBgColor1[i] = colorArray[0].bgColor[i];
        }
        for (int i = 0; i < selectedBgColor2.Length; i++)
        {
            selectedBgColor2[i] = colorArray[0].bgColor[i];
        }

        selectedSpriteColor1 = colorArray[0].spriteColor[0];
        selectedSpriteColor2 = colorArray[0].spriteColor[1];
	}
	
	void Update () {
	
	}

    /// <summary>
    /// A backgroundNumber of 1 fills slot 1, and any other value fills slot 2. The sprite colours
    /// are replaced either way, so they always follow the latest palette.
    /// </summary>
    public void SetBgColor(int backgroundNumber, int colorCode)
    {
        if (backgroundNumber == 1)
        {
            for (int i = 0; i < selectedBgColor1.Length; i++)
            {
                selectedBgColor1[i] = colorArray[colorCode].bgColor[i];
            }
        }
        else
        {
            for (int i = 0; i < selectedBgColor2.Length; i++)
            {
                selectedBgColor2[i] = colorArray[colorCode].bgColor[i];
            }
        }

        selectedSpriteColor1 = colorArray[colorCode].spriteColor[0];
        selectedSpriteColor2 = colorArray[colorCode].spriteColor[1];
    }

    public Color GetColor(int backgroundNumber, int colorNumber)
    {
        // Any value other than 1 reads slot 2.
        if (backgroundNumber == 1){
            return selectedBgColor1[colorNumber];
        } else {
            return selectedBgColor2[colorNumber];
        }
    }

    public Color GetSpriteColor(int spriteLayer)
    {
        // Layer 0 returns the first sprite colour, and any other value returns the second.
        if (spriteLayer == 0)
        {
            return selectedSpriteColor1;
        }
        else
        {
            return selectedSpriteColor2;
        }
    }

}
