/*
 * Two game modes, ORIGINAL and ARCADE, implicitly numbered 0 and 1.
 */
using UnityEngine;

public enum GameModes { ORIGINAL, ARCADE }
