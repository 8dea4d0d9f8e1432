/*
 * Root object for XML deserialization: each stage element inside the Stages element becomes one
 * entry in stageList.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("StageImporter")]
public class StageImporter
{
    [XmlArray("Stages")]
    [XmlArrayItem("stage", typeof(Stage))]
    public List<Stage> stageList = new List<Stage>();
}
