using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Colours the glow sprites from the palette of one camera side.
/// </summary>
public class GlowColorer : MonoBehaviour {

	public ColorMap colorMap;
	public int colorMapNumber;
	public List<SpriteRenderer> glowSprites = new List<SpriteRenderer>();

	public void SetGlowColors(int camNumber){
		for (int i = 0; i < glowSprites.Count; i++){
			glowSprites[i].color = colorMap.GetColor(camNumber, colorMapNumber);
		}
	}
}
