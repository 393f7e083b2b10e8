/*
 * Records pattern-search matches in an XML file under the XmlFilePath setting plus
 * MatchedPatterns\Detailed\, and builds display files from it. Use-case term matches are appended
 * per pattern as SingleTerm/QueryTerm/MatchTerm trees, numbered by two counters held on the
 * instance; callers can seed those counters and read them back. UpdateOverallMatchScore puts an
 * OverallMatchValue attribute on each scored MatchedPattern.
 * WriteDifferentVersionMatchedPatternsToXml("Basic") then copies that value, pattern summaries,
 * services and actions into three Basic files, and TransformXmlToSortedXml runs an XSLT over the
 * unordered summary file written by that step. Each method reloads and rewrites files from disk,
 * so calls share no XmlDocument, and only the two update methods catch exceptions, writing them
 * into the current HTTP response.
 */
namespace XMLProc
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml;
    using ClassComponents;

    public class WriteMatchedPatterns
    {
        /// <summary>
        /// Next QueryTermId to hand out; each QueryTerm element takes the current value and
        /// increments it, so ids keep counting across calls for as long as this instance lives.
        /// </summary>
        protected int queryTermIDCounter;
        /// <summary>
        /// Next MatchTermId, advanced once per MatchTerm element, independently of the query-term
        /// counter.
        /// </summary>
        protected int matchTermIDCounter;
        /// <summary>
        /// File name inside the Detailed folder that is loaded and rewritten; it is also the suffix
        /// of the unordered and sorted Basic summary files.
        /// </summary>
        public string xmlPath;
        /// <summary>
        /// Suffix for the Basic services and actions files; only
        /// WriteDifferentVersionMatchedPatternsToXml uses it.
        /// </summary>
        public string partXmlPath;

        /// <summary>
        /// Captured at construction, and HttpContext.Current is null outside a request, while
        /// exception messages are written through this context's Response.
        /// </summary>
        protected HttpContext context = HttpContext.Current;

        public WriteMatchedPatterns(string xmlPath, string partXmlPath)
        {
            this.xmlPath = xmlPath;
            this.partXmlPath = partXmlPath;
        }

        /// <summary>
        /// Seeds both counters, for example from the getters of an earlier instance so ids keep
        /// running across files; without this call both start at 0.
        /// </summary>
        public void AssignTermIDCounter(int queryTermID, int matchTermID)
        {
            queryTermIDCounter = queryTermID;
            matchTermIDCounter = matchTermID;
        }

        public int GetQueryTermIDCounter()
        {
            return queryTermIDCounter;
        }

        public int GetMatchTermIDCounter()
        {
            return matchTermIDCounter;
        }

        public void WriteSystemCompToXml(Hashtable matchedSingleTermList, string attributeType, long patternId)
        {
        }

        /// <summary>
        /// Loads the detailed file, appends the matched terms under the use-case element named by
        /// attributeType for the pattern whose PatternId equals patternId, and saves. Types other
        /// than UseCaseName, Precis and FunctReq change nothing, and Actors writes nothing here.
        /// </summary>
        public void WriteUseCaseCompToXml(Hashtable matchedSingleTermList, string attributeType, long patternId)
        {
            bool ReadyForQuery = true;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // references.
                xmlDoc.XmlResolver = null;

                // CreateXmlElementAndAttributeFromMatchedTerms saves to this same path, so the
                // load and the save address one file.
                String filePaths = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\" + xmlPath;

                xmlDoc.Load(filePaths);

                if (attributeType == "UseCaseName")
                    this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "UseCaseName", patternId, false);

                if (attributeType == "Actors")
                {
                    //Written directly from wizard class already - from detailed txt file
                }

                if (attributeType == "Precis")
                    this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Precis", patternId, false);

                if (attributeType == "FunctReq")
                {
                    // FcID is fixed at 1, so the relative path always ends in
                    // FunctReq[normalize-space(FcID)=1]. Matches for every query term land under
                    // that one requirement, each in its own FunctReq wrapper because isRequirement
                    // is true.
                    int FCid = 1;
                    this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, @"Requirements/FunctReqs/FunctReq[normalize-space(FcID)=" + FCid.ToString().Trim() + "]", patternId, true);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing file or a target node that is not found, is
                // reported as text in the HTTP response, and the method then returns normally to
                // its caller.
                ReadyForQuery = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        public void WriteActionCompToXml(Hashtable matchedSingleTermList, string attributeType, long patternId)
        {
        }

        /// <summary>
        /// Builds one QueryTerm per Hashtable key (the key is the query term, the value an
        /// ArrayList of SingleTerm matches) and appends it under the node reached by
        /// PatternDescrAttributeType below the pattern's UseCase description. The document is saved
        /// after every key, so an exception midway leaves the earlier keys on disk.
        /// </summary>
        private void CreateXmlElementAndAttributeFromMatchedTerms(XmlDocument xmlDoc, Hashtable matchedSingleTermList, string PatternDescrAttributeType, long patternId, bool isRequirement)
        {
            //create a node called "SingleTerm"
            XmlElement singleTermElem = xmlDoc.CreateElement("SingleTerm");

            // Hashtable enumeration order is not defined, so the order of QueryTerm elements and
            // the ids they get can vary; with the counter at 5 and keys A and B, either key may
            // receive 5. An empty table adds nothing and saves nothing.
            foreach (string key in matchedSingleTermList.Keys)
            {
                //get an ArrayList of level 2 matched terms of a query term
                ArrayList matchedTermL2s = (ArrayList)matchedSingleTermList[key];

                XmlElement queryTermElem = xmlDoc.CreateElement("QueryTerm");

                XmlAttribute queryTermIdAttr = xmlDoc.CreateAttribute("QueryTermId");
                // Post-increment: this element gets the current value and the field moves on by
                // one.
                int queryTermId = queryTermIDCounter++;
                queryTermIdAttr.Value = queryTermId.ToString();

                XmlAttribute queryTermValueAttr = xmlDoc.CreateAttribute("QueryTerm");

                queryTermValueAttr.Value = key;

                queryTermElem.SetAttributeNode(queryTermIdAttr);
                queryTermElem.SetAttributeNode(queryTermValueAttr);

                //now loop through each matched term of a query term
                for (int i = 0; i < matchedTermL2s.Count; i++)
                {
                    //get a matched single term 
                    SingleTerm matchTerm = (SingleTerm)matchedTermL2s[i];

                    //create xml nodes
                    XmlElement matchingTermElem = xmlDoc.CreateElement("MatchTerm");

                    XmlAttribute matchTermIdAttr = xmlDoc.CreateAttribute("MatchTermId");
                    // Counts across all query terms. With the counter at 10 and two keys having 3
                    // and 2 matches, MatchTermIds run 10 to 14 and the field ends at 15.
                    int matchTermId = matchTermIDCounter++;
                    matchTermIdAttr.Value = matchTermId.ToString();

                    XmlAttribute matchTermMatchValueAttr = xmlDoc.CreateAttribute("MatchValue");
                    matchTermMatchValueAttr.Value = matchTerm.MatchValue.ToString();

                    matchingTermElem.SetAttributeNode(matchTermIdAttr);
                    matchingTermElem.SetAttributeNode(matchTermMatchValueAttr);

                    //append the xml attributes
                    if (matchTerm.ExpType != "original")
                    {
                        // Reached only when ExpType is not "original", so a direct match carries
                        // no ExpansionType attribute; a null ExpType also reaches here and throws
                        // on ToString.
                        XmlAttribute matchTermExpTypeAttr = xmlDoc.CreateAttribute("ExpansionType");
                        matchTermExpTypeAttr.Value = matchTerm.ExpType.ToString();

                        matchingTermElem.SetAttributeNode(matchTermExpTypeAttr);
                    }

                    // The matched term's text becomes the element content, and InnerText escapes
                    // any markup characters in it.
                    matchingTermElem.InnerText = matchTerm.TermValue;

                    queryTermElem.AppendChild(matchingTermElem);
                }

                //put the matched terms back to the top node "SingleTerm"
                singleTermElem.AppendChild(queryTermElem);

                //find the path of the "UsCse"
                XmlNode top = xmlDoc.SelectSingleNode("/MatchedPatterns/MatchedPattern[normalize-space(PatternId)=" + patternId.ToString().Trim() + "]/Facet/FacetSpecificationData/Description/UseCase/" + PatternDescrAttributeType);

                // patternId is concatenated unquoted into the XPath above, so PatternId is
                // compared as a number after whitespace is stripped; if nothing matches, top is
                // null and the AppendChild calls throw. Without isRequirement the same SingleTerm
                // is appended again for every key, and because AppendChild moves a node already in
                // the tree, the target ends up with one SingleTerm holding all QueryTerm elements.
                if (isRequirement)
                {
                    XmlElement functReqElem = xmlDoc.CreateElement("FunctReq");

                    // FunctReqId is added with an empty value; nothing in this method fills it.
                    XmlAttribute fctReqIdAttr = xmlDoc.CreateAttribute("FunctReqId");
                    functReqElem.SetAttributeNode(fctReqIdAttr);

                    functReqElem.AppendChild(singleTermElem);

                    // This moves singleTermElem into the wrapper; the fresh element created next
                    // keeps the following key's terms out of this FunctReq.
                    top.AppendChild(functReqElem);

                    //start a new "SingleTerm" for the next FunctReq
                    singleTermElem = xmlDoc.CreateElement("SingleTerm");
                }
                else
                    top.AppendChild(singleTermElem);

                //save the document
                string filePath = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\" + xmlPath;
                // A null encoding makes XmlTextWriter write UTF-8 with no encoding declaration,
                // and the whole file is replaced by the in-memory document.
                XmlTextWriter xw = new XmlTextWriter(filePath, null);
                xw.Formatting = Formatting.Indented;
                xw.Indentation = 4;
                xmlDoc.Save(xw);
                xw.Flush();
                xw.Close();
            }
        }

        /// <summary>
        /// Keys are pattern ids and values are scores; each value's ToString becomes the
        /// OverallMatchValue attribute of the MatchedPattern whose PatternId matches. Keys with no
        /// matching pattern are skipped, and the file is saved once per matched key.
        /// </summary>
        public void UpdateOverallMatchScore(Hashtable overallScoreValues)
        {
            bool ReadyForQuery = true;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                String filePaths = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\" + xmlPath;

                xmlDoc.Load(filePaths);

                foreach (Object key in overallScoreValues.Keys)
                {
                    // A null value throws here and ends the loop through the catch below; keys
                    // handled before it are already saved.
                    string overallScoreValue = overallScoreValues[key].ToString();

                    //create xml attribute "OverallMatchValue"
                    XmlAttribute overallScoreAttr = xmlDoc.CreateAttribute("OverallMatchValue");
                    overallScoreAttr.Value = overallScoreValue;

                    //find the node "MatchedPattern" and append the attribute "OverallMatchValue" to it
                    XmlNode top = xmlDoc.SelectSingleNode("/MatchedPatterns/MatchedPattern[normalize-space(PatternId)=" + key.ToString() + "]");

                    if (top != null)
                    {
                        XmlAttributeCollection xmlAttColl = top.Attributes;
                        // Append removes any existing attribute with the same name first, so
                        // rerunning with a new score overwrites the attribute instead of
                        // duplicating it.
                        xmlAttColl.Append(overallScoreAttr);

                        //save the document                        
                        XmlTextWriter xw = new XmlTextWriter(filePaths, null);
                        xw.Formatting = Formatting.Indented;
                        xw.Indentation = 4;
                        xmlDoc.Save(xw);
                        xw.Flush();
                        xw.Close();
                    }
                }
            }
            catch (Exception e)
            {
                ReadyForQuery = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        //to write / generate 2 versions of Xml (for basic - services and actions to each pattern)
        public void WriteDifferentVersionMatchedPatternsToXml(string xmlDocType)
        {
            // Only xmlDocType "Basic" writes anything; any other value loads the detailed file and
            // returns. There is no try/catch, so errors reach the caller. For Basic, three files
            // are produced from one detailed document, and xmlDoc2 is reused for each of them.
            XmlDocument detailedXmlDoc = new XmlDocument();
            detailedXmlDoc.XmlResolver = null;
            string detailedPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\" + xmlPath;

            detailedXmlDoc.Load(detailedPath);

            XmlDocument xmlDoc2 = new XmlDocument();
            xmlDoc2.XmlResolver = null;

            //Write to Xml for each type of pattern Basic for first level display
            if (xmlDocType.Equals("Basic"))
            {
                // Gives NotOrdered_Basic_ plus xmlPath; TransformXmlToSortedXml reads exactly this
                // path.
                string path = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;

                // An empty MatchedPatterns root is written to disk and loaded back so that xmlDoc2
                // has a DocumentElement to append to; any earlier file at this path is replaced.
                XmlTextWriter xw = new XmlTextWriter(path, null);

                xw.Formatting = Formatting.Indented;
                xw.Indentation = 4;
                xw.WriteStartDocument();
                xw.WriteStartElement("MatchedPatterns");
                xw.WriteEndElement();
                xw.Flush();
                xw.Close();

                xmlDoc2.Load(path);

                XmlNodeList nodesL2 = detailedXmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern");

                for (int i = 0; i < nodesL2.Count; i++)
                {
                    XmlNode matchedPattern = nodesL2.Item(i);

                    //create a node called "MatchedPattern"
                    XmlElement matchedPatternElem = xmlDoc2.CreateElement("MatchedPattern");

                    XmlNode patternId = matchedPattern.SelectSingleNode("child::PatternId");
                    XmlNode patternName = matchedPattern.SelectSingleNode("child::PatternName");

                    // descendant:: takes the first Description below the pattern in document
                    // order, and only its concatenated text is kept, so child trees such as
                    // SingleTerm are flattened into one string. If there is no Description,
                    // reading InnerText throws.
                    XmlNode patternDescr = matchedPattern.SelectSingleNode("descendant::Description");

                    XmlElement patternDescrElem = xmlDoc2.CreateElement("Description");
                    patternDescrElem.InnerText = patternDescr.InnerText;

                    XmlAttributeCollection attColl = matchedPattern.Attributes;
                    // Stays empty when UpdateOverallMatchScore never stamped this pattern, which
                    // gives an empty OverallMatchValue element.
                    string overallMatchValue = "";

                    for (int j = 0; j < attColl.Count; j++)
                    {
                        if(attColl.Item(j).Name.Equals("OverallMatchValue"))
                            overallMatchValue = attColl.Item(j).Value;
                    }

                    XmlElement overallMatchValueElem = xmlDoc2.CreateElement("OverallMatchValue");
                    overallMatchValueElem.InnerText = overallMatchValue;

                    XmlNode ourNewPatternId = patternId.CloneNode(true);
                    XmlNode ourNewPatternName = patternName.CloneNode(true);

                    //Importing the nuggets from doc1 to doc2
                    XmlNode importedPatternIdNode = xmlDoc2.ImportNode(ourNewPatternId, true);
                    // Nodes from detailedXmlDoc cannot be appended to xmlDoc2 directly; ImportNode
                    // with deep=true makes copies owned by xmlDoc2. A pattern with no PatternId or
                    // PatternName fails at CloneNode on null.
                    XmlNode importedPatternNameNode = xmlDoc2.ImportNode(ourNewPatternName, true);

                    matchedPatternElem.AppendChild(importedPatternIdNode);
                    matchedPatternElem.AppendChild(importedPatternNameNode);
                    matchedPatternElem.AppendChild(patternDescrElem);
                    matchedPatternElem.AppendChild(overallMatchValueElem);
                    xmlDoc2.DocumentElement.AppendChild(matchedPatternElem);                    
                }

                XmlTextWriter xw1 = new XmlTextWriter(path, null);
                xw1.Formatting = Formatting.Indented;
                xw1.Indentation = 4;
                xmlDoc2.Save(xw1);
                xw1.Flush();
                xw1.Close();

                // Clears the document so it can load the next file; the summary is already saved.
                xmlDoc2.RemoveAll();

                // Uses partXmlPath rather than xmlPath, giving Basic_MatchedPatternServices_ plus
                // partXmlPath.
                string path2 = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\" + xmlDocType + "_MatchedPatternServices_" + partXmlPath;

                XmlTextWriter xw3 = new XmlTextWriter(path2, null);

                xw3.Formatting = Formatting.Indented;
                xw3.Indentation = 4;
                xw3.WriteStartDocument();
                xw3.WriteStartElement("ServiceClasses");
                xw3.WriteEndElement();
                xw3.Flush();
                xw3.Close();

                xmlDoc2.Load(path2);

                XmlNodeList nodesServices_L2 = detailedXmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern");

                for (int i = 0; i < nodesServices_L2.Count; i++)
                {
                    XmlNode serviceClass = nodesServices_L2.Item(i);

                    //create a node called "ServiceClass"
                    XmlElement serviceClassElem = xmlDoc2.CreateElement("ServiceClass");

                    XmlNode patternId = serviceClass.SelectSingleNode("child::PatternId");
                    string patternIdValue = patternId.InnerText;

                    XmlAttribute patternIdAttr = xmlDoc2.CreateAttribute("PatternId");
                    patternIdAttr.Value = patternIdValue;

                    serviceClassElem.SetAttributeNode(patternIdAttr);

                    // Here patternIdValue is quoted, so the match is on the exact string,
                    // whitespace included, and not on the normalize-space numeric test used when
                    // terms are written. A pattern with no ServiceClass facet still gets an empty
                    // ServiceClass element.
                    XmlNodeList nodesMatchedService_L3 = detailedXmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[PatternId='" + patternIdValue + "']/Facet[FacetType='ServiceClass']/FacetSpecificationData/Description/Service");

                    for (int j = 0; j < nodesMatchedService_L3.Count; j++)
                    {
                        XmlNode matchedService = nodesMatchedService_L3.Item(j);

                        //create a node called "MatchedService"
                        XmlElement matchedServiceElem = xmlDoc2.CreateElement("MatchedService");

                        XmlNode ServiceShortDescr = matchedService.SelectSingleNode("descendant::ShortServiceDescription");
                        XmlElement ServiceShortDescrElem = xmlDoc2.CreateElement("ShortServiceDescription");
                        ServiceShortDescrElem.InnerText = ServiceShortDescr.InnerText;

                        XmlAttribute ServiceShortDescrServiceIdAttr = xmlDoc2.CreateAttribute("ServiceId");
                        // GetAttribute returns an empty string when ServiceId is absent, whereas a
                        // missing ShortServiceDescription or ServiceName child throws when its
                        // InnerText is read.
                        ServiceShortDescrServiceIdAttr.Value = ((XmlElement)matchedService).GetAttribute("ServiceId");

                        XmlAttribute ServiceShortDescrServiceNameAttr = xmlDoc2.CreateAttribute("ServiceName");
                        XmlNode detailedServiceName = matchedService.SelectSingleNode("child::ServiceName");
                        ServiceShortDescrServiceNameAttr.Value = detailedServiceName.InnerText;

                        ServiceShortDescrElem.SetAttributeNode(ServiceShortDescrServiceIdAttr);
                        ServiceShortDescrElem.SetAttributeNode(ServiceShortDescrServiceNameAttr);

                        matchedServiceElem.AppendChild(ServiceShortDescrElem);

                        serviceClassElem.AppendChild(matchedServiceElem);
                    }

                    xmlDoc2.DocumentElement.AppendChild(serviceClassElem);
                }

                XmlTextWriter xw4 = new XmlTextWriter(path2, null);
                xw4.Formatting = Formatting.Indented;
                xw4.Indentation = 4;
                xmlDoc2.Save(xw4);
                xw4.Flush();
                xw4.Close();

                xmlDoc2.RemoveAll();

                // Third output, Basic_MatchedPatternActions_ plus partXmlPath, built the same way:
                // an empty SolutionActions root is written, reloaded and filled.
                string path3 = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\" + xmlDocType + "_MatchedPatternActions_" + partXmlPath;

                XmlTextWriter xw5 = new XmlTextWriter(path3, null);

                xw5.Formatting = Formatting.Indented;
                xw5.Indentation = 4;
                xw5.WriteStartDocument();
                xw5.WriteStartElement("SolutionActions");
                xw5.WriteEndElement();
                xw5.Flush();
                xw5.Close();

                xmlDoc2.Load(path3);

                XmlNodeList nodesActions_L2 = detailedXmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern");

                for (int i = 0; i < nodesActions_L2.Count; i++)
                {
                    XmlNode solutionAction = nodesActions_L2.Item(i);

                    //create a node called "SolutionAction"
                    XmlElement solutionActionElem = xmlDoc2.CreateElement("SolutionAction");

                    XmlNode patternId = solutionAction.SelectSingleNode("child::PatternId");
                    string patternIdValue = patternId.InnerText;

                    XmlAttribute patternIdAttr = xmlDoc2.CreateAttribute("PatternId");
                    patternIdAttr.Value = patternIdValue;

                    solutionActionElem.SetAttributeNode(patternIdAttr);

                    // Actions come only from a Facet whose FacetType is SolutionActions, in
                    // document order, and each becomes Action/Description with an ActionId
                    // attribute.
                    XmlNodeList nodesAction_L3 = detailedXmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[PatternId='" + patternIdValue + "']/Facet[FacetType='SolutionActions']/FacetSpecificationData/Description/UseCase/SolutionActions/Action");

                    for (int j = 0; j < nodesAction_L3.Count; j++)
                    {
                        XmlNode action = nodesAction_L3.Item(j);

                        //create a node called "Action"
                        XmlElement actionElem = xmlDoc2.CreateElement("Action");

                        XmlNode detailedActionDescr = action.SelectSingleNode("descendant::ActionDescription");
                        XmlElement actionDescr = xmlDoc2.CreateElement("Description");
                        actionDescr.InnerText = detailedActionDescr.InnerText;

                        XmlAttribute actionIdAttr = xmlDoc2.CreateAttribute("ActionId");

                        XmlAttributeCollection attColl = action.Attributes;
                        string acId = "";

                        // Scans the attributes by name for AcID; when it is absent, ActionId is
                        // written empty.
                        for (int k = 0; k < attColl.Count; k++)
                        {
                            if (attColl.Item(k).Name.Equals("AcID"))
                                acId = attColl.Item(k).Value;
                        }                        

                        actionIdAttr.Value = acId;
                        actionDescr.SetAttributeNode(actionIdAttr);

                        actionElem.AppendChild(actionDescr);

                        solutionActionElem.AppendChild(actionElem);
                    }

                    xmlDoc2.DocumentElement.AppendChild(solutionActionElem);
                }

                XmlTextWriter xw6 = new XmlTextWriter(path3, null);
                xw6.Formatting = Formatting.Indented;
                xw6.Indentation = 4;
                xmlDoc2.Save(xw6);
                xw6.Flush();
                xw6.Close();
            }
        }

        /// <summary>
        /// Reads the selected use-case id from the application-wide cache, which all requests
        /// share, and returns 0 when nothing is cached; a non-numeric cached value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private int GetCurrentUseCaseID()
        {
            int ucID = 0;

            if (context.Cache["SelectedUCID"] != null)
                ucID = Convert.ToInt32(context.Cache["SelectedUCID"]);

            return ucID;
        }

        //to sort Xml
        public void TransformXmlToSortedXml(string xmlDocType)
        {
            // Reads the unordered summary that WriteDifferentVersionMatchedPatternsToXml wrote for
            // the same xmlDocType, and writes the Sort_PC.xsl result to the Basic folder under the
            // same name without the NotOrdered_ prefix. With no try/catch, a missing file or
            // stylesheet throws to the caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string path = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;
            xmlDoc.Load(path);

            XmlElement MatchedPatternsNode = xmlDoc.DocumentElement;
            System.Xml.XPath.XPathNavigator navigator = MatchedPatternsNode.CreateNavigator();

            //Open the XSLT. Must load even if style sheet contains no external references
            System.Xml.Xsl.XslTransform transform = new System.Xml.Xsl.XslTransform();

            // The stylesheet path is built from the AppPath setting, a different root from the XML
            // data files.
            string transformPath = SettingsTool.GetSetting("AppPath") + "XSLT\\Sort_PC.xsl";
            transform.Load(transformPath);

            string path2 = SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\" + xmlDocType + "_" + xmlPath;

            XmlTextWriter xw = new XmlTextWriter(path2, null);
            xw.Formatting = Formatting.Indented;
            xw.Indentation = 4;
            // WriteStartDocument puts the XML declaration before the transform output; the output
            // file is replaced on each call and closed once the transform ends.
            xw.WriteStartDocument();

            //Perform transformation
            transform.Transform(navigator, null, xw, null);

            xw.Flush();
            xw.Close();
        }
    }
}
