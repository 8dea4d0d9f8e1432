/*
 * One serializable palette entry of background and sprite colours.
 */
using UnityEngine;
using System;

[Serializable]
public class Color2DArray
{
    public Color[] bgColor = new Color[4];
    public Color[] spriteColor = new Color[2];
}
