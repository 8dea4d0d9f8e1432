/*
 * Uses the same cycling scheme as the grey cycler, but changes only the alpha of the listed text
 * meshes and keeps their RGB. Disabling restores full opacity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColorCyclerAlpha : MonoBehaviour {
	public List<TextMesh> textMeshList;
	public float colorRate;
	public float colorAlphaMin;
	public float colorAlphaMax;
    public ColorCyclerType cyclerType;
	
    /// <summary>
    /// Stopping existing coroutines first leaves a single loop after re-enabling, and alpha
    /// restarts at colorAlphaMin.
    /// </summary>
    void OnEnable(){
        StopAllCoroutines();
        ColorCycle();
    }

    /// <summary>
    /// Resetting alpha to 1 before stopping means a disabled cycler never leaves text partly
    /// transparent.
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
            // UP and DOWN wrap to the opposite bound on passing a limit. UPDOWN follows a sine of
            // game time; for example, min 0 and max 1 give 0.5 when the sine is 0.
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
                alphascale = colorAlphaMin + (colorAlphaMax-colorAlphaMin)*(Mathf.Sin(Time.time*colorRate)+1)/2;
            }

			for (int i = 0; i < textMeshList.Count; i++){
				// Each mesh keeps its current RGB, so colours set elsewhere survive and only alpha
				// is replaced.
				textMeshList[i].color = new Color(textMeshList[i].color.r,textMeshList[i].color.g,textMeshList[i].color.b,alphascale);
			}
    		yield return null;
        }
	}

    public void ResetAlpha(){
        for (int i = 0; i < textMeshList.Count; i++){
            textMeshList[i].color = new Color(textMeshList[i].color.r,textMeshList[i].color.g,textMeshList[i].color.b, 1);
        }
    }
}
