/*
 * XmlSerializer classes that map the query document. A Query root holds its registries, the chosen
 * properties and its subqueries, and each subquery holds system, use-case and action elements.
 * Their text fields are TermStructureType values, each carrying its content and its single,
 * compound and additional terms. Every type shares one namespace, so XmlSerializer rejects a root
 * element in any other namespace.
 */
namespace XMLProc.ESDQuerySerialized
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    // The query file that WriteQuery writes, in its default namespace, as ReadQuery and the
    // query pages read it back.

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    [XmlRoot("Query", Namespace = "http://esd.example/EDDiE_WS/ESDQuery", IsNullable = false)]
    public class Query
    {
        /// <summary>
        /// Attributes are plain strings, so ids and types keep whatever text the file holds, and a
        /// missing attribute reads back as null.
        /// </summary>
        [XmlAttribute] public string queryID;
        [XmlAttribute] public string qType;
        [XmlAttribute] public string owner;
        /// <summary>
        /// XmlArrayItem makes this a Registries wrapper with one Registry child per component;
        /// since the list starts empty rather than null, an empty wrapper is still written.
        /// </summary>
        [XmlArrayItem("Registry", IsNullable = false)]
        public List<RegistryComponent> Registries = new List<RegistryComponent>();
        /// <summary>
        /// When this is null the Properties element is left out on write, and a file without it
        /// reads back as null.
        /// </summary>
        public QueryProperties Properties;
        /// <summary>
        /// XmlElement on a list writes each subquery as a sibling SubQuery element directly under
        /// Query, with no wrapper, in list order.
        /// </summary>
        [XmlElement("SubQuery")]
        public List<QuerySubQuery> SubQuery = new List<QuerySubQuery>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class RegistryComponent
    {
        [XmlAttribute] public string type;
        [XmlAttribute] public string name;
        [XmlElement("Property")]
        public List<RegistryComponentProperty> Property = new List<RegistryComponentProperty>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class RegistryComponentProperty
    {
        [XmlAttribute] public string name;
        [XmlAttribute] public string value;
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class QueryProperties
    {
        /// <summary>
        /// The part-of-speech and expansion flags are attribute strings that nothing here parses,
        /// so any text round-trips exactly as written.
        /// </summary>
        public PartOfSpeechComponent PartOfSpeech;
        public TermExpansionComponent TermExpansion;
        /// <summary>
        /// MaxResults is kept as text, so a reader must parse it and cope with null when the
        /// element is absent.
        /// </summary>
        public string MaxResults;
        public string Provider;
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class PartOfSpeechComponent
    {
        [XmlAttribute] public string noun;
        [XmlAttribute] public string verb;
        [XmlAttribute] public string adjective;
        [XmlAttribute] public string adverb;
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class TermExpansionComponent
    {
        [XmlAttribute] public string synonym;
        [XmlAttribute] public string hypernym;
        [XmlAttribute] public string gloss;
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class QuerySubQuery
    {
        [XmlAttribute] public string subQueryID;
        /// <summary>
        /// The three XmlElement attributes let System, UseCase and Action elements appear mixed
        /// under one SubQuery. On read, each becomes an object of the matching class in document
        /// order; on write, an item of any other type makes the serializer throw.
        /// </summary>
        [XmlElement("System", typeof(SystemComponent))]
        [XmlElement("UseCase", typeof(UseCaseComponent))]
        [XmlElement("Action", typeof(ActionComponent))]
        public List<object> Items = new List<object>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class SystemComponent
    {
        [XmlAttribute] public string systemID;
        public TermStructureType SystemName;
        public TermStructureType Other;
        /// <summary>
        /// Each requirement list becomes a wrapper named after the field, holding FunctReq or
        /// NonFunctReq children that are all TermStructureType.
        /// </summary>
        [XmlArrayItem("FunctReq", IsNullable = false)]
        public List<TermStructureType> FunctReqs = new List<TermStructureType>();
        [XmlArrayItem("NonFunctReq", IsNullable = false)]
        public List<TermStructureType> NonFunctReqs = new List<TermStructureType>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class UseCaseComponent
    {
        [XmlAttribute] public string useCaseID;
        public TermStructureType UseCaseName;
        [XmlArrayItem("Actor", IsNullable = false)]
        public List<ActorType> Actors = new List<ActorType>();
        public TermStructureType Precis;
        public TermStructureType ProblemStmt;
        public TermStructureType Assumptions;
        public TermStructureType Preconditions;
        public TermStructureType SuccessEnd;
        public TermStructureType UnSuccessEnd;
        public TermStructureType TriggerEvent;
        public TermStructureType Other;
        [XmlArrayItem("FunctReq", IsNullable = false)]
        public List<TermStructureType> FunctReqs = new List<TermStructureType>();
        [XmlArrayItem("NonFunctReq", IsNullable = false)]
        public List<TermStructureType> NonFunctReqs = new List<TermStructureType>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class ActionComponent
    {
        [XmlAttribute] public string actionID;
        [XmlArrayItem("Actor", IsNullable = false)]
        public List<ActorType> Actors = new List<ActorType>();
        public TermStructureType ActionDescription;
        [XmlArrayItem("FunctReq", IsNullable = false)]
        public List<TermStructureType> FunctReqs = new List<TermStructureType>();
        [XmlArrayItem("NonFunctReq", IsNullable = false)]
        public List<TermStructureType> NonFunctReqs = new List<TermStructureType>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class ActorType
    {
        /// <summary>
        /// ActorName is the only child, so each Actor element in an Actors list wraps exactly one
        /// ActorName field.
        /// </summary>
        public TermStructureType ActorName;
    }

    /// <summary>
    /// A text field (Content and TermStructure); as FunctReq or NonFunctReq it carries the
    /// requirement's attributes.
    /// </summary>
    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class TermStructureType
    {
        /// <summary>
        /// Null attributes are not written, so a plain text field such as SystemName carries none
        /// of the requirement attributes.
        /// </summary>
        [XmlAttribute] public string FcID;
        [XmlAttribute] public string NFcID;
        [XmlAttribute] public string ReqType;
        public string Content;
        public TermStructureTypeTermStructure TermStructure;
    }

    [XmlType(AnonymousType = true, Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class TermStructureTypeTermStructure
    {
        /// <summary>
        /// Each list is a wrapper named SingleTerm, CompoundTerm or AdditionalTerm holding Term
        /// children, so the wrapper a term sits in tells its kind.
        /// </summary>
        [XmlArrayItem("Term", IsNullable = false)]
        public List<TermType> SingleTerm = new List<TermType>();
        [XmlArrayItem("Term", IsNullable = false)]
        public List<TermType> CompoundTerm = new List<TermType>();
        [XmlArrayItem("Term", IsNullable = false)]
        public List<TermType> AdditionalTerm = new List<TermType>();
    }

    [XmlType(Namespace = "http://esd.example/EDDiE_WS/ESDQuery")]
    public class TermType
    {
        [XmlAttribute] public string termID;
        [XmlAttribute] public string occurrence;
        [XmlAttribute] public string pos;
        [XmlAttribute] public string wnsn;
        [XmlAttribute] public string refTerm;
        [XmlAttribute] public string refTermValue;
        [XmlAttribute] public string expType;
        /// <summary>
        /// A double attribute with no Specified companion is always written, as 0 when unset, and a
        /// missing attribute reads back as 0.
        /// </summary>
        [XmlAttribute] public double expWeight;
        /// <summary>
        /// XmlText makes Value the element's text; for example, a Term element whose text is bank
        /// gives Value "bank".
        /// </summary>
        [XmlText] public string Value;
    }
}
