/*
 * Passes a tap on this collider to PauseEngine, which accepts the configured pause entry directly.
 */
using UnityEngine;

public class PauseColliderCheck : MonoBehaviour  
{
    public PauseEngine pauseEngine;
    public PauseScreenOption pauseScreenOption;
    
    void OnTouchDown()
    {
        pauseEngine.PauseOptionAccept(pauseScreenOption);
    }
}
