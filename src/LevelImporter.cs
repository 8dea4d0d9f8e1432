/*
 * Root object for XML deserialization: each level element inside the Levels element becomes one
 * entry in levelList.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("LevelImporter")]
public class LevelImporter
{
    [XmlArray("Levels")]
    [XmlArrayItem("level", typeof(Level))]
    public List<Level> levelList = new List<Level>();
}
