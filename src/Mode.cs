using System.Collections.Generic;
using System;

/// <summary>
/// One game mode: its stages and its patterns, as Builder places them.
/// </summary>
[Serializable]
public class Mode
{
    public List<Stage> stageList = new List<Stage>();
    public List<Pattern> patternList = new List<Pattern>();
}
