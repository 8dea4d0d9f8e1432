/*
 * On each enable, sets the renderer material's _Color to colorMap entry 6 for camNumber.
 */
using UnityEngine;

public class AlertTextColorChanger : MonoBehaviour {

	public ColorMap colorMap;
	public TextMesh textMesh;
	public int camNumber;

	void OnEnable ( )
	{

		GetComponent < Renderer > ( ).material.SetColor ( "_Color", colorMap.GetColor ( camNumber, 6 ) );

	}

}
