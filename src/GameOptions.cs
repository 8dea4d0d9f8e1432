using UnityEngine;

public class GameOptions : MonoBehaviour
{
	public GameData gameData = new GameData();
	public GameSystems gameSystem;
	// Indexes GameGrid.modeList; GameModes gives its values.
	public int gameMode;
}
