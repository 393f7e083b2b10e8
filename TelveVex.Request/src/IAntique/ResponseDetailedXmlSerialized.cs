using System.Collections.Generic;
using System.Xml.Serialization;

namespace IAntique.ResponseDetailedXmlSerialized
{
    /// <summary>
    /// The matched sources of an analogy query (MatchedServices\Detailed\Antique\AntiqueMatchedServices_&lt;id&gt;.xml):
    /// each source's description and the predicates of it that match terms of the target.
    /// </summary>
    public class AntiqueResponse
    {
        public MatchedSources MatchedSources;
    }

    public class MatchedSources
    {
        [XmlElement("MatchedSource")]
        public List<MatchedSource> MatchedSource;
    }

    public class MatchedSource
    {
        public string SourceName;
        public MatchedSourceSourceDescription SourceDescription;
    }

    public class MatchedSourceSourceDescription
    {
        public string Text;

        [XmlElement("MatchedPredicates")]
        public MatchedPredicates Items;
    }

    public class MatchedPredicates
    {
        [XmlElement("MatchedPredicate")]
        public List<MatchedPredicate> MatchedPredicate;
    }

    public class MatchedPredicate
    {
        /// <summary>The phrase of the source description that the predicate covers.</summary>
        public string SourceTextCovered;
        public SimilarityType MatchType;
        public float MatchValue;

        [XmlElement("TargetItem")]
        public List<TargetItem> TargetItem;
    }

    public enum SimilarityType { SyntacticSimilarity, SemanticSimilarity }

    public enum TargetItemMatchProperty { Object1, Predicate_Value, Object2 }

    /// <summary>A term of the target and the source term it matched.</summary>
    public class TargetItem
    {
        public TargetItemMatchProperty MatchProperty;
        public string Term;
        public string Description;
        public TargetItemSourceItem SourceItem;
    }

    public class TargetItemSourceItem
    {
        [XmlAttribute]
        public float MatchValue;

        [XmlText]
        public string Text;
    }
}
