/*
 * Checks how Builder turns stage data into modes. ImportXML reads each importer type from an XML
 * file. The private ParseLevelStrings and ParsePatternStrings split comma lists into numbers,
 * directions and path chains. BuildModes then places stages, levels and patterns by mode. Private
 * steps run through reflection with their real exceptions unwrapped, and the last test pins down
 * the exception each kind of bad input throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageDataTests : HostReset
{
	static string Write(string name, string xml)
	{
		// All files share one temp folder and are named by importer, so a later Write with the
		// same name overwrites the earlier file.
		string dir = Path.Combine(Path.GetTempPath(), "StageDataTests");
		Directory.CreateDirectory(dir);
		string path = Path.Combine(dir, name + ".xml");
		File.WriteAllText(path, xml);
		return path;
	}

	// Builder's private steps, as BuildGameFromXML runs them.
	static object Run(string method, params object[] args)
	{
		Builder builder = new GameObject("builder").AddComponent<Builder>();
		try
		{
			// Only non-public instance methods are looked up. Invoke wraps whatever the method
			// throws in TargetInvocationException, so the inner exception is rethrown for
			// Assert.Throws to match.
			return typeof(Builder).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(builder, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	static PatternImporter Patterns(string sprites, string dirs, string lengths)
	{
		PatternImporter importer = new PatternImporter();
		// One pattern for mode 1 holding the three raw strings, which stay unparsed until
		// ParsePatternStrings runs.
		importer.patternList.Add(new Pattern { modeNumber = 1, spriteTypeString = sprites, pathChainDirectionsString = dirs, pathChainLengthsString = lengths });
		return importer;
	}

	[Fact]
	public void ImportXmlReadsStagesLevelsAndPatternsWithEveryField()
	{
		Stage s = Builder.ImportXML<StageImporter>(Write("Stages", "<StageImporter><Stages><stage><modeNum>1</modeNum><stageNum>2</stageNum>"
			+ "<difficulty>HARD</difficulty><unlimitedLives>true</unlimitedLives><altPatternDecider>true</altPatternDecider><survival>true</survival>"
			+ "<startingTime>1.5</startingTime><startingBeats>8</startingBeats><startingLevel>1</startingLevel><stageColor>3</stageColor>"
			+ "<stageTimed>true</stageTimed><stageDuration>90.25</stageDuration><songNumber>4</songNumber><songRandomStart>true</songRandomStart>"
			+ "<songSkipIntro>true</songSkipIntro><unlocked>true</unlocked><cleared>true</cleared><perfect>true</perfect>"
			+ "<levelList><Level><levelBPM>99</levelBPM></Level></levelList></stage><stage /></Stages></StageImporter>")).stageList[0];
		// Assert.Equal on object arrays compares boxed values, so each expected value's type must
		// match its field: stageDuration is compared as the double 90.25, startingTime as the
		// float 1.5f.
		Assert.Equal(new object[] { 1, 2, Difficulty.HARD, true, true, true, 1.5f, 8, 1, 3, true, 90.25, 4, true, true, true, true, true, 99f },
			new object[] { s.modeNum, s.stageNum, s.difficulty, s.unlimitedLives, s.altPatternDecider, s.survival, s.startingTime, s.startingBeats,
				s.startingLevel, s.stageColor, s.stageTimed, s.stageDuration, s.songNumber, s.songRandomStart, s.songSkipIntro, s.unlocked,
				s.cleared, s.perfect, s.levelList[0].levelBPM });

		Level l = Builder.ImportXML<LevelImporter>(Write("Levels", "<LevelImporter><Levels><level><levelModeNum>1</levelModeNum>"
			+ "<levelStageNum>2</levelStageNum><levelPatternsString>3,1</levelPatternsString><levelBPM>128</levelBPM><resetTime>0.5</resetTime>"
			+ "<patternTimeMultiplier>0.75</patternTimeMultiplier><levelSpeedMultiplier>1.25</levelSpeedMultiplier>"
			+ "<beatBouncerScale>1.1</beatBouncerScale></level></Levels></LevelImporter>")).levelList[0];
		Assert.Equal(new object[] { 1, 2, "3,1", 128f, 0.5f, 0.75f, 1.25f, 1.1f },
			new object[] { l.levelModeNum, l.levelStageNum, l.levelPatternsString, l.levelBPM, l.resetTime, l.patternTimeMultiplier, l.levelSpeedMultiplier, l.beatBouncerScale });

		Pattern p = Builder.ImportXML<PatternImporter>(Write("Patterns", "<PatternImporter><Patterns><pattern><modeNumber>1</modeNumber>"
			+ "<spriteTypeString>1,3</spriteTypeString><pathChainDirectionsString>UP,LEFT</pathChainDirectionsString>"
			+ "<pathChainLengthsString>2,3</pathChainLengthsString></pattern></Patterns></PatternImporter>")).patternList[0];
		Assert.Equal(new object[] { 1, "1,3", "UP,LEFT", "2,3" },
			new object[] { p.modeNumber, p.spriteTypeString, p.pathChainDirectionsString, p.pathChainLengthsString });
	}

	[Fact]
	public void ParsingSplitsStringsAndBuildModesPlacesEachEntry()
	{
		LevelImporter levels = new LevelImporter();
		levels.levelList.Add(new Level { levelModeNum = 1, levelStageNum = 0, levelPatternsString = "3,1,2" });
		levels.levelList.Add(new Level());
		// A level whose string was never set comes out with an empty list, not an error.
		Run("ParseLevelStrings", levels);
		Assert.Equal(new List<int> { 3, 1, 2 }, levels.levelList[0].levelPatterns);
		Assert.Empty(levels.levelList[1].levelPatterns);

		// Directions parse by name or number, so "UP" and "3" give UP and RIGHT. Each direction
		// pairs with the length at the same position, giving chains of 2 UP and 4 RIGHT.
		PatternImporter patterns = Patterns("1,3,2", "UP,3", "2,4");
		Run("ParsePatternStrings", patterns);
		Pattern p = patterns.patternList[0];
		Assert.Equal(new List<int> { 1, 3, 2 }, p.spriteType);
		Assert.Equal(new object[] { 2, Direction.UP, 4, Direction.RIGHT },
			new object[] { p.pathChain[0].length, p.pathChain[0].direction, p.pathChain[1].length, p.pathChain[1].direction });

		StageImporter stages = new StageImporter();
		stages.stageList.Add(new Stage { modeNum = 1, stageNum = 7 });
		stages.stageList.Add(new Stage { modeNum = 0 });
		// Drops the blank level so only the mode 1, stage 0 level is placed.
		levels.levelList.RemoveAt(1);
		// Two stages with modeNum 0 and 1 give two modes. The level with levelStageNum 0 lands in
		// mode 1's first stage even though that stage's stageNum is 7, and the pattern with
		// modeNumber 1 lands in mode 1.
		List<Mode> modes = (List<Mode>)Run("BuildModes", stages, levels, patterns);
		Assert.Equal(2, modes.Count);
		Assert.Equal(7, modes[1].stageList[0].stageNum);
		Assert.Single(modes[0].stageList);
		// A blank level first, then the imported one.
		Assert.Same(levels.levelList[0], modes[1].stageList[0].levelList[1]);
		Assert.Same(p, Assert.Single(modes[1].patternList));
	}

	[Fact]
	public void BadDataAndHiddenResourcesFailAsBuilderSays()
	{
		// A trailing comma leaves an empty number to parse, which throws FormatException.
		Assert.Throws<FormatException>(() => Run("ParsePatternStrings", Patterns("1,2,", null, null)));
		// Direction names are case-sensitive, so "up" throws ArgumentException.
		Assert.Throws<ArgumentException>(() => Run("ParsePatternStrings", Patterns("1", "up", "1")));
		// More directions than lengths runs past the length list. More lengths than directions are
		// ignored, because the chain follows the directions.
		Assert.Throws<IndexOutOfRangeException>(() => Run("ParsePatternStrings", Patterns("1", "UP,DOWN", "1")));
		PatternImporter extraLengths = Patterns("1", "UP", "1,2");
		Run("ParsePatternStrings", extraLengths);
		Assert.Single(extraLengths.patternList[0].pathChain);

		// The file is written, but a path with an extra extension is requested, and that path does
		// not exist.
		Assert.Throws<FileNotFoundException>(() => Builder.ImportXML<StageImporter>(Write("Stages", "<StageImporter />") + ".none"));
		// Resources.folder is static, so it points at the test folder only inside try and is
		// restored in finally for later tests.
		string folder = Resources.folder;
		Resources.folder = Path.Combine(Path.GetTempPath(), "StageDataTests");
		try
		{
			Assert.Throws<NotSupportedException>(() => new GameObject("b").AddComponent<Builder>().BuildGameFromXML());
		}
		finally
		{
			Resources.folder = folder;
		}
	}
}
