using System;

/// <summary>
/// Each stage's unlocked, cleared and perfect flags, indexed by game mode, then stage.
/// </summary>
[Serializable]
public class StageSavedData
{
	public bool[][] unlocked;
	public bool[][] cleared;
	public bool[][] perfect;
}
