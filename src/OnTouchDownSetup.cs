/*
 * Each frame, casts a ray from every touch that began this frame and sends OnTouchDown to the
 * first object hit. This is how the collider scripts receive taps.
 */
using UnityEngine;

public class OnTouchDownSetup: MonoBehaviour
{
	void Update () 
	{
        RaycastHit hit = new RaycastHit();

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                if (Physics.Raycast(ray, out hit))
                {
                    // SendMessage targets the hit object's own scripts, so each collider reacts
                    // only to taps on itself.
                    hit.transform.gameObject.SendMessage("OnTouchDown");
                }
            }
        }
	}
}
