/*
 * Tracks the chain count, shows it as text on both cameras, fires chain animation triggers and
 * passes the count to the audio ring visualizer. SetChainColor recolours both texts from the
 * current palettes.
 */
using UnityEngine;

public class ChainEngine : MonoBehaviour {
	public GameGrid gameGrid;

	public ColorMap colorMap;
    public int colorMapNumber;

	public TextMesh chainCam1;
	public TextMesh chainCam2;

	public Animator chainAnimator;

	public int chain = 0;

	public void SetChain(int chainIn){
		chain = chainIn;
		UpdateChainText();
	}

	public void IncrementChain(){
		chain++;
		UpdateChainText();
	}

	public void ResetChain(){
		chain = 0;
		UpdateChainText();
	}

	void UpdateChainText(){
		// Clearing any pending reset trigger keeps it from firing after the increase. At zero the
		// texts keep their last value, and only the reset trigger is set.
		if (chain > 0){
			chainAnimator.ResetTrigger("ResetChain");
			chainAnimator.SetTrigger("IncreaseChain");
			chainCam1.text = chain.ToString() + " CHAIN";
			chainCam2.text = chain.ToString() + " CHAIN";
		} else {
			chainAnimator.SetTrigger("ResetChain");
		}
		gameGrid.audioRingVisualizer.UpdateChainRings(chain);
	}

    public void SetChainColor(){
        // Each text takes slot colorMapNumber from its own camera's background palette.
        chainCam1.renderer.material.SetColor("_Color", colorMap.GetColor(1,colorMapNumber));
        chainCam2.renderer.material.SetColor("_Color", colorMap.GetColor(2,colorMapNumber));
    }
}
