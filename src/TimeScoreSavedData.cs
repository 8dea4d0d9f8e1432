using System;
using System.Collections.Generic;

/// <summary>
/// Best survival times for each game mode, indexed by GameModes.
/// </summary>
[Serializable]
public class TimeScoreSavedData
{
	public List<ModeTimeScores> modeTimeScores = new List<ModeTimeScores>();
}
