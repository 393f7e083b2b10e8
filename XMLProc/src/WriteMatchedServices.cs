/*
 * Records term-matching results for candidate services in per-request XML files, then derives
 * condensed, sorted and truncated versions of those files. Each Write*CompToXml method loads a
 * detailed file under MatchedServices\Detailed and maps a requirement attribute type to a
 * description element. It then lets a shared private builder append QueryTerm and MatchTerm
 * elements, numbered by two running counters, and save the file. UpdateOverallMatchScore stamps an
 * OverallMatchValue attribute on each scored MatchedService. The derived files must be made in
 * order, because each step reads the file the previous one wrote: the Basic pass of
 * WriteDifferentVersionMatchedServicesToXml writes a NotOrdered_ file, TransformXmlToSortedXml
 * sorts it into <type>_<path>, and FilterResults trims that file in place. Every operation has a
 * single-file form using xmlPath and a manyDocs form looping over xmlPaths.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections;



using ClassComponents;
using System.Web;
namespace XMLProc
{
    /// <summary>
    /// Keeps no document in memory between calls: every public method reloads its file from disk
    /// and, where it changes it, saves it back, so only the two ID counters and the configured
    /// paths carry over from one call to the next.
    /// </summary>
    public class WriteMatchedServices
    {
          
        /// <summary>
        /// Next IDs to hand out: queryTermIDCounter grows by one per QueryTerm element and
        /// matchTermIDCounter by one per MatchTerm element, across all builder calls on this
        /// instance. Both start at 0 unless AssignTermIDCounter sets them.
        /// </summary>
        protected int queryTermIDCounter,matchTermIDCounter;
        /// <summary>
        /// File name under MatchedServices\Detailed, and suffix of the derived file names, for the
        /// single-file methods; it stays null when the array constructor is used.
        /// </summary>
        public string xmlPath;
        /// <summary>
        /// File names looped over by the overloads that take manyDocs; it stays null when the
        /// single-path constructor is used, so a given instance serves only one family of methods.
        /// </summary>
        public string[] xmlPaths;
        /// <summary>
        /// Captured once, when the object is built, so the instance keeps the request context
        /// current at construction; it is used to write caught exceptions to the response and to
        /// read the cache entries CurrentQueryID and SelectedUCID.
        /// </summary>
        protected HttpContext context = HttpContext.Current;

        public WriteMatchedServices(string xmlPath)
        {
            this.xmlPath = xmlPath;
        }
        public WriteMatchedServices(string[] xmlPaths)
        {
            this.xmlPaths = xmlPaths;
        }

        /// <summary>
        /// Sets the starting points of both counters, so a caller can continue numbering from an
        /// earlier instance. Example: AssignTermIDCounter(5, 10), then one builder call with two
        /// query terms matching 2 and 3 terms, writes QueryTermId 5 and 6 and MatchTermId 10 to 14;
        /// the getters then return 7 and 15.
        /// </summary>
        public void AssignTermIDCounter(int queryTermID,int matchTermID)
        {
            queryTermIDCounter = queryTermID;
            matchTermIDCounter = matchTermID; 
        }
        /// <summary>
        /// Returns the next QueryTermId that would be written, not the last one used.
        /// </summary>
        public int GetQueryTermIDCounter()
        {
            return queryTermIDCounter;
        }
        /// <summary>
        /// Returns the next MatchTermId that would be written; pair it with AssignTermIDCounter to
        /// carry numbering into another instance.
        /// </summary>
        public int GetMatchTermIDCounter()
        {
            return matchTermIDCounter;
        }
        

/*
*****************************************
        CASE I: Writes System as Requirement
*****************************************
*/

public void WriteSystemCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int reqID)
		{
		// Picks the description element for a system requirement by attribute type: SystemName
		// goes to ServiceGoal, Other to Miscellanous, and FunctReq or NonFunctReq to
		// ShortServiceDescription. Any other type loads the file and writes nothing. Any
		// exception, such as a missing file or a service without the target element, is caught and
		// written into the HTTP response rather than thrown.
		try
				{
                    XmlDocument xmlDoc=new XmlDocument();

			        // The setting is joined by plain concatenation, so the configured XmlFilePath
			        // must end with a path separator.
			        string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
					          +"MatchedServices\\Detailed\\"+this.xmlPath;

			        xmlDoc.Load(filePath);

                    // These checks are separate ifs rather than else-ifs, but attributeType holds
                    // a single value, so at most one of them runs.
                    if(attributeType == "SystemName")
                    {
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceGoal",
                            serviceId, reqID, attributeType);
                    }
                    if(attributeType == "Other")
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Miscellanous",
                            serviceId, reqID, attributeType);

                    if(attributeType == "FunctReq" || attributeType == "NonFunctReq")
                    {
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription",
                            serviceId, reqID, attributeType);
                    }

			}
			catch(Exception ex)
			{
                context.Response.Write("Exception: "+ex.ToString());
			}
        }
/*
*****************************************
        CASE II: Writes Use Case as Requirement
*****************************************
*/
public void WriteUseCaseCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int reqID)
		{
		// Same pattern for use-case requirements, with more types: UseCaseName to ServiceGoal,
		// Actors to ServiceConsumers, Precis to ShortServiceDescription, ProblemStmt to
		// ServiceRationale, Assumptions to Assumptions, Preconditions to PreConditions, SuccessEnd
		// to PostConditions and Other to Miscellanous. Unlisted types write nothing, and
		// exceptions end up in the response.
		try
				{
                    XmlDocument xmlDoc=new XmlDocument();

			        string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
					          +"MatchedServices\\Detailed\\"+this.xmlPath;

			        xmlDoc.Load(filePath);

                    if(attributeType == "UseCaseName")
                    {
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceGoal",
                            serviceId, reqID, attributeType);
                    }
                    
                    if(attributeType == "Actors")
					{
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceConsumers",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "Precis")
					{
						// Precis and the FunctReq/NonFunctReq branch share
						// ShortServiceDescription; the builder tells them apart only by wrapping
						// requirement terms in a FunctReq or NonFunctReq element.
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "ProblemStmt")
					{
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ServiceRationale",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "Assumptions")
					{
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Assumptions",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "Preconditions")
					{
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "PreConditions",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "SuccessEnd")
					{
						this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "PostConditions",
								serviceId, reqID, attributeType);
					}
					if(attributeType == "Other")
					{
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "Miscellanous",
                            serviceId, reqID, attributeType);
					}
                    if(attributeType == "FunctReq" || attributeType == "NonFunctReq")
                    {
                        this.CreateXmlElementAndAttributeFromMatchedTerms(xmlDoc, matchedSingleTermList, "ShortServiceDescription",
                            serviceId, reqID, attributeType);
                    }

				}
				catch(Exception ex)
				{
					 context.Response.Write("Exception: "+ex.ToString());
				}
		}

/*
*****************************************
        CASE III: Writes Action as Requirement
*****************************************
*/
public void WriteActionCompToXml(Hashtable matchedSingleTermList, string attributeType, long serviceId, int actionID, int reqID)
		{
		// Action requirements go through the Action builder, so every write here lands inside an
		// Action element that carries actionID: Actors to ServiceConsumers, ActionDescription to
		// LongServiceDescription, and FunctReq/NonFunctReq to ShortServiceDescription.
		try
				{
                    XmlDocument xmlDoc=new XmlDocument();
			        string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
					          +"MatchedServices\\Detailed\\" + xmlPath;

			        xmlDoc.Load(filePath);

                    if(attributeType == "Actors")
					{
						this.CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "ServiceConsumers",
								serviceId, actionID, reqID, attributeType);
					}
					if(attributeType == "ActionDescription")
					{
						this.CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "LongServiceDescription",
								serviceId, actionID, reqID, attributeType);
					}
                    if(attributeType == "FunctReq" || attributeType == "NonFunctReq")
                    {
                        this.CreateXmlElementAndAttributeFromMatchedTermsForAction(xmlDoc, matchedSingleTermList, "ShortServiceDescription",
                            serviceId, actionID, reqID, attributeType);
                    }

				}
				catch(Exception ex)
				{
					 context.Response.Write("Exception: "+ex.ToString());
				}
		}
        /*
         * **************************
         *  Structure of xml document
        <MatchedService>
            <ServiceId> 
            <ServiceName>
        -->#####################     
			<Specification>
                <Facet> 
                    <FacetSpecificationData>
                        <Description> 
                        <Actor> (n times) 
                            <SingleTerm> (n times)      
                        </Actor>
                        <Action> (n times)
                            <SingleTerm> (n times)
                        </Action>
                        <FunctReq> (n times)
                            <SingleTerm> (n times)
                        </FunctReq>
                        <NonFunctReq> (n times)
                            <SingleTerm> (n times)
                        </NonFunctReq> 	
                    </FacetSpecificationData>
                    <FacetSpecificationType>ServiceSpec</FacetSpecificationType>
                </Facet>
            </Specification>
        -->#####################
            </MatchedService>
         * 
         * *************************/
        
        private void CreateXmlElementAndAttributeFromMatchedTerms(XmlDocument xmlDoc, Hashtable matchedSingleTermList, 
            string ServiceDescrAttributeType, long serviceId, int reqID, string attributeType)
        {
            // One SingleTerm element collects every query term of this call, so a call adds
            // exactly one SingleTerm block to the target, whatever the number of keys; an empty
            // table still appends an empty SingleTerm.
            XmlElement mTermElem=xmlDoc.CreateElement("SingleTerm");
            
            // Keys come in Hashtable enumeration order, which is not insertion order, so
            // QueryTermId values follow that order rather than the order in which terms were
            // added.
            foreach(string queryTerm in matchedSingleTermList.Keys)
		    {
			    // Each value must be an ArrayList of SingleTerm objects; any other value type
			    // makes the cast throw, and the calling Write method catches it.
			    ArrayList matchedTerms=(ArrayList)matchedSingleTermList[queryTerm];
			    XmlElement queryTermElem=xmlDoc.CreateElement("QueryTerm");
			    XmlAttribute qTermID=xmlDoc.CreateAttribute("QueryTermId");
			    // Post-increment writes the current counter value and then advances the field, so
			    // IDs continue across later calls on this instance.
			    qTermID.Value = (this.queryTermIDCounter++).ToString();
			    XmlAttribute qTermAtt=xmlDoc.CreateAttribute("QueryTerm");
			    qTermAtt.Value=queryTerm;
			    queryTermElem.SetAttributeNode(qTermID);
			    queryTermElem.SetAttributeNode(qTermAtt);
			    for(int i=0; i<matchedTerms.Count; i++)
			    {
				    SingleTerm mTerm=(SingleTerm)matchedTerms[i];
				    XmlElement matchTermElem=xmlDoc.CreateElement("MatchTerm");

				    XmlAttribute matchTermID=xmlDoc.CreateAttribute("MatchTermId");
				    matchTermID.Value = (this.matchTermIDCounter++).ToString();
				    XmlAttribute matchValueAtt=xmlDoc.CreateAttribute("MatchValue");
				    matchValueAtt.Value=mTerm.MatchValue.ToString();
				    matchTermElem.SetAttributeNode(matchTermID);
				    matchTermElem.SetAttributeNode(matchValueAtt);
				    // Only expanded matches get an ExpansionType attribute; a term whose ExpType
				    // is the string original is written without one.
				    if(mTerm.ExpType != "original")
				    {
					    XmlAttribute matchExpAtt=xmlDoc.CreateAttribute("ExpansionType");
					    matchExpAtt.Value=mTerm.ExpType.ToString();
					    matchTermElem.SetAttributeNode(matchExpAtt);
				    }
				    // The matched term text becomes the element content. A match with ExpType
				    // synonym therefore looks like <MatchTerm MatchTermId="n" MatchValue="v"
				    // ExpansionType="synonym">term</MatchTerm>.
				    matchTermElem.InnerText=mTerm.TermValue;
				    queryTermElem.AppendChild(matchTermElem);
			    }
			    mTermElem.AppendChild(queryTermElem);
		    }
            // Finds the target element under the MatchedService whose trimmed ServiceId text
            // equals serviceId. The id goes into the predicate unquoted, so XPath compares
            // numerically. The path runs Facet/FacetSpecificationData/Description directly below
            // MatchedService. If nothing matches, srvNode is null and the append below throws into
            // the caller's catch before anything is saved.
            XmlNode srvNode=xmlDoc.SelectSingleNode("/MatchedServices/MatchedService"+
                "[normalize-space(ServiceId)="+serviceId.ToString().Trim()+"]"+
                "/Facet/FacetSpecificationData/Description/"+ServiceDescrAttributeType);
            // Requirement-typed terms are wrapped so that several requirements can sit side by
            // side under one element. Example: FunctReq with reqID 3 appends <FunctReq
            // FunctReqId="3"><SingleTerm>…</SingleTerm></FunctReq>. Any other type appends the
            // SingleTerm element directly, and reqID goes unused.
            if(attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
            {
                XmlElement reqElem=
					   xmlDoc.CreateElement(attributeType);
                XmlAttribute reqAttrib=
						xmlDoc.CreateAttribute(attributeType+"Id");
                reqAttrib.Value=reqID.ToString();
                reqElem.SetAttributeNode(reqAttrib);
                reqElem.AppendChild(mTermElem);

                srvNode.AppendChild(reqElem);
            }
            else
                srvNode.AppendChild(mTermElem);

            // Overwrites the same detailed file that was loaded, so each builder call saves its
            // own change; the Write methods do not save themselves. A null encoding makes the
            // writer produce UTF-8.
            XmlTextWriter writer=new XmlTextWriter(ClassComponents.SettingsTool.GetSetting("XmlFilePath")
              +"MatchedServices\\Detailed\\"+this.xmlPath, null);
			writer.Formatting=Formatting.Indented;
			writer.Indentation=4;
			xmlDoc.Save(writer);
			writer.Flush();
			writer.Close();
        }
        /// <summary>
        /// Builds the same term block as the builder above, but always wraps it in an Action
        /// element whose ActionId is actionID, so terms from different actions stay apart under one
        /// description element. Example: actionID 2, FunctReq and reqID 7 give &lt;Action
        /// ActionId="2"&gt;&lt;FunctReq
        /// FunctReqId="7"&gt;&lt;SingleTerm&gt;…&lt;/SingleTerm&gt;&lt;/FunctReq&gt;&lt;/Action&gt;.
        /// It advances the same two counters, so IDs stay unique across both builders.
        /// </summary>
        private void CreateXmlElementAndAttributeFromMatchedTermsForAction(XmlDocument xmlDoc, Hashtable matchedSingleTermList, 
            string ServiceDescrAttributeType, long serviceId, int actionID, int reqID, string attributeType)
        {
            XmlElement actionNode=xmlDoc.CreateElement("Action");
            XmlAttribute actIDAttr=xmlDoc.CreateAttribute("ActionId");
            actIDAttr.Value=actionID.ToString();
            actionNode.SetAttributeNode(actIDAttr);


            XmlElement mTermElem=xmlDoc.CreateElement("SingleTerm");
            
            foreach(string queryTerm in matchedSingleTermList.Keys)
		    {
			    ArrayList matchedTerms=(ArrayList)matchedSingleTermList[queryTerm];
			    XmlElement queryTermElem=xmlDoc.CreateElement("QueryTerm");
			    XmlAttribute qTermID=xmlDoc.CreateAttribute("QueryTermId");
			    qTermID.Value = (this.queryTermIDCounter++).ToString();
			    XmlAttribute qTermAtt=xmlDoc.CreateAttribute("QueryTerm");
			    qTermAtt.Value=queryTerm;
			    queryTermElem.SetAttributeNode(qTermID);
			    queryTermElem.SetAttributeNode(qTermAtt);
			    for(int i=0; i<matchedTerms.Count; i++)
			    {
				    SingleTerm mTerm=(SingleTerm)matchedTerms[i];
				    XmlElement matchTermElem=xmlDoc.CreateElement("MatchTerm");

				    XmlAttribute matchTermID=xmlDoc.CreateAttribute("MatchTermId");
				    matchTermID.Value = (this.matchTermIDCounter++).ToString();
				    XmlAttribute matchValueAtt=xmlDoc.CreateAttribute("MatchValue");
				    matchValueAtt.Value=mTerm.MatchValue.ToString();
				    matchTermElem.SetAttributeNode(matchTermID);
				    matchTermElem.SetAttributeNode(matchValueAtt);
				    if(mTerm.ExpType != "original")
				    {
					    XmlAttribute matchExpAtt=xmlDoc.CreateAttribute("ExpansionType");
					    matchExpAtt.Value=mTerm.ExpType.ToString();
					    matchTermElem.SetAttributeNode(matchExpAtt);
				    }
				    matchTermElem.InnerText=mTerm.TermValue;
				    queryTermElem.AppendChild(matchTermElem);
			    }
			    mTermElem.AppendChild(queryTermElem);
		    }
            // Same lookup as in the other builder; a missing target element throws before the
            // Action element is attached or saved.
            XmlNode srvNode=xmlDoc.SelectSingleNode("/MatchedServices/MatchedService"+
                "[normalize-space(ServiceId)="+serviceId.ToString().Trim()+"]"+
                "/Facet/FacetSpecificationData/Description/"+ServiceDescrAttributeType);
            if(attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
            {
                XmlElement reqElem=
					   xmlDoc.CreateElement(attributeType);
                XmlAttribute reqAttrib=
						xmlDoc.CreateAttribute(attributeType+"Id");
                reqAttrib.Value=reqID.ToString();
                reqElem.SetAttributeNode(reqAttrib);
                reqElem.AppendChild(mTermElem);
                actionNode.AppendChild(reqElem);
                srvNode.AppendChild(actionNode);
            }
            else
            {
                actionNode.AppendChild(mTermElem);
                srvNode.AppendChild(actionNode);
            }

            XmlTextWriter writer=new XmlTextWriter(ClassComponents.SettingsTool.GetSetting("XmlFilePath")
              +"MatchedServices\\Detailed\\"+this.xmlPath, null);
			writer.Formatting=Formatting.Indented;
			writer.Indentation=4;
			xmlDoc.Save(writer);
			writer.Flush();
			writer.Close();
        }
        
        /// <summary>
        /// Adds each service's overall score, keyed by service ID, to the single detailed file.
        /// Keys with no matching MatchedService are skipped. The document is saved after every
        /// matched key, so n matched keys mean n writes of the file, each holding all attributes
        /// added so far.
        /// </summary>
        public void UpdateOverallMatchScore(Hashtable overallScoreValues)
		{
		try
				{
                    XmlDocument xmlDoc=new XmlDocument();

			        string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
					          +"MatchedServices\\Detailed\\"+this.xmlPath;

			        xmlDoc.Load(filePath);

                    foreach(object obj in overallScoreValues.Keys)
                    {
                        
                        string overallScore = overallScoreValues[obj].ToString();
                        XmlAttribute overallMatchAttr=xmlDoc.CreateAttribute("OverallMatchValue");
                        overallMatchAttr.Value=overallScore;
                        // The key's ToString goes unquoted into the predicate, so numeric IDs
                        // compare as numbers against the trimmed ServiceId text.
                        XmlNode srvIDNode=xmlDoc.SelectSingleNode("/MatchedServices/MatchedService"+
                            "[normalize-space(ServiceId)="+obj.ToString()+"]");

                        if(srvIDNode != null)
                        {
                            // fetch and add match value attribute to serce ID element
                            XmlAttributeCollection attrCol = srvIDNode.Attributes;
                            // The attribute goes on the MatchedService element itself, which is
                            // where WriteDifferentVersionMatchedServicesToXml later reads
                            // OverallMatchValue. Append replaces an existing attribute of the same
                            // name, so a repeated update leaves a single OverallMatchValue.
                            attrCol.Append(overallMatchAttr);
                            XmlTextWriter writer=new XmlTextWriter(ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                                +"MatchedServices\\Detailed\\"+this.xmlPath, null);
                            writer.Formatting=Formatting.Indented;
                            writer.Indentation=4;
                            xmlDoc.Save(writer);
                            writer.Flush();
                            writer.Close();
                        }
                            
                    }
				}
				catch(Exception ex)
				{
					context.Response.Write("Exception: "+ex.ToString());
				}
        }

        /// <summary>
        /// Applies the same score table to every file in xmlPaths; the bool only selects this
        /// overload. One try wraps the whole loop, so an exception in one file skips the remaining
        /// files and is written to the response.
        /// </summary>
        public void UpdateOverallMatchScore(Hashtable overallScoreValues, bool manyDocs)
		{
            try
            {
                // The loop variable hides the xmlPath field, so loading and saving both use the
                // current array entry.
                foreach(string xmlPath in this.xmlPaths)
                {

                    XmlDocument xmlDoc=new XmlDocument();

                    string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                        +"MatchedServices\\Detailed\\"+xmlPath;

                    xmlDoc.Load(filePath);

                    foreach(object obj in overallScoreValues.Keys)
                    {

                        string overallScore = overallScoreValues[obj].ToString();
                        XmlAttribute overallMatchAttr=xmlDoc.CreateAttribute("OverallMatchValue");
                        overallMatchAttr.Value=overallScore;
                        XmlNode srvIDNode=xmlDoc.SelectSingleNode("/MatchedServices/MatchedService"+
                            "[normalize-space(ServiceId)="+obj.ToString()+"]");

                        if(srvIDNode != null)
                        {
                            // fetch and add match value attribute to serce ID element
                            XmlAttributeCollection attrCol = srvIDNode.Attributes;
                            attrCol.Append(overallMatchAttr);
                            XmlTextWriter writer=new XmlTextWriter(ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                                +"MatchedServices\\Detailed\\"+xmlPath, null);
                            writer.Formatting=Formatting.Indented;
                            writer.Indentation=4;
                            xmlDoc.Save(writer);
                            writer.Flush();
                            writer.Close();
                        }

                    }
                }	
		}
				
		catch(Exception ex)
		{
			context.Response.Write("Exception: "+ex.ToString());
		}
        }
        /// <summary>
        /// Builds a derived file from the detailed file for xmlDocType Basic or ESDResults; any
        /// other value loads the detailed file and writes nothing. Unlike the Write and Update
        /// methods, this method has no try/catch, so exceptions reach the caller.
        /// </summary>
        public void WriteDifferentVersionMatchedServicesToXml(string xmlDocType)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                +"MatchedServices\\Detailed\\"+this.xmlPath;
			
            xmlDoc.Load(filePath);
            XmlDocument newXmlDoc = new XmlDocument();
            if(xmlDocType.Equals("Basic"))
            {
                string newFilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Basic\\NotOrdered_"+xmlDocType+"_"+this.xmlPath;
                // The new file is first written with an empty MatchedServices root and then
                // loaded, which gives newXmlDoc a document element to append to; any existing file
                // of that name is overwritten.
                XmlTextWriter tWriter = new XmlTextWriter(newFilePath, null);
                tWriter.Formatting=Formatting.Indented;
				tWriter.Indentation=4;
                tWriter.WriteStartDocument();
                tWriter.WriteStartElement("MatchedServices");
                tWriter.WriteEndElement();
                tWriter.Flush();
                tWriter.Close();
                newXmlDoc.Load(newFilePath);
			
                // create the node
                // <MatchedServices> <MatchedService> <ServiceId></ServiceId> <ServiceName></ServiceName> 
                // <ShortServiceDescription></ShortServiceDescription> <OverallMatchValue></OverallMatchValue> </MatchedService> </MatchedServices>
                XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
                for(int i = 0; i < xmlNL.Count; i++)
                {
                    XmlNode xmlN = xmlNL.Item(i);
                    XmlElement matchedServElem;
                    matchedServElem = newXmlDoc.CreateElement("MatchedService");
                    
                    // create service ID Node
                    XmlElement servIDElem;
                    servIDElem = newXmlDoc.CreateElement("ServiceId");
                    // In this overload, ServiceId and ServiceName are read as child elements of
                    // MatchedService. A service without them throws here.
                    servIDElem.InnerText = xmlN.SelectSingleNode("child::ServiceId").InnerText;
                    // create Service Name Node
                    XmlElement servNameElem;
                    servNameElem = newXmlDoc.CreateElement("ServiceName");
                    servNameElem.InnerText = xmlN.SelectSingleNode("child::ServiceName").InnerText;

                    // The descendant axis takes the first ShortServiceDescription anywhere under
                    // the service, in document order; a service without one makes the next line
                    // throw.
                    XmlNode shortServDescrNode = xmlN.SelectSingleNode("descendant::ShortServiceDescription");
                    // Only the first SingleTerm child is removed, and only from the in-memory
                    // copy; xmlDoc is never saved here, so the detailed file keeps its terms.
                    XmlNode eliminateNode = shortServDescrNode.SelectSingleNode("child::SingleTerm");
                    // create ShortServiceDescription Node
                    XmlElement shortServDescrElem;
                    shortServDescrElem = newXmlDoc.CreateElement("ShortServiceDescription");
                    if(eliminateNode != null)
                        shortServDescrNode.RemoveChild(eliminateNode);
                    // After the removal, the first remaining child is expected to hold the plain
                    // description text.
                    shortServDescrElem.InnerText = GetTextFromXmlOnly(shortServDescrNode);

                    // create OverallMatchValue Node
                    XmlAttributeCollection attColNode = xmlN.Attributes;
                    string overallMatchVal = "";
                    // Scans the MatchedService attributes for the score written by
                    // UpdateOverallMatchScore; a service that was never scored gets an empty
                    // OverallMatchValue element.
                    for(int k = 0;  k < attColNode.Count; k++)
                    {
                        if(attColNode.Item(k).Name.Equals("OverallMatchValue"))
                            overallMatchVal = attColNode.Item(k).Value;
                    }
                    XmlElement overallMatchValElem;
                    overallMatchValElem = newXmlDoc.CreateElement("OverallMatchValue");
                    // The score moves from an attribute to a child element here, which is where
                    // FilterResults later reads it as child::OverallMatchValue.
                    overallMatchValElem.InnerText = overallMatchVal;

                    matchedServElem.AppendChild(servIDElem);
                    matchedServElem.AppendChild(servNameElem);
                    matchedServElem.AppendChild(shortServDescrElem);
                    matchedServElem.AppendChild(overallMatchValElem);
                    newXmlDoc.DocumentElement.AppendChild(matchedServElem);
                }
                // Saves over the placeholder file with all collected services, in the order of the
                // detailed file; TransformXmlToSortedXml reads this NotOrdered_ file.
                XmlTextWriter writer=new XmlTextWriter(newFilePath, null);
                writer.Formatting=Formatting.Indented;
                writer.Indentation=4;
                newXmlDoc.Save(writer);
                writer.Flush();
                writer.Close();
                

            }
            else if(xmlDocType.Equals("ESDResults"))
            {
                // The file name carries the selected use-case ID, or 0 when none is cached.
                // Example: ucID 4 and xmlPath r.xml give ESDResults\ESDResults_4_r.xml.
                int ucID = GetCurrentUseCaseID();
                string newFilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\ESDResults\\"+xmlDocType+"_"+ucID+"_"+this.xmlPath;
                XmlTextWriter tWriter = new XmlTextWriter(newFilePath, null);
                tWriter.Formatting=Formatting.Indented;
				tWriter.Indentation=4;
                tWriter.WriteStartDocument();
                tWriter.WriteStartElement("ESDResults");
                string queryId="";
                // The root's id attribute gets the cached CurrentQueryID, or an empty string when
                // the cache lacks it.
                if(context.Cache["CurrentQueryID"] != null)
                    queryId = context.Cache["CurrentQueryID"].ToString();
                tWriter.WriteAttributeString("id", queryId);
                tWriter.WriteEndElement();
                tWriter.Flush();
                tWriter.Close();
                newXmlDoc.Load(newFilePath);
			
                // create the node
                // <MatchedServices> <MatchedService> <Specification> </Specification> </MatchedService> </MatchedServices>
                XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
                for(int i = 0; i < xmlNL.Count; i++)
                {
                    XmlNode xmlN = xmlNL.Item(i);
                    XmlElement matchedServElem;
                    matchedServElem = newXmlDoc.CreateElement("Service");
                    
                    
                    // create Specification Node
                    XmlNode specNode;
                    // Each service contributes only its Specification subtree, wrapped in a
                    // Service element; a service without Specification makes CloneNode throw.
                    // ImportNode copies the node into newXmlDoc, because a node from xmlDoc cannot
                    // be appended to another document directly.
                    specNode = xmlN.SelectSingleNode("child::Specification");
                    XmlNode specNodeNew = specNode.CloneNode(true);
                    XmlNode specNodeImported = newXmlDoc.ImportNode(specNodeNew, true);
                        
                    matchedServElem.AppendChild(specNodeImported);
                    newXmlDoc.DocumentElement.AppendChild(matchedServElem);
                }
                XmlTextWriter writer=new XmlTextWriter(newFilePath, null);
                writer.Formatting=Formatting.Indented;
                writer.Indentation=4;
                newXmlDoc.Save(writer);
                writer.Flush();
                writer.Close();
                

            }

        }

        /// <summary>
        /// Multi-file form. As in the single-file form, ServiceId and ServiceName are copied here
        /// as child elements of MatchedService, so the detailed files must hold them as elements.
        /// </summary>
        public void WriteDifferentVersionMatchedServicesToXml(string xmlDocType, bool manyDocs)
        {
            // Runs the single-file steps for each entry of xmlPaths; the loop variable hides the
            // xmlPath field. ServiceId and ServiceName are copied here as whole nodes, so any
            // attributes on them come along, while the single-file form copies only their text.
            foreach(string xmlPath in this.xmlPaths)
            {

                XmlDocument xmlDoc = new XmlDocument();

                string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Detailed\\"+xmlPath;
			
                xmlDoc.Load(filePath);
                XmlDocument newXmlDoc = new XmlDocument();
                if(xmlDocType.Equals("Basic"))
                {
                    string newFilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                        +"MatchedServices\\Basic\\NotOrdered_"+xmlDocType+"_"+xmlPath;
                    XmlTextWriter tWriter = new XmlTextWriter(newFilePath, null);
                    tWriter.Formatting=Formatting.Indented;
				    tWriter.Indentation=4;
                    tWriter.WriteStartDocument();
                    tWriter.WriteStartElement("MatchedServices");
                    tWriter.WriteEndElement();
                    tWriter.Flush();
                    tWriter.Close();
                    newXmlDoc.Load(newFilePath);
			
                    // create the node
                    // <MatchedServices> <MatchedService> <ServiceId></ServiceId> <ServiceName></ServiceName> 
                    // <ShortServiceDescription></ShortServiceDescription> <OverallMatchValue></OverallMatchValue> </MatchedService> </MatchedServices>
                    XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
                    for(int i = 0; i < xmlNL.Count; i++)
                    {
                        XmlNode xmlN = xmlNL.Item(i);
                        XmlElement matchedServElem;
                        matchedServElem = newXmlDoc.CreateElement("MatchedService");

                        XmlNode servIDNode = xmlN.SelectSingleNode("child::ServiceId");

                        XmlNode servNameNode = xmlN.SelectSingleNode("child::ServiceName");

                        XmlNode shortServDescrNode = xmlN.SelectSingleNode("descendant::ShortServiceDescription");
                        XmlNode eliminateNode = shortServDescrNode.SelectSingleNode("child::SingleTerm");
                        // create ShortServiceDescription Node
                        XmlElement shortServDescrElem;
                        shortServDescrElem = newXmlDoc.CreateElement("ShortServiceDescription");
                        if(eliminateNode != null)
                            shortServDescrNode.RemoveChild(eliminateNode);
                        shortServDescrElem.InnerText = GetTextFromXmlOnly(shortServDescrNode);

                        // create OverallMatchValue Node
                        XmlAttributeCollection attColNode = xmlN.Attributes;
                        string overallMatchVal = "";
                        for(int k = 0;  k < attColNode.Count; k++)
                        {
                            if(attColNode.Item(k).Name.Equals("OverallMatchValue"))
                                overallMatchVal = attColNode.Item(k).Value;
                        }
                        XmlElement overallMatchValElem;
                        overallMatchValElem = newXmlDoc.CreateElement("OverallMatchValue");
                        overallMatchValElem.InnerText = overallMatchVal;

                        // A missing ServiceId or ServiceName makes these clones throw. Nothing
                        // here catches, so the current file and every later one are stopped.
                        XmlNode servIDNodeNew = servIDNode.CloneNode(true);
                        XmlNode servNameNodeNew = servNameNode.CloneNode(true);

                        XmlNode servIDNodeImported = newXmlDoc.ImportNode(servIDNodeNew, true);
                        XmlNode servNameNodeImported = newXmlDoc.ImportNode(servNameNodeNew, true);

                        matchedServElem.AppendChild(servIDNodeImported);
                        matchedServElem.AppendChild(servNameNodeImported);
                        matchedServElem.AppendChild(shortServDescrElem);
                        matchedServElem.AppendChild(overallMatchValElem);
                        newXmlDoc.DocumentElement.AppendChild(matchedServElem);
                    }
                    XmlTextWriter writer=new XmlTextWriter(newFilePath, null);
                    writer.Formatting=Formatting.Indented;
                    writer.Indentation=4;
                    newXmlDoc.Save(writer);
                    writer.Flush();
                    writer.Close();
                

                }
                else if(xmlDocType.Equals("ESDResults"))
                {
                    int ucID = GetCurrentUseCaseID();
                    string newFilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                        +"MatchedServices\\ESDResults\\"+xmlDocType+"_"+ucID+"_"+xmlPath;
                    XmlTextWriter tWriter = new XmlTextWriter(newFilePath, null);
                    tWriter.Formatting=Formatting.Indented;
                    tWriter.Indentation=4;
                    tWriter.WriteStartDocument();
                    tWriter.WriteStartElement("ESDResults");
                    string queryId="";
                    if(context.Cache["CurrentQueryID"] != null)
                        queryId = context.Cache["CurrentQueryID"].ToString();
                    tWriter.WriteAttributeString("id", queryId);
                    tWriter.WriteEndElement();
                    tWriter.Flush();
                    tWriter.Close();
                    newXmlDoc.Load(newFilePath);
			
                    // create the node
                    // <MatchedServices> <MatchedService> <Specification> </Specification> </MatchedService> </MatchedServices>
                    XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
                    for(int i = 0; i < xmlNL.Count; i++)
                    {
                        XmlNode xmlN = xmlNL.Item(i);
                        XmlElement matchedServElem;
                        matchedServElem = newXmlDoc.CreateElement("Service");
                    
                    
                        // create Specification Node
                        XmlNode specNode;
                        specNode = xmlN.SelectSingleNode("child::Specification");
                        XmlNode specNodeNew = specNode.CloneNode(true);
                        XmlNode specNodeImported = newXmlDoc.ImportNode(specNodeNew, true);
                        
                        matchedServElem.AppendChild(specNodeImported);
                        newXmlDoc.DocumentElement.AppendChild(matchedServElem);
                    }
                    XmlTextWriter writer=new XmlTextWriter(newFilePath, null);
                    writer.Formatting=Formatting.Indented;
                    writer.Indentation=4;
                    newXmlDoc.Save(writer);
                    writer.Flush();
                    writer.Close();
                

                }
            }

        }

        /// <summary>
        /// Returns the cached selected use-case ID, or 0.
        /// </summary>
        private int GetCurrentUseCaseID()
        {
            // Convert.ToInt32 throws if the cached value cannot be converted to an integer.
            int ucID = 0;
            if(context.Cache["SelectedUCID"] != null)
                ucID = Convert.ToInt32(context.Cache["SelectedUCID"]);
            return ucID; 

        }

        /// <summary>
        /// Sorts the NotOrdered_ file from the Basic pass through XSLT\Sort_SR.xsl under the
        /// AppPath setting. The result goes to MatchedServices\Basic\&lt;type&gt;_&lt;path&gt;, the
        /// file FilterResults reads. Without a prior Basic pass for the same name, the load throws.
        /// </summary>
        public void TransformXmlToSortedXml(string xmlDocType)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string documentName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                +"MatchedServices\\Basic\\NotOrdered_"+xmlDocType+"_"+xmlPath;
            xmlDoc.Load(documentName);
            XmlElement  nd = xmlDoc.DocumentElement;                
            XPathNavigator nav;
            // The transform runs on a navigator over the document element; WriteStartDocument
            // first puts an XML declaration at the top of the output.
            nav = nd.CreateNavigator();
					

            XslTransform xsl = new XslTransform();
            string transformDocName = ClassComponents.SettingsTool.GetSetting("AppPath")
                +"XSLT\\Sort_SR.xsl";
                
            xsl.Load(transformDocName);
            string targetName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
            XmlTextWriter xmlWriter= new XmlTextWriter(targetName,null);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;
            xmlWriter.WriteStartDocument();

            // The null argument list means the stylesheet receives no parameters.
            xsl.Transform(nav, null, xmlWriter, null);

            xmlWriter.Flush();
            xmlWriter.Close();
        }
        /// <summary>
        /// Same sort for each entry of xmlPaths; the stylesheet is loaded again for every file.
        /// </summary>
        public void TransformXmlToSortedXml(string xmlDocType, bool manyDocs)
        {
            foreach(string xmlPath in this.xmlPaths)
            {
                XmlDocument xmlDoc = new XmlDocument();

                string documentName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Basic\\NotOrdered_"+xmlDocType+"_"+xmlPath;
                xmlDoc.Load(documentName);
                XmlElement  nd = xmlDoc.DocumentElement;                
                XPathNavigator nav;
                nav = nd.CreateNavigator();


                XslTransform xsl = new XslTransform();
                string transformDocName = ClassComponents.SettingsTool.GetSetting("AppPath")
                    +"XSLT\\Sort_SR.xsl";
                
                xsl.Load(transformDocName);
                string targetName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
                XmlTextWriter xmlWriter= new XmlTextWriter(targetName,null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 4;
                xmlWriter.WriteStartDocument();

                xsl.Transform(nav, null, xmlWriter, null);

                xmlWriter.Flush();
                xmlWriter.Close();
            }

        }


        /// <summary>
        /// Keeps the first maxResults services of the sorted file and rewrites that same file with
        /// only them. The order of steps matters: the file is loaded into xmlDoc before the writer
        /// below replaces it, since both names are the same path.
        /// </summary>
        public void FilterResults(int maxResults, string xmlDocType)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string documentName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
           
            xmlDoc.Load(documentName);
			
            XmlDocument newXmlDoc = new XmlDocument();
            string newDocName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
            // Truncates the file to an empty MatchedServices root, then reloads it so newXmlDoc
            // has a document element; the services still come from the copy already held in
            // xmlDoc.
            XmlTextWriter tWriter = new XmlTextWriter(newDocName, null);
            tWriter.Formatting=Formatting.Indented;
            tWriter.Indentation=4;
            tWriter.WriteStartDocument();
            tWriter.WriteStartElement("MatchedServices");
            tWriter.WriteEndElement();
            tWriter.Flush();
            tWriter.Close();
            newXmlDoc.Load(newDocName);
			
            XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
			
            // Clamps the limit to the number of services. Example: maxResults 10 with 4 services
            // copies 4; a zero or negative maxResults copies none and leaves an empty root.
            if(maxResults > xmlNL.Count)
                maxResults = xmlNL.Count;

            for(int i = 0; i < maxResults; i++)
            {
                XmlNode xmlN=xmlNL.Item(i);
                XmlElement matchedServElem;
                matchedServElem = newXmlDoc.CreateElement("MatchedService");

                // These child paths match the element layout built by the Basic pass, and each
                // must exist in every kept service; otherwise the clone throws and the file is
                // left holding only the empty root.
                XmlNode servIDNode = xmlN.SelectSingleNode("child::ServiceId");
                XmlNode servNameNode = xmlN.SelectSingleNode("child::ServiceName");
                XmlNode shortServDescrNode = xmlN.SelectSingleNode("child::ShortServiceDescription");
                XmlNode overallMatchValueNode = xmlN.SelectSingleNode("child::OverallMatchValue");

                XmlNode servIDNodeNew = servIDNode.CloneNode(true);
                XmlNode servNameNodeNew = servNameNode.CloneNode(true);
                XmlNode shortServDescrNodeNew = shortServDescrNode.CloneNode(true);
                XmlNode overallMatchValueNodeNew = overallMatchValueNode.CloneNode(true);
				
                XmlNode servIDNodeImported = newXmlDoc.ImportNode(servIDNodeNew, true);
                XmlNode servNameNodeImported = newXmlDoc.ImportNode(servNameNodeNew, true);
                XmlNode shortServDescrNodeImported = newXmlDoc.ImportNode(shortServDescrNodeNew, true);
                XmlNode overallMatchValNodeImported = newXmlDoc.ImportNode(overallMatchValueNodeNew, true);

                matchedServElem.AppendChild(servIDNodeImported);
                matchedServElem.AppendChild(servNameNodeImported);
                matchedServElem.AppendChild(shortServDescrNodeImported);
                matchedServElem.AppendChild(overallMatchValNodeImported);

                newXmlDoc.DocumentElement.AppendChild(matchedServElem);
            }

            // Saves the kept services over the same file, in the order the sorted file held them.
            XmlTextWriter xmlWriter= new XmlTextWriter(newDocName,null);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;
            newXmlDoc.Save(xmlWriter);
            xmlWriter.Flush();
            xmlWriter.Close();

        }
        /// <summary>
        /// Filters every file in xmlPaths the same way, with one file load and rewrite per entry.
        /// </summary>
        public void FilterResults(int maxResults, string xmlDocType, bool manyDocs)
        {
            foreach(string xmlPath in this.xmlPaths)
            {
                XmlDocument xmlDoc = new XmlDocument();

                string documentName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
           
                xmlDoc.Load(documentName);
               
                XmlDocument newXmlDoc = new XmlDocument();
                string newDocName = ClassComponents.SettingsTool.GetSetting("XmlFilePath")
                    +"MatchedServices\\Basic\\"+xmlDocType+"_"+xmlPath;
                XmlTextWriter tWriter = new XmlTextWriter(newDocName, null);
                tWriter.Formatting=Formatting.Indented;
                tWriter.Indentation=4;
                tWriter.WriteStartDocument();
                tWriter.WriteStartElement("MatchedServices");
                tWriter.WriteEndElement();
                tWriter.Flush();
                tWriter.Close();
                newXmlDoc.Load(newDocName);
			
                XmlNodeList xmlNL = xmlDoc.SelectNodes("/MatchedServices/MatchedService");
			
                // A local copy is clamped so that a short file does not lower the limit for later
                // files. Example: with maxResults 10, a first file with 4 services keeps 4, and a
                // second with 12 still keeps 10.
                int resultCount = maxResults;
                if(resultCount > xmlNL.Count)
                    resultCount = xmlNL.Count;

                for(int i = 0; i < resultCount; i++)
                {
                    XmlNode xmlN=xmlNL.Item(i);
                    XmlElement matchedServElem;
                    matchedServElem = newXmlDoc.CreateElement("MatchedService");

                    XmlNode servIDNode = xmlN.SelectSingleNode("child::ServiceId");
                    XmlNode servNameNode = xmlN.SelectSingleNode("child::ServiceName");
                    XmlNode shortServDescrNode = xmlN.SelectSingleNode("child::ShortServiceDescription");
                    XmlNode overallMatchValueNode = xmlN.SelectSingleNode("child::OverallMatchValue");

                    XmlNode servIDNodeNew = servIDNode.CloneNode(true);
                    XmlNode servNameNodeNew = servNameNode.CloneNode(true);
                    XmlNode shortServDescrNodeNew = shortServDescrNode.CloneNode(true);
                    XmlNode overallMatchValueNodeNew = overallMatchValueNode.CloneNode(true);
				
                    XmlNode servIDNodeImported = newXmlDoc.ImportNode(servIDNodeNew, true);
                    XmlNode servNameNodeImported = newXmlDoc.ImportNode(servNameNodeNew, true);
                    XmlNode shortServDescrNodeImported = newXmlDoc.ImportNode(shortServDescrNodeNew, true);
                    XmlNode overallMatchValNodeImported = newXmlDoc.ImportNode(overallMatchValueNodeNew, true);

                    matchedServElem.AppendChild(servIDNodeImported);
                    matchedServElem.AppendChild(servNameNodeImported);
                    matchedServElem.AppendChild(shortServDescrNodeImported);
                    matchedServElem.AppendChild(overallMatchValNodeImported);

                    newXmlDoc.DocumentElement.AppendChild(matchedServElem);
                }

                XmlTextWriter xmlWriter= new XmlTextWriter(newDocName,null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 4;
                newXmlDoc.Save(xmlWriter);
                xmlWriter.Flush();
                xmlWriter.Close();
            }

        }

        /// <summary>
        /// Returns the InnerText of the node's first child only and ignores later siblings; a node
        /// with no children makes this throw.
        /// </summary>
        private string GetTextFromXmlOnly(XmlNode node)
        {
            XmlNodeList xmlNL = node.ChildNodes;
            string readText = xmlNL[0].InnerText;
            return readText;
        }
    }
}
