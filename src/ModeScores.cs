using System;

/// <summary>
/// One game mode's best scores, indexed by Difficulty.
/// </summary>
[Serializable]
public class ModeScores
{
	public ulong[] bestScore;
	public string[] levelReached;
	public string[] frequency;
	public DateTime[] dateTime;

	public ModeScores()
	{
		int count = Enum.GetNames(typeof(Difficulty)).Length;
		bestScore = new ulong[count];
		levelReached = new string[count];
		frequency = new string[count];
		dateTime = new DateTime[count];
	}
}
