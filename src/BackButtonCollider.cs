/*
 * Touching this object runs the key engine's Esc handler.
 */
using UnityEngine;

public class BackButtonCollider : MonoBehaviour {

	public KeyPressEngine keyPressEngine;

	void OnTouchDown ( )
	{

		keyPressEngine.EscPressFunction ( );

	}

}
