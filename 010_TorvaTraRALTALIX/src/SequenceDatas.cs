using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// A collect sequence, as read by CollectSequence.ReadConfig.
    /// </summary>
    [XmlRoot("SequenceDatas")]
    public class SequenceDatas
    {
        [XmlElement("Sequence")]
        public List<SequenceData> Sequences { get; set; } = new List<SequenceData>();
    }

    /// <summary>
    /// One step: its params (command/class/method/script/check/param) say what runs, the output
    /// is the entry name of its data in the archive.
    /// </summary>
    public class SequenceData
    {
        [XmlAttribute("index")]
        public int Index { get; set; }
        [XmlAttribute("title")]
        public string Title { get; set; }
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlAttribute("source")]
        public string Source { get; set; }
        [XmlAttribute("output")]
        public string Output { get; set; }
        [XmlElement("Param")]
        public List<SequenceParam> Params { get; set; } = new List<SequenceParam>();
    }

    public class SequenceParam
    {
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlText]
        public string Value { get; set; }
    }
}
