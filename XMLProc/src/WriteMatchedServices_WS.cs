/*
 * Records term-matching results as XML and derives smaller, sorted and truncated copies of those
 * files for display. WriteSystemCompToXml, WriteUseCaseCompToXml and WriteActionCompToXml load the
 * document at xmlUri. They choose a Description child element from the attribute type and append a
 * SingleTerm block of QueryTerm and MatchTerm elements, numbered from two counters that keep
 * rising across calls on the same instance. UpdateOverallMatchScore then stamps an
 * OverallMatchValue attribute on each MatchedService. After that,
 * WriteDifferentVersionMatchedServicesToXml, TransformXmlToSortedXml and FilterResults run as a
 * chain, each reading the file the one before wrote under the XmlFilePath setting, so they must be
 * called in that order. Each overload that takes a bool repeats its work for every name in
 * xmlPaths instead of the single xmlPath.
 */
using System;
using System.Xml;
using System.Collections;
using ClassComponents;
using System.Data.SqlClient;
using System.Web;

namespace XMLProc
{
    public class WriteMatchedServices_WS
    {
        /// <summary>
        /// Next value written as a QueryTermId. It goes up by one for every QueryTerm element built
        /// and is only reset through AssignTermIDCounter, so ids stay unique across all calls on
        /// one instance.
        /// </summary>
        protected int queryTermIDCounter;
        /// <summary>
        /// Next value written as a MatchTermId. It goes up by one for every MatchTerm element,
        /// counted across all query terms and calls, not per query term.
        /// </summary>
        protected int matchTermIDCounter;

        /// <summary>
        /// Bare file name that the single-document methods join to the XmlFilePath setting plus a
        /// MatchedServices subfolder; it is not a full path.
        /// </summary>
        public string xmlPath;
        /// <summary>
        /// Backing field for xmlUri: the file that the term-writing methods and the single-document
        /// UpdateOverallMatchScore load and then overwrite in full.
        /// </summary>
        private string _xmlUri;
        /// <summary>
        /// File names walked by the overloads that take a bool; each name is joined to the same
        /// folders that xmlPath is joined to.
        /// </summary>
        public string[] xmlPaths;

        /// <summary>
        /// Plain pass-through property; setting it changes which file later write calls load and
        /// save.
        /// </summary>
        public string xmlUri
        {
            get
            {
                return _xmlUri;
            }
            set
            {
                _xmlUri = value;
            }
        }

        /// <summary>
        /// Captured once when the object is built. It is null if the object is built outside an
        /// HTTP request, and the error output and the Cache lookups below go through it.
        /// </summary>
        protected HttpContext context = HttpContext.Current;

        /// <summary>
        /// Constructor method when only a single doc is being used with an algorithm.
        /// </summary>
        /// <param name="xmlUri">The URI of the depository for len XMLs</param>
        public WriteMatchedServices_WS(string xmlUri, string xmlPath)
        {
            // Only xmlPath is set here, so xmlPaths stays null and the overloads that loop over it
            // need an object built with the other constructor.
            this.xmlPath = xmlPath;
            this.xmlUri = xmlUri;
        }

        /// <summary>
        /// Constructor method when the quick algorithms are being used with many docs of different use cases.
        /// </summary>
        /// <param name="xmlUri">The URI of the depository for len XMLs</param>
        /// <param name="xmlPaths">An array of the names of all of the docs.</param>
        public WriteMatchedServices_WS(string xmlUri, string[] xmlPaths)
        {
            // Only xmlPaths is set here, so xmlPath stays null; the single-document methods that
            // build paths from xmlPath expect the other constructor.
            this.xmlPaths = xmlPaths;
            this.xmlUri = xmlUri;
        }

        /// <summary>
        /// Sets the counters used to number the QueryTerm and MatchTerm
        /// elements written to the XML doc.
        /// </summary>
        /// <param name="queryTermID">Next ID to assign to a QueryTerm element</param>
        /// <param name="matchTermID">Next ID to assign to a MatchTerm element</param>
        public void AssignTermIDCounter(int queryTermID, int matchTermID)
        {
            // Lets numbering go on from an earlier run, for example from values read back through
            // the two getters. After AssignTermIDCounter(10, 50), one query term with two matches
            // is written as QueryTermId 10 with MatchTermIds 50 and 51, and the counters are left
            // at 11 and 52.
            queryTermIDCounter = queryTermID;
            matchTermIDCounter = matchTermID;
        }

        /// <summary>
        /// Returns the current value of the query term ID counter.
        /// </summary>
        public int GetQueryTermIDCounter()
        {
            // The value returned has not been used yet; it is the id the next QueryTerm will get.
            return queryTermIDCounter;
        }

        /// <summary>
        /// Returns the id the next MatchTerm will get, which is one past the last MatchTermId
        /// written.
        /// </summary>
        public int GetMatchTermIDCounter()
        {
            return matchTermIDCounter;
        }

        /// <summary>
        /// Used to add matched system components.
        /// </summary>
        public void WriteSystemCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int reqID)
        {
            // The file is reloaded on every call, so each call builds on what the previous call
            // saved. SystemName goes to ServiceGoal, Other to Miscellanous, and FunctReq or
            // NonFunctReq to ShortServiceDescription. Any other type loads the file and writes
            // nothing.
            bool success = true;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlUri);

                if (attributeType == "SystemName")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceGoal", serviceId, reqID, attributeType);
                }
                if (attributeType == "Other")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Miscellanous", serviceId, reqID, attributeType);
                }
                // For these two types the helper also wraps the SingleTerm block in an element
                // named after the type, carrying reqID as its id attribute.
                if (attributeType == "FunctReq" || attributeType == "NonFunctReq")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription", serviceId, reqID, attributeType);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a service id whose Description element cannot be found,
                // is written to the current HTTP response and swallowed. The method returns
                // normally either way.
                success = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        /// <summary>
        /// Used to add matched use case components when one doc is being used with an algorithm.
        /// </summary>
        public void WriteUseCaseCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int reqID)
        {
            // Same flow as WriteSystemCompToXml with a larger table. Precis, FunctReq and
            // NonFunctReq all land in ShortServiceDescription, SuccessEnd maps to PostConditions,
            // and an unlisted type writes nothing.
            bool success = true;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlUri);

                if (attributeType == "UseCaseName")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceGoal", serviceId, reqID, attributeType);
                }
                if (attributeType == "Actors")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceConsumers", serviceId, reqID, attributeType);
                }
                if (attributeType == "Precis")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription", serviceId, reqID, attributeType);
                }
                if (attributeType == "ProblemStmt")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceRationale", serviceId, reqID, attributeType);
                }
                if (attributeType == "Assumptions")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Assumptions", serviceId, reqID, attributeType);
                }
                if (attributeType == "Preconditions")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "PreConditions", serviceId, reqID, attributeType);
                }
                if (attributeType == "SuccessEnd")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "PostConditions", serviceId, reqID, attributeType);
                }
                if (attributeType == "Other")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Miscellanous", serviceId, reqID, attributeType);
                }
                if (attributeType == "FunctReq" || attributeType == "NonFunctReq")
                {
                    CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription", serviceId, reqID, attributeType);
                }
            }
            catch (Exception e)
            {
                success = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        /// <summary>
        /// Used to add matched action components when one doc is being used with an algorithm.
        /// </summary>
        public void WriteActionCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int actionID, int reqID)
        {
            // Same mapping idea for actions, except the block is placed inside an Action element
            // tagged with actionID. Only Actors, ActionDescription, FunctReq and NonFunctReq are
            // handled.
            bool success = true;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlUri);

                if (attributeType == "Actors")
                {
                    CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "ServiceConsumers", serviceId, actionID, reqID, attributeType);
                }
                if (attributeType == "ActionDescription")
                {
                    CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "LongServiceDescription", serviceId, actionID, reqID, attributeType);
                }
                if (attributeType == "FunctReq" || attributeType == "NonFunctReq")
                {
                    CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "ShortServiceDescription", serviceId, actionID, reqID, attributeType);
                }
            }
            catch (Exception e)
            {
                success = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        /// <summary>
        /// This method is used to write matched terms to already existing service
        /// description elements in the XML doc.
        /// </summary>
        /// <param name="ServiceDescrAttributeType">
        /// ServiceGoal, ServiceConsumer, etc.
        /// </param>
        private void CreateXmlElementAndAttributeFromMatchedTerms(XmlDocument xmlDoc, Hashtable matchedSingleTermList, string ServiceDescrAttributeType, long serviceId, int reqID, string attributeType)
        {
            // Builds one SingleTerm element. It holds a QueryTerm for each key of the table, and
            // each key must be a string whose value is an ArrayList of SingleTerm objects, or the
            // casts throw. An empty table still appends an empty SingleTerm. Hashtable enumeration
            // order is not insertion order, so QueryTerm order and id assignment follow the
            // table's internal order.
            XmlElement newElement = xmlDoc.CreateElement("SingleTerm");

            foreach (string key in matchedSingleTermList.Keys)
            {
                ArrayList matchTerms = (ArrayList)matchedSingleTermList[key];
                XmlElement newQueryTermNode;

                newQueryTermNode = xmlDoc.CreateElement("QueryTerm");
                XmlAttribute idQt = xmlDoc.CreateAttribute("QueryTermId");
                // The post-increment writes the current counter value and then advances it. A
                // failure later in this method still leaves the counters advanced.
                idQt.Value = (this.queryTermIDCounter++).ToString();
                XmlAttribute queryAttribute = xmlDoc.CreateAttribute("QueryTerm");
                queryAttribute.Value = key;
                newQueryTermNode.SetAttributeNode(idQt);
                newQueryTermNode.SetAttributeNode(queryAttribute);

                for (int i = 0; i < matchTerms.Count; i++)
                {
                    XmlElement matchTermNode;
                    SingleTerm currentMatchTerm = (SingleTerm)matchTerms[i];
                    matchTermNode = xmlDoc.CreateElement("MatchTerm");
                    XmlAttribute idMt = xmlDoc.CreateAttribute("MatchTermId");
                    idMt.Value = (this.matchTermIDCounter++).ToString();
                    XmlAttribute matchAttribute = xmlDoc.CreateAttribute("MatchValue");
                    matchAttribute.Value = (currentMatchTerm.MatchValue).ToString();
                    matchTermNode.SetAttributeNode(idMt);
                    matchTermNode.SetAttributeNode(matchAttribute);
                    // A term whose ExpType is "original" gets no ExpansionType attribute; any
                    // other value is copied into it as is.
                    if (currentMatchTerm.ExpType != "original")
                    {
                        XmlAttribute expTypeAttribute = xmlDoc.CreateAttribute("ExpansionType");
                        expTypeAttribute.Value = (currentMatchTerm.ExpType).ToString();
                        matchTermNode.SetAttributeNode(expTypeAttribute);
                    }
                    // The matched word or phrase becomes the element text, so XML special
                    // characters in it are escaped on save.
                    matchTermNode.InnerText = currentMatchTerm.TermValue;
                    newQueryTermNode.AppendChild(matchTermNode);
                }
                newElement.AppendChild(newQueryTermNode);
            }

            // For serviceId 99 the query is
            // /MatchedServices/MatchedService[normalize-space(ServiceId)=99]/Facet/FacetSpecificationData/Description/ServiceGoal.
            // Because the literal is a number the comparison is numeric, and normalize-space
            // ignores spaces around the stored id. Only the first match is used. If none matches,
            // the null result throws on AppendChild before the save, so the file stays unchanged.
            XmlNode serviceDescriptionNode = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService" +
                "[normalize-space(ServiceId)=" + serviceId.ToString().Trim() + "]/Facet/FacetSpecificationData/Description/" + ServiceDescrAttributeType);

            // Requirement terms get their own wrapper. For NonFunctReq with reqID 3 the result is
            // NonFunctReq NonFunctReqId="3" containing the SingleTerm, so blocks from different
            // requirements stay apart under one ShortServiceDescription.
            if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
            {
                XmlElement element = xmlDoc.CreateElement(attributeType);
                XmlAttribute id = xmlDoc.CreateAttribute(attributeType + "Id");
                id.Value = reqID.ToString();
                element.SetAttributeNode(id);
                element.AppendChild(newElement);
                serviceDescriptionNode.AppendChild(element);
            }
            else
                serviceDescriptionNode.AppendChild(newElement);

            // Rewrites the whole file at xmlUri with 4-space indentation. Because the save happens
            // here, every call to a Write method writes the file once.
            XmlTextWriter xmlwriter = new XmlTextWriter(xmlUri, null);
            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.Indentation = 4;
            xmlDoc.Save(xmlwriter);
            xmlwriter.Flush();
            xmlwriter.Close();
        }

        /// <summary>
        /// Works like CreateXmlElementAndAttributeFromMatchedTerms but nests everything in a new
        /// Action element. For FunctReq with actionID 2 and reqID 5, the path is
        /// ShortServiceDescription, then Action ActionId="2", then FunctReq FunctReqId="5", then
        /// SingleTerm. Each call adds a new Action element even if one with the same id already
        /// exists.
        /// </summary>
        private void CreateXmlElementAndAttributeFromMatchedTermsForAction(XmlDocument xmlDoc, Hashtable matchedSingleTermList, string ServiceDescrAttributeType, long serviceId, int actionID, int reqID, string attributeType)
        {
            XmlElement action = xmlDoc.CreateElement("Action");
            XmlAttribute id = xmlDoc.CreateAttribute("ActionId");
            id.Value = actionID.ToString();
            action.SetAttributeNode(id);

            XmlElement newElement = xmlDoc.CreateElement("SingleTerm");

            foreach (string key in matchedSingleTermList.Keys)
            {
                ArrayList matchTerms = (ArrayList)matchedSingleTermList[key];
                XmlElement newQueryTermNode;

                newQueryTermNode = xmlDoc.CreateElement("QueryTerm");
                XmlAttribute idQt = xmlDoc.CreateAttribute("QueryTermId");
                // This method uses the same two counters as the non-action helper, so ids continue
                // one sequence across both kinds of block.
                idQt.Value = (this.queryTermIDCounter++).ToString();
                XmlAttribute queryAttribute = xmlDoc.CreateAttribute("QueryTerm");
                queryAttribute.Value = key;
                newQueryTermNode.SetAttributeNode(idQt);
                newQueryTermNode.SetAttributeNode(queryAttribute);

                for (int i = 0; i < matchTerms.Count; i++)
                {
                    XmlElement matchTermNode;
                    SingleTerm currentMatchTerm = (SingleTerm)matchTerms[i];
                    matchTermNode = xmlDoc.CreateElement("MatchTerm");
                    XmlAttribute idMt = xmlDoc.CreateAttribute("MatchTermId");
                    idMt.Value = (this.matchTermIDCounter++).ToString();
                    XmlAttribute matchAttribute = xmlDoc.CreateAttribute("MatchValue");
                    matchAttribute.Value = (currentMatchTerm.MatchValue).ToString();
                    matchTermNode.SetAttributeNode(idMt);
                    matchTermNode.SetAttributeNode(matchAttribute);
                    if (currentMatchTerm.ExpType != "original")
                    {
                        XmlAttribute expTypeAttribute = xmlDoc.CreateAttribute("ExpansionType");
                        expTypeAttribute.Value = (currentMatchTerm.ExpType).ToString();
                        matchTermNode.SetAttributeNode(expTypeAttribute);
                    }
                    matchTermNode.InnerText = currentMatchTerm.TermValue;
                    newQueryTermNode.AppendChild(matchTermNode);
                }
                newElement.AppendChild(newQueryTermNode);
            }

            // Same lookup as in the non-action helper; a missing service or Description child
            // throws before anything is saved.
            XmlNode serviceDescriptionNode = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService" +
                "[normalize-space(ServiceId)=" + serviceId.ToString().Trim() + "]/Facet/FacetSpecificationData/Description/" + ServiceDescrAttributeType);

            // The requirement wrapper sits inside the Action element, not directly under the
            // Description child.
            if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
            {
                XmlElement element = xmlDoc.CreateElement(attributeType);
                XmlAttribute idAttr = xmlDoc.CreateAttribute(attributeType + "Id");
                idAttr.Value = reqID.ToString();
                element.SetAttributeNode(idAttr);
                element.AppendChild(newElement);
                action.AppendChild(element);
                serviceDescriptionNode.AppendChild(action);
            }
            else
            {
                action.AppendChild(newElement);
                serviceDescriptionNode.AppendChild(action);
            }

            XmlTextWriter xmlwriter = new XmlTextWriter(xmlUri, null);
            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.Indentation = 4;
            xmlDoc.Save(xmlwriter);
            xmlwriter.Flush();
            xmlwriter.Close();
        }

        /// <summary>
        /// This method is called after all of the inner component matching is
        /// done. It takes all of the doc values obtained and creates a new
        /// atrribute in that doc, for example:
        /// ...MatchedService[ServiceId = '99']" OverallMatchValue="6"
        /// </summary>
        /// <param name="overallScoreValues">keys  = serviceIds
        ///                                  values = overallScores</param>
        public void UpdateOverallMatchScore(Hashtable overallScoreValues)
        {
            // Keys are service ids and values are scores, both turned into text with ToString;
            // {99: 6} gives the MatchedService whose ServiceId is 99 the attribute
            // OverallMatchValue="6". Ids not present in the document are skipped. Running it again
            // with the same id replaces the value, because XmlAttributeCollection.Append drops an
            // existing attribute with the same name.
            bool success = true;

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xmlUri);

                foreach (object key in overallScoreValues.Keys)
                {
                    string overallMatchValueStr = overallScoreValues[key].ToString();
                    XmlAttribute attribute = xmlDocument.CreateAttribute("OverallMatchValue");
                    attribute.Value = overallMatchValueStr;
                    // The key is placed into the XPath as is, so it must be a value XPath can
                    // compare with normalize-space(ServiceId), such as a plain number.
                    XmlNode matchedServiceNode = xmlDocument.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)=" + key.ToString() + "]");

                    if (matchedServiceNode != null)
                    {
                        XmlAttributeCollection xmlNodeAttributes = matchedServiceNode.Attributes;
                        xmlNodeAttributes.Append(attribute);

                        // The file is saved once for each service found, so updating n services
                        // writes the file n times; only the last save holds all the scores.
                        XmlTextWriter xmlwriter = new XmlTextWriter(xmlUri, null);
                        xmlwriter.Formatting = Formatting.Indented;
                        xmlwriter.Indentation = 4;
                        xmlDocument.Save(xmlwriter);
                        xmlwriter.Flush();
                        xmlwriter.Close();
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        public void UpdateOverallMatchScore(Hashtable overallScoreValues, bool manyDocs)
        {
            // Applies the same score table to every file under
            // XmlFilePath\MatchedServices\Detailed named in xmlPaths. The try wraps the whole
            // loop, so a failure on one file skips the files after it, while earlier files keep
            // their saved changes.
            bool success = true;

            try
            {
                // The loop variable hides the xmlPath field, so the field plays no part here.
                foreach (string xmlPath in xmlPaths)
                {
                    string detailedDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(detailedDocPath);

                    foreach (object key in overallScoreValues.Keys)
                    {
                        string overallMatchValueStr = overallScoreValues[key].ToString();
                        XmlAttribute attribute = xmlDocument.CreateAttribute("OverallMatchValue");
                        attribute.Value = overallMatchValueStr;
                        XmlNode matchedServiceNode = xmlDocument.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)=" + key.ToString() + "]");

                        if (matchedServiceNode != null)
                        {
                            XmlAttributeCollection xmlNodeAttributes = matchedServiceNode.Attributes;
                            xmlNodeAttributes.Append(attribute);

                            XmlTextWriter xmlwriter = new XmlTextWriter(detailedDocPath, null);
                            xmlwriter.Formatting = Formatting.Indented;
                            xmlwriter.Indentation = 4;
                            xmlDocument.Save(xmlwriter);
                            xmlwriter.Flush();
                            xmlwriter.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
                context.Response.Write("Exception: " + e.ToString());
            }
        }

        /// <summary>
        /// This method takes the XML doc created, which contains MatchedService elements,
        /// and removes any terms from the ServiceDescription attributes. This doc is used to 
        /// create the tables on the UI pages.
        /// </summary>
        /// <param name="xmlDocType">Whether the doc is the Basic or ESDResults version</param>
        public void WriteDifferentVersionMatchedServicesToXml(string xmlDocType)
        {
            // Builds the display file from the Detailed file. There is no try here, so exceptions
            // reach the caller. A type other than Basic or ESDResults loads the detailed file and
            // writes nothing.
            XmlDocument detailedXmlDoc = new XmlDocument();
            string detailedDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
            detailedXmlDoc.Load(detailedDocPath);

            XmlDocument basicXmlDoc = new XmlDocument();

            if (xmlDocType.Equals("Basic"))
            {
                // For xmlPath q1.xml this is
                // XmlFilePath\MatchedServices\Basic\NotOrdered_Basic_q1.xml, the exact name
                // TransformXmlToSortedXml reads.
                string basicDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;

                // Writes a file holding only an empty MatchedServices root, then loads it, so
                // basicXmlDoc has a DocumentElement to append to. Any earlier file with that name
                // is replaced.
                XmlTextWriter xmlwriter = new XmlTextWriter(basicDocPath, null);
                xmlwriter.Formatting = Formatting.Indented;
                xmlwriter.Indentation = 4;
                xmlwriter.WriteStartDocument();
                xmlwriter.WriteStartElement("MatchedServices");
                xmlwriter.WriteEndElement();
                xmlwriter.Flush();
                xmlwriter.Close();

                basicXmlDoc.Load(basicDocPath);

                XmlNodeList windXmlNodes = detailedXmlDoc.SelectNodes("/MatchedServices/MatchedService");
                for (int i = 0; i < windXmlNodes.Count; i++)
                {
                    XmlNode xmlNode = windXmlNodes.Item(i);

                    XmlElement service = basicXmlDoc.CreateElement("MatchedService");
                    XmlNode serviceId = xmlNode.SelectSingleNode("child::ServiceId");
                    XmlNode serviceName = xmlNode.SelectSingleNode("child::ServiceName");
                    // descendant:: returns the first ShortServiceDescription anywhere below the
                    // service in document order, here the one under the Description element. If a
                    // service has none, the next line throws.
                    XmlNode shortServiceDescription = xmlNode.SelectSingleNode("descendant::ShortServiceDescription");
                    // Only the first SingleTerm child is removed, and only from the in-memory
                    // detailed document, which is never saved, so the Detailed file keeps its
                    // terms. The remaining first child supplies the text, as GetTextFromXmlOnly
                    // explains.
                    XmlNode singleTermsPortion = shortServiceDescription.SelectSingleNode("child::SingleTerm");

                    XmlElement terseShortServiceDescription = basicXmlDoc.CreateElement("ShortServiceDescription");
                    if (singleTermsPortion != null)
                        shortServiceDescription.RemoveChild(singleTermsPortion);
                    terseShortServiceDescription.InnerText = GetTextFromXmlOnly(shortServiceDescription);

                    XmlAttributeCollection xmlAttributes = xmlNode.Attributes;
                    // Stays empty when the service has no OverallMatchValue attribute, which gives
                    // an empty OverallMatchValue element.
                    string overallScore = "";
                    for (int j = 0; j < xmlAttributes.Count; j++)
                    {
                        if (xmlAttributes.Item(j).Name.Equals("OverallMatchValue"))
                            overallScore = xmlAttributes.Item(j).Value;
                    }

                    XmlElement overallMatchValue = basicXmlDoc.CreateElement("OverallMatchValue");
                    overallMatchValue.InnerText = overallScore;

                    // Nodes from the detailed document must be imported into basicXmlDoc before
                    // they can be appended there; appending a node owned by another document
                    // throws.
                    XmlNode clonedServiceIdNode = serviceId.CloneNode(true);
                    XmlNode clonedServiceNameNode = serviceName.CloneNode(true);

                    XmlNode newServiceId = basicXmlDoc.ImportNode(clonedServiceIdNode, true);
                    XmlNode newServiceName = basicXmlDoc.ImportNode(clonedServiceNameNode, true);

                    service.AppendChild(newServiceId);
                    service.AppendChild(newServiceName);
                    // Child order ServiceId, ServiceName, ShortServiceDescription,
                    // OverallMatchValue matches what FilterResults reads back with child:: paths.
                    service.AppendChild(terseShortServiceDescription);
                    service.AppendChild(overallMatchValue);

                    basicXmlDoc.DocumentElement.AppendChild(service);
                }

                // Overwrites the skeleton file with the filled document.
                XmlTextWriter basicXmlwriter = new XmlTextWriter(basicDocPath, null);
                basicXmlwriter.Formatting = Formatting.Indented;
                basicXmlwriter.Indentation = 4;
                basicXmlDoc.Save(basicXmlwriter);
                basicXmlwriter.Flush();
                basicXmlwriter.Close();
            }
            else if (xmlDocType.Equals("ESDResults"))
            {
                // The use-case id is part of the file name: with SelectedUCID 7 and xmlPath q1.xml
                // the file is MatchedServices\ESDResults\ESDResults_7_q1.xml, and with no cached
                // id it is ESDResults_0_q1.xml.
                int useCaseID = GetCurrentUseCaseID();
                string basicDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\ESDResults\\" + xmlDocType + "_" + useCaseID.ToString() + "_" + xmlPath;

                XmlTextWriter xmlwriter = new XmlTextWriter(basicDocPath, null);
                xmlwriter.Formatting = Formatting.Indented;
                xmlwriter.Indentation = 4;
                xmlwriter.WriteStartDocument();
                xmlwriter.WriteStartElement("ESDResults");
                // The root's id attribute comes from the CurrentQueryID cache entry and is an
                // empty string when that entry is absent.
                string id = "";
                if (context.Cache["CurrentQueryID"] != null)
                    id = context.Cache["CurrentQueryID"].ToString();
                xmlwriter.WriteAttributeString("id", id);
                xmlwriter.WriteEndElement();
                xmlwriter.Flush();
                xmlwriter.Close();

                basicXmlDoc.Load(basicDocPath);

                XmlNodeList windXmlNodes = detailedXmlDoc.SelectNodes("/MatchedServices/MatchedService");
                for (int i = 0; i < windXmlNodes.Count; i++)
                {
                    XmlNode xmlNode = windXmlNodes.Item(i);

                    XmlElement service = basicXmlDoc.CreateElement("Service");
                    // Each MatchedService must have a Specification child, because a null here
                    // throws on CloneNode. The copy is wrapped in a Service element, and nothing
                    // else from the service is carried over.
                    XmlNode clonedSpecNode = xmlNode.SelectSingleNode("child::Specification");
                    XmlNode spec = clonedSpecNode.CloneNode(true);
                    XmlNode newSpec = basicXmlDoc.ImportNode(spec, true);

                    service.AppendChild(newSpec);

                    basicXmlDoc.DocumentElement.AppendChild(service);
                }

                XmlTextWriter basicXmlwriter = new XmlTextWriter(basicDocPath, null);
                basicXmlwriter.Formatting = Formatting.Indented;
                basicXmlwriter.Indentation = 4;
                basicXmlDoc.Save(basicXmlwriter);
                basicXmlwriter.Flush();
                basicXmlwriter.Close();
            }
        }

        /// <summary>
        /// Runs the single-document logic for each name in xmlPaths, each with its own Detailed
        /// input and output file. With no try, an exception stops the loop and leaves earlier files
        /// written.
        /// </summary>
        public void WriteDifferentVersionMatchedServicesToXml(string xmlDocType, bool manyDocs)
        {
            foreach (string xmlPath in xmlPaths)
            {
                XmlDocument detailedXmlDoc = new XmlDocument();
                string detailedDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
                detailedXmlDoc.Load(detailedDocPath);

                XmlDocument basicXmlDoc = new XmlDocument();

                if (xmlDocType.Equals("Basic"))
                {
                    string basicDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;

                    XmlTextWriter xmlwriter = new XmlTextWriter(basicDocPath, null);
                    xmlwriter.Formatting = Formatting.Indented;
                    xmlwriter.Indentation = 4;
                    xmlwriter.WriteStartDocument();
                    xmlwriter.WriteStartElement("MatchedServices");
                    xmlwriter.WriteEndElement();
                    xmlwriter.Flush();
                    xmlwriter.Close();

                    basicXmlDoc.Load(basicDocPath);

                    XmlNodeList windXmlNodes = detailedXmlDoc.SelectNodes("/MatchedServices/MatchedService");
                    for (int i = 0; i < windXmlNodes.Count; i++)
                    {
                        XmlNode xmlNode = windXmlNodes.Item(i);

                        XmlElement service = basicXmlDoc.CreateElement("MatchedService");
                        XmlNode serviceId = xmlNode.SelectSingleNode("child::ServiceId");
                        XmlNode serviceName = xmlNode.SelectSingleNode("child::ServiceName");
                        XmlNode shortServiceDescription = xmlNode.SelectSingleNode("descendant::ShortServiceDescription");
                        // As in the single-document version, only the first SingleTerm child is
                        // removed, and only in memory.
                        XmlNode singleTermsPortion = shortServiceDescription.SelectSingleNode("child::SingleTerm");

                        XmlElement terseShortServiceDescription = basicXmlDoc.CreateElement("ShortServiceDescription");
                        if (singleTermsPortion != null)
                            shortServiceDescription.RemoveChild(singleTermsPortion);
                        terseShortServiceDescription.InnerText = GetTextFromXmlOnly(shortServiceDescription);

                        XmlAttributeCollection xmlAttributes = xmlNode.Attributes;
                        string overallScore = "";
                        for (int j = 0; j < xmlAttributes.Count; j++)
                        {
                            if (xmlAttributes.Item(j).Name.Equals("OverallMatchValue"))
                                overallScore = xmlAttributes.Item(j).Value;
                        }

                        XmlElement overallMatchValue = basicXmlDoc.CreateElement("OverallMatchValue");
                        overallMatchValue.InnerText = overallScore;

                        XmlNode clonedServiceIdNode = serviceId.CloneNode(true);
                        XmlNode clonedServiceNameNode = serviceName.CloneNode(true);

                        XmlNode newServiceId = basicXmlDoc.ImportNode(clonedServiceIdNode, true);
                        XmlNode newServiceName = basicXmlDoc.ImportNode(clonedServiceNameNode, true);

                        service.AppendChild(newServiceId);
                        service.AppendChild(newServiceName);
                        service.AppendChild(terseShortServiceDescription);
                        service.AppendChild(overallMatchValue);

                        basicXmlDoc.DocumentElement.AppendChild(service);
                    }

                    XmlTextWriter basicXmlwriter = new XmlTextWriter(basicDocPath, null);
                    basicXmlwriter.Formatting = Formatting.Indented;
                    basicXmlwriter.Indentation = 4;
                    basicXmlDoc.Save(basicXmlwriter);
                    basicXmlwriter.Flush();
                    basicXmlwriter.Close();
                }
                else if (xmlDocType.Equals("ESDResults"))
                {
                    int useCaseID = GetCurrentUseCaseID();
                    // Concatenating the int gives the same text as ToString, so the names match
                    // those of the single-document version.
                    string basicDocPath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\ESDResults\\" + xmlDocType + "_" + useCaseID + "_" + xmlPath;

                    XmlTextWriter xmlwriter = new XmlTextWriter(basicDocPath, null);
                    xmlwriter.Formatting = Formatting.Indented;
                    xmlwriter.Indentation = 4;
                    xmlwriter.WriteStartDocument();
                    xmlwriter.WriteStartElement("ESDResults");
                    string id = "";
                    if (context.Cache["CurrentQueryID"] != null)
                        id = context.Cache["CurrentQueryID"].ToString();
                    xmlwriter.WriteAttributeString("id", id);
                    xmlwriter.WriteEndElement();
                    xmlwriter.Flush();
                    xmlwriter.Close();

                    basicXmlDoc.Load(basicDocPath);

                    XmlNodeList windXmlNodes = detailedXmlDoc.SelectNodes("/MatchedServices/MatchedService");
                    for (int i = 0; i < windXmlNodes.Count; i++)
                    {
                        XmlNode xmlNode = windXmlNodes.Item(i);

                        XmlElement service = basicXmlDoc.CreateElement("Service");
                        XmlNode clonedSpecNode = xmlNode.SelectSingleNode("child::Specification");
                        XmlNode spec = clonedSpecNode.CloneNode(true);
                        XmlNode newSpec = basicXmlDoc.ImportNode(spec, true);

                        service.AppendChild(newSpec);

                        basicXmlDoc.DocumentElement.AppendChild(service);
                    }

                    XmlTextWriter basicXmlwriter = new XmlTextWriter(basicDocPath, null);
                    basicXmlwriter.Formatting = Formatting.Indented;
                    basicXmlwriter.Indentation = 4;
                    basicXmlDoc.Save(basicXmlwriter);
                    basicXmlwriter.Flush();
                    basicXmlwriter.Close();
                }
            }
        }

        /// <summary>
        /// Returns 0 when no SelectedUCID is cached.
        /// </summary>
        private int GetCurrentUseCaseID()
        {
            // Convert.ToInt32 accepts a cached int or numeric string, so "12" gives 12; a
            // non-numeric value throws FormatException.
            int useCaseID = 0;
            if (context.Cache["SelectedUCID"] != null)
                useCaseID = Convert.ToInt32(context.Cache["SelectedUCID"]);

            return useCaseID;
        }

        /// <summary>
        /// Reads Basic\NotOrdered_{xmlDocType}_{xmlPath} and writes the stylesheet's output to
        /// Basic\{xmlDocType}_{xmlPath}. Within this class only the Basic branch of
        /// WriteDifferentVersionMatchedServicesToXml produces a NotOrdered_ file, so that call must
        /// come first. The sort rule lives in Sort_SR.xsl, not in this code.
        /// </summary>
        public void TransformXmlToSortedXml(string xmlDocType)
        {
            XmlDocument originalDoc = new XmlDocument();
            string setting = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;
            originalDoc.Load(setting);

            XmlElement root = originalDoc.DocumentElement;
            // The navigator starts at the root element, so the stylesheet sees MatchedServices as
            // its context.
            System.Xml.XPath.XPathNavigator originaldocNavigator = root.CreateNavigator();

            System.Xml.Xsl.XslTransform sortTransformation = new System.Xml.Xsl.XslTransform();
            string sortRule = SettingsTool.GetSetting("AppPath") + "XSLT\\Sort_SR.xsl";
            sortTransformation.Load(sortRule);

            string sortedMatchedServices = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" + xmlDocType + "_" + xmlPath;
            XmlTextWriter writer = new XmlTextWriter(sortedMatchedServices, null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            // The XML declaration is written before the transform output, since the writer is
            // handed to the transform already started.
            writer.WriteStartDocument();
            sortTransformation.Transform(originaldocNavigator, null, writer, null);
            writer.Flush();
            writer.Close();
        }

        public void TransformXmlToSortedXml(string xmlDocType, bool manyDocs)
        {
            // Loads the stylesheet again for each file; every document is sorted by the same rule
            // into its own Basic\{xmlDocType}_{name} file.
            foreach (string xmlPath in xmlPaths)
            {
                XmlDocument originalDoc = new XmlDocument();
                string setting = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\NotOrdered_" + xmlDocType + "_" + xmlPath;
                originalDoc.Load(setting);

                XmlElement root = originalDoc.DocumentElement;
                System.Xml.XPath.XPathNavigator originaldocNavigator = root.CreateNavigator();

                System.Xml.Xsl.XslTransform sortTransformation = new System.Xml.Xsl.XslTransform();
                string sortRule = SettingsTool.GetSetting("AppPath") + "XSLT\\Sort_SR.xsl";
                sortTransformation.Load(sortRule);

                string sortedMatchedServices = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" + xmlDocType + "_" + xmlPath;
                XmlTextWriter writer = new XmlTextWriter(sortedMatchedServices, null);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;
                writer.WriteStartDocument();
                sortTransformation.Transform(originaldocNavigator, null, writer, null);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Keeps only the first maxResults MatchedService entries of the sorted file and writes
        /// them back over that same file. With 25 services and maxResults 10, entries 1 to 10
        /// remain; with maxResults 50 the limit drops to 25. Zero or a negative value leaves an
        /// empty MatchedServices root.
        /// </summary>
        public void FilterResults(int maxResults, string xmlDocType)
        {
            XmlDocument originalDoc = new XmlDocument();
            string filepath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" + xmlDocType + "_" + xmlPath;
            // The full document must be in memory before the next step empties the file, since
            // input and output share one path.
            originalDoc.Load(filepath);

            XmlDocument onlyTopResultsDoc = new XmlDocument();

            XmlTextWriter xmlwriter = new XmlTextWriter(filepath, null);
            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.Indentation = 4;
            xmlwriter.WriteStartDocument();
            xmlwriter.WriteStartElement("MatchedServices");
            xmlwriter.WriteEndElement();
            xmlwriter.Flush();
            xmlwriter.Close();
            onlyTopResultsDoc.Load(filepath);

            // The node list belongs to the in-memory original, so later rewrites of the file do
            // not change it.
            XmlNodeList windXmlNodes = originalDoc.SelectNodes("/MatchedServices/MatchedService");

            if (maxResults > windXmlNodes.Count)
                maxResults = windXmlNodes.Count;
            for (int i = 0; i < maxResults; i++)
            {
                XmlNode xmlNode = windXmlNodes.Item(i);

                XmlElement service = onlyTopResultsDoc.CreateElement("MatchedService");
                XmlNode serviceId = xmlNode.SelectSingleNode("child::ServiceId");
                XmlNode serviceName = xmlNode.SelectSingleNode("child::ServiceName");
                // These child:: lookups expect the layout written by the Basic branch and kept by
                // the sort stylesheet; a missing child throws on CloneNode.
                XmlNode shortServiceDescription = xmlNode.SelectSingleNode("child::ShortServiceDescription");
                XmlNode overallMatchValue = xmlNode.SelectSingleNode("child::OverallMatchValue");

                XmlNode clonedServiceIdNode = serviceId.CloneNode(true);
                XmlNode clonedServiceNameNode = serviceName.CloneNode(true);
                XmlNode clonedServiceDescrNode = shortServiceDescription.CloneNode(true);
                XmlNode clonedOverallMatchValueNode = overallMatchValue.CloneNode(true);

                XmlNode newServiceId = onlyTopResultsDoc.ImportNode(clonedServiceIdNode, true);
                XmlNode newServiceName = onlyTopResultsDoc.ImportNode(clonedServiceNameNode, true);
                XmlNode newServiceDescr = onlyTopResultsDoc.ImportNode(clonedServiceDescrNode, true);
                XmlNode newOverallMatchValue = onlyTopResultsDoc.ImportNode(clonedOverallMatchValueNode, true);

                service.AppendChild(newServiceId);
                service.AppendChild(newServiceName);
                service.AppendChild(newServiceDescr);
                service.AppendChild(newOverallMatchValue);

                onlyTopResultsDoc.DocumentElement.AppendChild(service);
            }

            // Replaces the skeleton with the kept entries, in their sorted order.
            XmlTextWriter writer = new XmlTextWriter(filepath, null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            onlyTopResultsDoc.Save(writer);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Same trimming for each name in xmlPaths, each file trimmed in place.
        /// </summary>
        public void FilterResults(int maxResults, string xmlDocType, bool manyDocs)
        {
            foreach (string xmlPath in xmlPaths)
            {
                XmlDocument originalDoc = new XmlDocument();
                string filepath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" + xmlDocType + "_" + xmlPath;
                originalDoc.Load(filepath);

                XmlDocument onlyTopResultsDoc = new XmlDocument();

                XmlTextWriter xmlwriter = new XmlTextWriter(filepath, null);
                xmlwriter.Formatting = Formatting.Indented;
                xmlwriter.Indentation = 4;
                xmlwriter.WriteStartDocument();
                xmlwriter.WriteStartElement("MatchedServices");
                xmlwriter.WriteEndElement();
                xmlwriter.Flush();
                xmlwriter.Close();
                onlyTopResultsDoc.Load(filepath);

                XmlNodeList windXmlNodes = originalDoc.SelectNodes("/MatchedServices/MatchedService");

                // A separate copy of the limit is kept so that clamping for a short file does not
                // lower the limit used for the files after it.
                int docMaxResults = maxResults;
                if (docMaxResults > windXmlNodes.Count)
                    docMaxResults = windXmlNodes.Count;
                for (int i = 0; i < docMaxResults; i++)
                {
                    XmlNode xmlNode = windXmlNodes.Item(i);

                    XmlElement service = onlyTopResultsDoc.CreateElement("MatchedService");
                    XmlNode serviceId = xmlNode.SelectSingleNode("child::ServiceId");
                    XmlNode serviceName = xmlNode.SelectSingleNode("child::ServiceName");
                    XmlNode shortServiceDescription = xmlNode.SelectSingleNode("child::ShortServiceDescription");
                    XmlNode overallMatchValue = xmlNode.SelectSingleNode("child::OverallMatchValue");

                    XmlNode clonedServiceIdNode = serviceId.CloneNode(true);
                    XmlNode clonedServiceNameNode = serviceName.CloneNode(true);
                    XmlNode clonedServiceDescrNode = shortServiceDescription.CloneNode(true);
                    XmlNode clonedOverallMatchValueNode = overallMatchValue.CloneNode(true);

                    XmlNode newServiceId = onlyTopResultsDoc.ImportNode(clonedServiceIdNode, true);
                    XmlNode newServiceName = onlyTopResultsDoc.ImportNode(clonedServiceNameNode, true);
                    XmlNode newServiceDescr = onlyTopResultsDoc.ImportNode(clonedServiceDescrNode, true);
                    XmlNode newOverallMatchValue = onlyTopResultsDoc.ImportNode(clonedOverallMatchValueNode, true);

                    service.AppendChild(newServiceId);
                    service.AppendChild(newServiceName);
                    service.AppendChild(newServiceDescr);
                    service.AppendChild(newOverallMatchValue);

                    onlyTopResultsDoc.DocumentElement.AppendChild(service);
                }

                XmlTextWriter writer = new XmlTextWriter(filepath, null);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;
                onlyTopResultsDoc.Save(writer);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Returns the InnerText of the node's first child: the text itself for a text node, or all
        /// text under it for an element. A node with no children makes the indexer return null, so
        /// the InnerText access throws.
        /// </summary>
        private string GetTextFromXmlOnly(XmlNode node)
        {
            XmlNodeList singleTermNodes = node.ChildNodes;
            string xmlOnlyText = singleTermNodes[0].InnerText;
            return xmlOnlyText;
        }
    }
}
