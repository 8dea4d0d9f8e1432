/*
 * Shows one camera mask and its outline at a time by index and recolors the outlines. Awake caches
 * outline SpriteRenderers, which SetMaskOutlineColor iterates, so it must run first.
 */
using UnityEngine;

public class CameraMaskSelector : MonoBehaviour {
	public GameObject[] masks;
    public GameObject[] maskOutlines;
    public SpriteRenderer[] maskOutlineSprites;
    public GameObject maskMover;
    public GameObject maskOutlineMover;
    public int currentMask;

    void Awake() {
        // Sized from maskOutlines, replacing any array set in the inspector.
        maskOutlineSprites = new SpriteRenderer[maskOutlines.Length];
        for (int i = 0; i < maskOutlines.Length; i++) {
            maskOutlineSprites[i] = maskOutlines[i].GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// An out-of-range index hides every mask and outline; both arrays are matched by position.
    /// </summary>
    public void changeMask(int newMaskNum) {
        currentMask = newMaskNum;

        for (int i = 0; i < masks.Length; i++) {
			if (i == newMaskNum) {
				masks[i].SetActive(true);
			}else{
				masks[i].SetActive(false);
			}
		}
        for (int i = 0; i < maskOutlines.Length; i++)
        {
            if (i == newMaskNum) {
                maskOutlines[i].SetActive(true);
            } else {
                maskOutlines[i].SetActive(false);

            }
        }
    }

    public void SetMaskOutlineColor(Color colorIn) {
        // Outline sprites
        foreach (SpriteRenderer s in maskOutlineSprites) {
            s.color = colorIn;
            // Outline sprites' child sprites
            foreach (Transform t in s.transform) {
                // Only direct children are recolored, and each is cast to SpriteRenderer.
                SpriteRenderer sdel = (SpriteRenderer)t.renderer;
                sdel.color = colorIn;
            }
        }
    }
}
