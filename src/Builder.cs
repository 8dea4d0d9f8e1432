/*
 * Builds the game's mode hierarchy from the "Stages", "Levels" and "Patterns" resources, each read
 * through ResourceLoader and deserialized by Encryptor. Comma-separated strings on levels and
 * patterns are first parsed into their list fields. BuildModes then distributes stages, levels and
 * patterns into exactly two Mode objects by their mode and stage indices. ImportXML is a separate
 * static helper that deserializes any XML-serializable type straight from a file on disk.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class Builder : MonoBehaviour {

    public PatternImporter testPatternImporter;
    public StageImporter testStageImporter;
    public LevelImporter testLevelImporter;

    public List<Mode> BuildGameFromXML()
    {
        StageImporter stageImporter = Encryptor.instance.DecryptAndDeserializeXML<StageImporter>(ResourceLoader.LoadResourceToStream("Stages"));
        LevelImporter levelImporter = Encryptor.instance.DecryptAndDeserializeXML<LevelImporter>(ResourceLoader.LoadResourceToStream("Levels"));
        // Level and pattern strings must be parsed before BuildModes, which moves the objects
        // themselves into the mode lists.
        ParseLevelStrings(levelImporter);
        PatternImporter patternImporter = Encryptor.instance.DecryptAndDeserializeXML<PatternImporter>(ResourceLoader.LoadResourceToStream("Patterns"));
        ParsePatternStrings(patternImporter);

        return BuildModes(stageImporter, levelImporter, patternImporter);
    }

    private List<Mode> BuildModes(StageImporter stageImporter, LevelImporter levelImporter, PatternImporter patternImporter)
    {
        // Exactly two modes exist, so every modeNum, levelModeNum and modeNumber must be 0 or 1 or
        // indexing throws.
        List<Mode> modeListOut = new List<Mode>();
        modeListOut.Add(new Mode());
        modeListOut.Add(new Mode());

        // Create a dummy level for each stage, should be deleted later when level data is imported
        for (int i = 0; i < stageImporter.stageList.Count; i++)
        {
            // Because this placeholder is added before any real level, real levels start at index
            // 1 in each stage's levelList.
            stageImporter.stageList[i].levelList.Add(new Level());
        }

        // Move Stages into master Mode List
        for (int i = 0; i < stageImporter.stageList.Count; i++)
        {
            modeListOut[stageImporter.stageList[i].modeNum].stageList.Add(stageImporter.stageList[i]);
        }

        // Move Levels into Stages within Modes in master Mode List
        for (int i = 0; i < levelImporter.levelList.Count; i++)
        {
            // levelStageNum is the stage's position within its mode, set by the order stages
            // appear in the Stages data.
            modeListOut[levelImporter.levelList[i].levelModeNum].stageList[levelImporter.levelList[i].levelStageNum].levelList.Add(levelImporter.levelList[i]);
        }

        // Move Patterns into master Mode list
        for (int i = 0; i < patternImporter.patternList.Count; i++)
        {
            modeListOut[patternImporter.patternList[i].modeNumber].patternList.Add(patternImporter.patternList[i]);
        }

        return modeListOut;
    }

    public static T ImportXML<T>(string filename)
    {
        if (File.Exists(filename) == false)
        {
            print("No File " + filename + " Exists");
        }


        using FileStream fileStream = new FileStream(filename, FileMode.Open);
        XmlSerializer mySerializer = new XmlSerializer(typeof(T));
        T fileExtracted = (T)mySerializer.Deserialize(fileStream);
        fileStream.Close();


        return fileExtracted;
    }

    private void ParsePatternStrings(PatternImporter patternImporter)
    {

        for (int i = 0; i < patternImporter.patternList.Count; i++)
        {
            string[] strs2;
            // For example, "0,2,5" appends 0, 2 and 5. An empty or non-numeric entry, such as one
            // left by a trailing comma, makes int.Parse throw.
            strs2 = patternImporter.patternList[i].spriteTypeString.Split(',');
            for (int j = 0; j < strs2.Length; j++)
            {
                patternImporter.patternList[i].spriteType.Add(int.Parse(strs2[j]));
            }

            // A path chain is built only when both the directions string and the lengths string
            // are present.
            if (patternImporter.patternList[i].pathChainDirectionsString != null && patternImporter.patternList[i].pathChainLengthsString != null)
            {
                string[] strsDir;
                string[] strsLen;
                strsDir = patternImporter.patternList[i].pathChainDirectionsString.Split(',');
                strsLen = patternImporter.patternList[i].pathChainLengthsString.Split(',');
                if (strsDir.Length != strsLen.Length)
                {
                    print("Error: " + i + "th Pattern return non-matching DirectionString and LengthsString array lengths during Parsing of Pattern Strings");
                }

                for (int h = 0; h < strsDir.Length; h++)
                {
                    // Pairs each direction with the length at the same index, for example lengths
                    // "3,2" give chains of 3 and 2 in order. Each direction must be spelled
                    // exactly as a Direction member name.
                    PathChain tempPathChain = new PathChain(int.Parse(strsLen[h]), (Direction)System.Enum.Parse(typeof(Direction), strsDir[h]));
                    patternImporter.patternList[i].pathChain.Add(tempPathChain);
                }
            }
        }

    }

    private void ParseLevelStrings(LevelImporter levelImporter)
    {

        for (int i = 0; i < levelImporter.levelList.Count; i++)
        {
            string[] strs;
            // A level with no patterns string keeps its levelPatterns list unchanged; for example,
            // "4,7" appends 4 and 7.
            if (levelImporter.levelList[i].levelPatternsString != null)
            {
                strs = levelImporter.levelList[i].levelPatternsString.Split(',');
                for (int j = 0; j < strs.Length; j++)
                {
                    levelImporter.levelList[i].levelPatterns.Add(int.Parse(strs[j]));
                }
            }
        }
    }

 


}
