namespace PreRequest {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/QueryStructure.xsd", IsNullable=false)]
    public class Query {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SubQuery")]
        public QuerySubQuery[] SubQuery;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string queryID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public QueryType qType;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class QuerySubQuery {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UseCase", typeof(UseCaseComponent))]
        [System.Xml.Serialization.XmlElementAttribute("Action", typeof(ActionComponent))]
        [System.Xml.Serialization.XmlElementAttribute("System", typeof(SystemComponent))]
        public object Item;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string subQueryID;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class UseCaseComponent {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", typeof(TermType), IsNullable=false)]
        public TermType[] UCName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Actor", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false, NestingLevel=1)]
        public TermType[][] Actors;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false)]
        public TermType[] Precis;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false)]
        public TermType[] ProblemStmt;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Assumption", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false, NestingLevel=1)]
        public TermType[][] Assumptions;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PreCondition", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false, NestingLevel=1)]
        public TermType[][] PreConditions;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false)]
        public TermType[] SuccEnd;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false)]
        public TermType[] UnSuccEnd;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", IsNullable=false)]
        public TermType[] TriggerEvent;
        
        /// <remarks/>
        public FunctionalComponent FunctReq;
        
        /// <remarks/>
        public NonFunctionalComponent NonFunctReq;
        
        /// <remarks/>
        public ServiceReqComponent ServiceReq;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class TermType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string termID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string occurrence;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public wPosType pos;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool posSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string wnsn;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string refTerm;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string expType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double expWeight;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expWeightSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class ActionComponent {
        
        /// <remarks/>
        public NatLangAttributeType ActionDescription;
        
        /// <remarks/>
        public FunctionalComponent FunctReq;
        
        /// <remarks/>
        public NonFunctionalComponent NonFunctReq;
        
        /// <remarks/>
        public ServiceReqComponent ServiceReq;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class NatLangAttributeType {
        
        /// <remarks/>
        public TermStructureType TermStructure;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class TermStructureType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", typeof(TermType), IsNullable=false)]
        public TermType[] SingleTerm;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", typeof(TermType), IsNullable=false)]
        public TermType[] CompoundTerm;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("term", typeof(TermType), IsNullable=false)]
        public TermType[] AdditionalTerm;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class FunctionalComponent {
        
        /// <remarks/>
        public NatLangAttributeType FunctDescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string FcID;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class NonFunctionalComponent {
        
        /// <remarks/>
        public NatLangAttributeType NonFunctDescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string NFcID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ReqType ReqType;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class ServiceReqComponent {
        
        /// <remarks/>
        public NatLangAttributeType ServiceReqDescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string SRcID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ReqType ReqType;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public class SystemComponent {
        
        /// <remarks/>
        public FunctionalComponent FunctReq;
        
        /// <remarks/>
        public NonFunctionalComponent NonFunctReq;
        
        /// <remarks/>
        public ServiceReqComponent ServiceReq;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public enum QueryType {
        
        /// <remarks/>
        sem,
        
        /// <remarks/>
        anal,
        
        /// <remarks/>
        rand,
        
        /// <remarks/>
        constr,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public enum wPosType {
        
        /// <remarks/>
        CC,
        
        /// <remarks/>
        CD,
        
        /// <remarks/>
        DT,
        
        /// <remarks/>
        EX,
        
        /// <remarks/>
        FW,
        
        /// <remarks/>
        IN,
        
        /// <remarks/>
        JJ,
        
        /// <remarks/>
        JJR,
        
        /// <remarks/>
        JJS,
        
        /// <remarks/>
        LS,
        
        /// <remarks/>
        MD,
        
        /// <remarks/>
        NN,
        
        /// <remarks/>
        NNS,
        
        /// <remarks/>
        NNP,
        
        /// <remarks/>
        NNPS,
        
        /// <remarks/>
        PDT,
        
        /// <remarks/>
        POS,
        
        /// <remarks/>
        PRP,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PRP$")]
        PRP1,

        /// <remarks/>
        RB,
        
        /// <remarks/>
        RBR,
        
        /// <remarks/>
        RBS,
        
        /// <remarks/>
        RP,
        
        /// <remarks/>
        SYM,
        
        /// <remarks/>
        TO,
        
        /// <remarks/>
        UH,
        
        /// <remarks/>
        VB,
        
        /// <remarks/>
        VBD,
        
        /// <remarks/>
        VBG,
        
        /// <remarks/>
        VBN,
        
        /// <remarks/>
        VBP,
        
        /// <remarks/>
        VBZ,
        
        /// <remarks/>
        WDT,
        
        /// <remarks/>
        WP,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("WP$")]
        WP1,

        /// <remarks/>
        WRB,
        
        /// <remarks/>
        compound,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/QueryStructure.xsd")]
    public enum ReqType {
        
        /// <remarks/>
        PR,
        
        /// <remarks/>
        UR,
        
        /// <remarks/>
        IR,
        
        /// <remarks/>
        AR,
        
        /// <remarks/>
        MR,
        
        /// <remarks/>
        PTR,
        
        /// <remarks/>
        RR,
        
        /// <remarks/>
        SR,
        
        /// <remarks/>
        SFR,
        
        /// <remarks/>
        RCR,
        
        /// <remarks/>
        DR,
        
        /// <remarks/>
        TR,
    }
}
