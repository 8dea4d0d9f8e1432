/*
 * Holds one pattern as read from the Patterns XML: its mode number and three strings, with the
 * lists decoded from them kept out of serialization.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// spriteType and pathChain are filled by Builder from their strings.
/// </summary>
[Serializable]
public class Pattern
{
    [XmlElement("modeNumber")]
    public Int32 modeNumber;

    [XmlElement("spriteTypeString")]
    public string spriteTypeString;

    [XmlElement("pathChainDirectionsString")]
    public string pathChainDirectionsString;

    [XmlElement("pathChainLengthsString")]
    public string pathChainLengthsString;

    [XmlIgnore]
    public List<int> spriteType = new List<int>();

    [XmlIgnore]
    public List<PathChain> pathChain = new List<PathChain>();
}
