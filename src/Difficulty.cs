/// <summary>
/// Menu screens such as options and scoreboards share one sequence from 0 to 27 with the play
/// modes, so a larger value does not always mean a harder mode.
/// </summary>
public enum Difficulty {
	OPTIONS = 0,
	SCOREBOARD = 1,
	SCOREBOARDDAILY = 2,
	TUTORIAL = 3,
	BEGINNER = 4,
	SURVIVAL1 = 5,
	HYPER1 = 6,
	NORMAL = 7,
	SURVIVAL2 = 8,
	HYPER2 = 9,
	ADVANCED = 10,
	SURVIVAL3 = 11,
	HYPER3 = 12,
	HARD = 13,
	SURVIVAL4 = 14,
	HYPER4 = 15,
	EXPERT = 16,
	SURVIVAL5 = 17,
	HYPER5 = 18,
	MASTER = 19,
	SOUNDTEST = 20,
	SURVIVAL6 = 21,
	HYPER6 = 22,
	UNLIMITED = 23,
	UNZEN = 24,
	ZEN = 25,
	THEATER = 26,
	HYPERTHEATER = 27
}
