/*
 * Lets a touched collider change the virtual keyboard size by delegating to
 * OnScreenKeyboardPositioner. The action is chosen by the type field.
 */
using UnityEngine;

public class OnScreenKeyboardSizeCollider : MonoBehaviour
{
    public OnScreenKeyboardPositioner positioner;
    public OnScreenKeyboardSizeColliderType type;
	
	void OnTouchDown ()
    {
        AdjustSize();
    }

    void AdjustSize()
    {
        if (type == OnScreenKeyboardSizeColliderType.INCREASE)
        {
            positioner.IncreaseSize();
        }
        else if (type == OnScreenKeyboardSizeColliderType.DECREASE)
        {
            positioner.DecreaseSize();
        }
        else
        {
            positioner.AcceptSize();
        }
    }
}
