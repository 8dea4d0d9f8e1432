/*
 * Passes a touch on this collider to EndlessMenu as its configured button.
 */
using UnityEngine;

public class EndlessMenuColliders : MonoBehaviour
{
	public EndlessMenu endlessMenu;
	public EndlessMenuButtons endlessMenuButton;

	void OnTouchDown()
	{
		endlessMenu.ButtonPress(this.endlessMenuButton);
	}
}
