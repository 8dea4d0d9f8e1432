/*
 * Shows or hides the system mouse cursor as asked.
 */
using UnityEngine;

public class MouseCursor : MonoBehaviour
{
	public void SetMouseVisibility(bool visible)
	{
		Screen.showCursor = visible;
	}
}
