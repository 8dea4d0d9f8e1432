/*
 * Top-level game states, implicitly numbered 0 to 3 in declared order.
 */
using UnityEngine;

public enum GameState { MainMenu, StartScreen, Running, Paused }
