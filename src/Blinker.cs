/*
 * Switches blinkObject on and off forever while this component is enabled, keeping it on for
 * blinkOnTime and off for blinkOffTime. OnEnable resets the state and restarts the loop, so each
 * enable begins with the object shown.
 */
using UnityEngine;
using System.Collections;

public class Blinker : MonoBehaviour {

    public GameObject blinkObject;
    public float blinkOnTime;
    public float blinkOffTime;
    public bool blinkState = true;

    void OnEnable()
    {
        blinkState = false;
        StopAllCoroutines();
        StartCoroutine("Blink");
    }

    IEnumerator Blink()
    {
        while (true)
        {
            if (blinkState)
            {
                blinkObject.SetActive(false);
                blinkState = false;
                yield return new WaitForSeconds(blinkOffTime);
            }
            else
            {
                blinkObject.SetActive(true);
                blinkState = true;
                yield return new WaitForSeconds(blinkOnTime);
            }

        }
    }
}
