using System;
using System.Collections.Generic;

/// <summary>
/// Best scores for each game mode, indexed by GameModes.
/// </summary>
[Serializable]
public class ScoreSavedData
{
	public List<ModeScores> modeScores = new List<ModeScores>();
}
