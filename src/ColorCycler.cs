/*
 * Animates a grey shade on every listed text mesh each frame. The shade ramps up, ramps down, or
 * oscillates between colorGrayMin and colorGrayMax.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColorCycler : MonoBehaviour {
	public List<TextMesh> textMeshList;
	public float colorRate;
	public float colorGrayMin;
	public float colorGrayMax;
    public ColorCyclerType cyclerType;
	
    /// <summary>
    /// Stopping existing coroutines first leaves only one cycling loop when the component is
    /// re-enabled. Each enable restarts the ramp at colorGrayMin.
    /// </summary>
    void OnEnable(){
        StopAllCoroutines();
        ColorCycle();
    }

	void ColorCycle(){
		StartCoroutine(ColorCycleCoroutine());
	}

	public IEnumerator ColorCycleCoroutine(){

        float grayscale = colorGrayMin;
        while(true){
            if (cyclerType == ColorCyclerType.UP){
                grayscale += colorRate*Time.deltaTime;
                // The ramp wraps: passing the maximum jumps back to the minimum, giving a
                // sawtooth. DOWN wraps the other way.
                if (grayscale > colorGrayMax){
                    grayscale = colorGrayMin;
                }
            }
            else if (cyclerType == ColorCyclerType.DOWN){
                grayscale -= colorRate*Time.deltaTime;
                if (grayscale < colorGrayMin){
                    grayscale = colorGrayMax;
                }
            }
            else if (cyclerType == ColorCyclerType.UPDOWN){
                // Maps the sine of game time into the range. With min 0.2 and max 0.8, a sine of 0
                // gives 0.5 and a sine of 1 gives 0.8. Any other cycler type leaves the shade
                // fixed at the minimum.
                grayscale = colorGrayMin + (colorGrayMax-colorGrayMin)*(Mathf.Sin(Time.time*colorRate)+1)/2;
            }

			for (int i = 0; i < textMeshList.Count; i++){
				textMeshList[i].color = new Color(grayscale,grayscale,grayscale);
			}
    		yield return null;
        }
	}
}
