using System.Collections.Generic;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("PatternImporter")]
public class PatternImporter
{
    /// <summary>
    /// Expects a Patterns element holding one pattern element per entry, under the PatternImporter
    /// root.
    /// </summary>
    [XmlArray("Patterns")]
    [XmlArrayItem("pattern", typeof(Pattern))]
    public List<Pattern> patternList = new List<Pattern>();
}
