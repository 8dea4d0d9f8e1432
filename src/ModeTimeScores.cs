using System;

/// <summary>
/// One game mode's best survival times in seconds, indexed by Difficulty.
/// </summary>
[Serializable]
public class ModeTimeScores
{
	public double[] bestTime;
	public string[] levelReached;
	public string[] frequency;
	public DateTime[] dateTime;

	public ModeTimeScores()
	{
		int count = Enum.GetNames(typeof(Difficulty)).Length;
		bestTime = new double[count];
		levelReached = new string[count];
		frequency = new string[count];
		dateTime = new DateTime[count];
	}
}
