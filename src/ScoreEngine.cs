using UnityEngine;

/// <summary>
/// Holds the score and colours its two camera labels, as ChainEngine does the chain's.
/// </summary>
public class ScoreEngine : MonoBehaviour {

	public ColorMap colorMap;
	public int colorMapNumber;
	public TextMesh scoreCam1;
	public TextMesh scoreCam2;
	public ulong currentScore;

	public void SetScoreColor(){
		scoreCam1.renderer.material.SetColor("_Color", colorMap.GetColor(1,colorMapNumber));
		scoreCam2.renderer.material.SetColor("_Color", colorMap.GetColor(2,colorMapNumber));
	}
}
