/*
 * On each enable, tints spriteRenderer with colorMap entry 6 for camNumber.
 */
using UnityEngine;

public class AlertSpriteColorChanger : MonoBehaviour {

	public ColorMap colorMap;
	public SpriteRenderer spriteRenderer;
	public int camNumber;

	void OnEnable ( )
	{

		spriteRenderer.color = colorMap.GetColor ( camNumber, 6 );

	}

}
