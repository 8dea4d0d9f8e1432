/*
 * Fades the alpha of a list of UI Text elements between two bounds each frame, with the same UP,
 * DOWN and UPDOWN modes as the text-mesh version. The texts are reset to opaque when the component
 * is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorCyclerAlphaUI : MonoBehaviour {
	public List<Text> textList;
	public float colorRate;
	public float colorAlphaMin;
	public float colorAlphaMax;
    public ColorCyclerType cyclerType;
	
    /// <summary>
    /// Stopping existing coroutines first leaves a single loop after re-enabling.
    /// </summary>
    void OnEnable(){
        StopAllCoroutines();
        ColorCycle();
    }

    /// <summary>
    /// Restores full opacity, so a disabled cycler leaves no text half-faded.
    /// </summary>
    void OnDisable(){
        ResetAlpha();
        StopAllCoroutines();
    }

	void ColorCycle(){
		StartCoroutine(ColorCycleCoroutine());
	}

	public IEnumerator ColorCycleCoroutine(){
        float alphascale = colorAlphaMin;
        while(true){
            // Example in UP with rate 0.5, min 0.2 and max 1: alpha climbs about 0.5 per second
            // and jumps back to 0.2 after about 1.6 seconds.
            if (cyclerType == ColorCyclerType.UP){
                alphascale += colorRate*Time.deltaTime;
                if (alphascale > colorAlphaMax){
                    alphascale = colorAlphaMin;
                }
            }
            else if (cyclerType == ColorCyclerType.DOWN){
                alphascale -= colorRate*Time.deltaTime;
                if (alphascale < colorAlphaMin){
                    alphascale = colorAlphaMax;
                }
            }
            else if (cyclerType == ColorCyclerType.UPDOWN){
                // UPDOWN uses game time rather than the local value, so its phase does not restart
                // on enable.
                alphascale = colorAlphaMin + (colorAlphaMax-colorAlphaMin)*(Mathf.Sin(Time.time*colorRate)+1)/2;
            }

			for (int i = 0; i < textList.Count; i++){
				textList[i].color = new Color(textList[i].color.r,textList[i].color.g,textList[i].color.b,alphascale);
			}
    		yield return null;
        }
	}

    public void ResetAlpha(){
        for (int i = 0; i < textList.Count; i++){
            textList[i].color = new Color(textList[i].color.r,textList[i].color.g,textList[i].color.b, 1);
        }
    }
}
