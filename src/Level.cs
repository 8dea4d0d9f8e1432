using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Elements missing from the XML keep their defaults; levelPatterns is filled by Builder from
/// levelPatternsString.
/// </summary>
[Serializable]
public class Level
{
    [XmlElement("levelModeNum")]
    public Int32 levelModeNum;

    [XmlElement("levelStageNum")]
    public Int32 levelStageNum;

    [XmlElement("levelPatternsString")]
    public string levelPatternsString;

    [XmlElement("levelBPM")]
    public float levelBPM;

    [XmlElement("resetTime")]
    public float resetTime;

    [XmlElement("patternTimeMultiplier")]
    public float patternTimeMultiplier;

    [XmlElement("levelSpeedMultiplier")]
    public float levelSpeedMultiplier;

    [XmlElement("beatBouncerScale")]
    public float beatBouncerScale;

    [XmlIgnore]
    public List<int> levelPatterns = new List<int>();
}
