/*
 * Describes one stage as read from or written to XML by XmlSerializer. Each attributed field maps
 * to a child element of the same name.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class Stage : object
{
    [XmlElement("modeNum")]
    public Int32 modeNum;

    [XmlElement("stageNum")]
    public Int32 stageNum;

    [XmlElement("difficulty")]
    public Difficulty difficulty;

    [XmlElement("unlimitedLives")]
    public bool unlimitedLives;

    [XmlElement("altPatternDecider")]
    public bool altPatternDecider;

    [XmlElement("survival")]
    public bool survival;

    [XmlElement("startingTime")]
    public float startingTime;

    [XmlElement("startingBeats")]
    public Int32 startingBeats;

    [XmlElement("startingLevel")]
    public Int32 startingLevel;

    [XmlElement("stageColor")]
    public Int32 stageColor;

    [XmlElement("stageTimed")]
    public bool stageTimed;

    [XmlElement("stageDuration")]
    public double stageDuration;

    [XmlElement("songNumber")]
    public Int32 songNumber;

    [XmlElement("songRandomStart")]
    public bool songRandomStart;

    [XmlElement("songSkipIntro")]
    public bool songSkipIntro;

    [XmlElement("unlocked")]
    public bool unlocked;

    [XmlElement("cleared")]
    public bool cleared;

    /// <summary>
    /// Has no XmlElement attribute, but XmlSerializer still maps a public field, so it reads and
    /// writes an element named perfect.
    /// </summary>
    public bool perfect;

    /// <summary>
    /// Also unattributed, so it is serialized under the element name levelList. The initializer
    /// keeps it empty rather than null when the XML has no such element.
    /// </summary>
    public List<Level> levelList = new List<Level>();
}
