// Stand-in for the Google Play achievements service (not rebuilt here): it records what is unlocked,
// each achievement once.
using System.Collections.Generic;

public static class GooglePlayManager
{
	public static List<string> unlockedAchievements = new List<string>();

	public static void UnlockAchievement(string achievementName)
	{
		if (!unlockedAchievements.Contains(achievementName))
		{
			unlockedAchievements.Add(achievementName);
		}
	}
}
