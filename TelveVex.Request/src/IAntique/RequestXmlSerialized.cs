using System.Collections.Generic;
using System.Xml.Serialization;

namespace IAntique.RequestXmlSerialized
{
    /// <summary>
    /// An analogy query (Query\Antique\AntiqueQuery_&lt;id&gt;.xml): one or more targets, each with a
    /// description and the actions of its normal course.
    /// </summary>
    public class AntiqueRequest
    {
        [XmlElement("Target")]
        public List<AntiqueRequestTarget> Target;
    }

    public class AntiqueRequestTarget
    {
        public string TargetDescription;

        [XmlArrayItem("Action")]
        public List<AntiqueRequestTargetAction> TargetNormalCourse;
    }

    public class AntiqueRequestTargetAction
    {
        [XmlAttribute]
        public string ActionId;

        [XmlText]
        public string Value;
    }
}
