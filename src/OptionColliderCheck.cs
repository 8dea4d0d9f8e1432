/*
 * Turns a tap on an option into moving the silent highlight to it and then accepting it, as if
 * confirmed.
 */
using UnityEngine;

public class OptionColliderCheck : MonoBehaviour  
{
    public OptionsEngine optionsEngine;
    public OptionScreenOption optionScreenOption;

    void OnTouchDown()
    {
        optionsEngine.OptionSelectTouch(optionScreenOption);
        optionsEngine.OptionAccept(optionScreenOption);
    }
}
