/*
 * Serialises a search request as an indented XML query file. The request can be a system
 * description, a use case, or a list of actions. The constructor takes the request object together
 * with the search options: part-of-speech and expansion choices, result limit, provider,
 * registries and owner. It turns the option lists into 0/1 flags and stores the request in the
 * field that matches its componentType. Each Write method then builds the same Query header of
 * Registries and Properties, adds a SubQuery body for its own request kind, and closes the file.
 * All of them call NatLangAttribute to write the term lists of each natural-language field as a
 * TermStructure element.
 */
using System;
using System.Collections;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

// The following namespaces are added for my xml programming
using System.Web;
using System.Xml;

using ClassComponents;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data.SqlClient;

namespace XMLProc
{
    /// <summary>
    /// One instance holds the settings for one query file. Each Write method opens the target file
    /// again, writes the whole document and closes it, so calling a second Write method on the same
    /// instance writes over the first one's output.
    /// </summary>
    public class WriteQuery
    {
        /// <summary>
        /// File name, relative to the Query folder under the configured XmlFilePath setting, that
        /// every Write method writes to.
        /// </summary>
        public string xmlPath;
        public string provider;
        public string owner;
        public HttpContext context = HttpContext.Current;
        public SystemTermListComp systemTLComp = new SystemTermListComp();
        public UseCaseTermListComp useCaseTLComp = new UseCaseTermListComp();
        /// <summary>
        /// Holds ActionTermListComp items when the request is an action list; only
        /// WriteActionCompToXml reads it.
        /// </summary>
        public ArrayList actionTLCompList = new ArrayList();
        public ServiceReqComp serviceReqComp = new ServiceReqComp();
        /// <summary>
        /// Written unchanged as the text of the MaxResults element; the code applies no range
        /// check, so 0 or a negative value passes straight through.
        /// </summary>
        private int maxResults = 0;
        private List<ClassComponents.PartOfSpeechType> posTypeList = new List<ClassComponents.PartOfSpeechType>();
        /// <summary>
        /// Each of these flags is 0 or 1 and is written as attribute text such as noun="1"; the
        /// constructor sets them from the option lists.
        /// </summary>
        private int isNoun = 0;
        private int isVerb = 0;
        private int isAdj = 0;
        private int isAdv = 0;
        private List<ClassComponents.ExpansionType> expansionTypeList = new List<ClassComponents.ExpansionType>();
        private int isSynonym = 0;
        private int isHypernym = 0;
        private int isGloss = 0;
        private List<RegistryComp> selectedRegistries;

        /// <summary>
        /// Stores the options and copies the chosen part-of-speech and expansion types into the int
        /// flags. It then casts requestComponent to the field picked by componentType. A type that
        /// does not match the cast throws InvalidCastException, and an unknown componentType leaves
        /// every request field at its default instance.
        /// </summary>
        public WriteQuery(string xmlPath, object requestComponent, string componentType, int maxResults, List<ClassComponents.PartOfSpeechType> posTypeList, List<ClassComponents.ExpansionType> expansionTypeList, string provider, List<RegistryComp> selectedRegistries, string owner)
        {
            this.xmlPath = xmlPath;
            this.maxResults = maxResults;
            this.posTypeList = posTypeList;
            this.expansionTypeList = expansionTypeList;
            this.selectedRegistries = selectedRegistries;
            this.provider = provider;
            this.owner = owner;
			
            // Flags start at 0 and only ever move to 1, so a repeated type changes nothing. An
            // empty list leaves all four at 0. For example, {Noun, Adj} gives noun=1, verb=0,
            // adjective=1, adverb=0. A null list throws here.
            foreach (ClassComponents.PartOfSpeechType type in posTypeList)
            {
                if (type == ClassComponents.PartOfSpeechType.Noun) isNoun = 1;
                if (type == ClassComponents.PartOfSpeechType.Verb) isVerb = 1;
                if (type == ClassComponents.PartOfSpeechType.Adj) isAdj = 1;
                if (type == ClassComponents.PartOfSpeechType.Adv) isAdv = 1;            
            }
			
            // Works the same way for expansion types; for example, {Synonym, Gloss} yields
            // synonym=1, hypernym=0, gloss=1.
            foreach (ClassComponents.ExpansionType type in expansionTypeList)
            {
                if (type == ClassComponents.ExpansionType.Synonym) isSynonym = 1;
                if (type == ClassComponents.ExpansionType.Hypernym) isHypernym = 1;
                if (type == ClassComponents.ExpansionType.Gloss) isGloss = 1;
            }

            // The match is a case-sensitive, exact string comparison, so "systemcomp" would match
            // no branch and the default SystemTermListComp would stay in place.
            if (componentType.Equals("SystemComp"))
                systemTLComp = (SystemTermListComp)requestComponent;
            else if (componentType.Equals("UseCaseComp"))
                useCaseTLComp = (UseCaseTermListComp)requestComponent;
            else if (componentType.Equals("ActionComp"))
                actionTLCompList = (ArrayList)requestComponent;
            else if (componentType.Equals("ServiceReqComp"))
                serviceReqComp = (ServiceReqComp)requestComponent;
        }
        /// <summary>
        /// Writes a SystemComp query. The System element holds the system ID, the name and "other"
        /// text blocks, and the selected functional and non-functional requirements. Requirement
        /// lists that are null produce no FunctReqs or NonFunctReqs element at all, whereas an
        /// empty list still writes an empty one.
        /// </summary>
        public void WriteSystemCompToXml(int queryID, int subQueryID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            // The setting value is joined directly to "Query\\" and the file name, so the
            // configured path must end with a separator for the file to land inside that folder.
            string filePath = SettingsTool.GetSetting("XmlFilePath") + "Query\\" + xmlPath;
            // A null encoding makes XmlTextWriter write UTF-8 with no encoding attribute in the
            // declaration; an existing file at this path is overwritten.
            XmlTextWriter writer = new XmlTextWriter(filePath, null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            // WriteStartDocument writes the XML declaration; it has to come before the root
            // element or the writer will reject it.
            writer.WriteStartDocument();
            writer.WriteStartElement("Query");
            writer.WriteAttributeString("queryID", queryID.ToString());
            writer.WriteAttributeString("qType", "SystemComp");
            writer.WriteAttributeString("owner", owner);
			
            // Declares the default namespace on the root Query element, so the elements below it,
            // written without a prefix, belong to that namespace in the output.
            writer.WriteAttributeString("xmlns", "http://esd.example/EDDiE_WS/ESDQuery");
			
            writer.WriteStartElement("Registries");
			
            // A null registry list still leaves an empty Registries element, because its start and
            // end tags are written outside this check.
            if (selectedRegistries != null)
            {
                for (int sr = 0; sr < selectedRegistries.Count; sr++)
                {
                    RegistryComp c = selectedRegistries[sr];
                    writer.WriteStartElement("Registry");
                    writer.WriteAttributeString("type", c.RegistryType);
                    // A registry name of "-" means no name attribute is written. RegistryName must
                    // not be null, since Equals is called on it.
                    if (!c.RegistryName.Equals("-")) { writer.WriteAttributeString("name", c.RegistryName); }
                    if (c.Properties != null)
                    {
                        for (int i = 0; i < c.Properties.Count; i++)
                        {
                            RegistryPropertyComp rpc = c.Properties[i];                            
                            writer.WriteStartElement("Property");
                            writer.WriteAttributeString("name", rpc.PropertyName);
                            writer.WriteAttributeString("value", rpc.PropertyValue);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            
            writer.WriteEndElement();
			
            // The Properties block carries the search options, so every query type writes the same
            // flags, limit and provider here.
            writer.WriteStartElement("Properties");
            
            // The flags written here come from the constructor's loops; with posTypeList {Verb},
            // this element reads noun="0" verb="1" adjective="0" adverb="0".
            writer.WriteStartElement("PartOfSpeech");
            writer.WriteAttributeString("noun", this.isNoun.ToString());
            writer.WriteAttributeString("verb", this.isVerb.ToString());
            writer.WriteAttributeString("adjective", this.isAdj.ToString());
            writer.WriteAttributeString("adverb", this.isAdv.ToString());
            writer.WriteEndElement();
                        
            writer.WriteStartElement("TermExpansion");
            writer.WriteAttributeString("synonym", this.isSynonym.ToString());
            writer.WriteAttributeString("hypernym", this.isHypernym.ToString());
            writer.WriteAttributeString("gloss", this.isGloss.ToString());
            writer.WriteEndElement();
                        
            writer.WriteStartElement("MaxResults");
            writer.WriteString(this.maxResults.ToString());
            writer.WriteEndElement();

            // In this method the Provider element is written even when provider is an empty
            // string, in which case it comes out as an empty element.
            writer.WriteStartElement("Provider");
            writer.WriteString(this.provider);
            writer.WriteEndElement();

            writer.WriteEndElement();
			
            // The header closes before SubQuery opens, so Registries, Properties and SubQuery sit
            // side by side directly under Query.
            writer.WriteStartElement("SubQuery");
            writer.WriteAttributeString("subQueryID", subQueryID.ToString());
                						
			writer.WriteStartElement("System");
            writer.WriteAttributeString("systemID", systemTLComp.SystemID.ToString());
            
            // The null check is on the term structure (SystemName), but the Content text comes
            // from the separate SystemNameText field, so both must be filled for a complete
            // element.
            if (systemTLComp.SystemName != null)
            {
                writer.WriteStartElement("SystemName");
                writer.WriteStartElement("Content");
                writer.WriteString(systemTLComp.SystemNameText);
                writer.WriteEndElement();
            	// Content is written first and the TermStructure second, so each named field
            	// carries its raw text followed by its analysed terms.
            	NatLangAttribute(systemTLComp.SystemName, writer);
                writer.WriteEndElement();            
            }
				
			if (systemTLComp.Other != null)
			{
            	writer.WriteStartElement("Other");
                writer.WriteStartElement("Content");
                writer.WriteString(systemTLComp.OtherText);
                writer.WriteEndElement();
            	NatLangAttribute(systemTLComp.Other, writer);
            	writer.WriteEndElement();
			}

            // Each entry in the list must be a FunctReqComp. The cast on each item throws
            // InvalidCastException for any other type.
            if (selectedFReqsDescr != null)
            {
                writer.WriteStartElement("FunctReqs");
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("FunctReq");
                    // Description is passed to NatLangAttribute, so it must be a list of at least
                    // three entries, holding single, compound and additional terms in that order.
                    FunctReqComp c = (FunctReqComp)selectedFReqsDescr[i];
                    writer.WriteAttributeString("FcID", c.FunctReqID.ToString());
                    NatLangAttribute(c.Description, writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (selectedNFReqsDescr != null)
            {
                writer.WriteStartElement("NonFunctReqs");
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("NonFunctReq");
                    NonFunctReqComp c = (NonFunctReqComp)selectedNFReqsDescr[i];
                    writer.WriteAttributeString("NFcID", c.NonFunctReqID.ToString());
                    // Unlike the functional requirement above, the non-functional one also carries
                    // its requirement type, written as text via ToString.
                    writer.WriteAttributeString("ReqType", c.ReqType.ToString());
                    NatLangAttribute(c.Description, writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // These three end calls close System, SubQuery and Query in that order; removing one
            // would leave the writer with open elements when Close runs.
            writer.WriteEndElement();
            writer.WriteEndElement();
			
            writer.WriteEndElement();
            // Flush pushes any buffered text to the file and Close releases the file handle;
            // without Close, the next Write call on the same path could fail to open the file.
            writer.Flush();
            writer.Close();
        }
        /// <summary>
        /// Writes a UseCaseComp query. The header matches the one for systems, and a UseCase
        /// element holds each non-null text field, the actors and the selected requirements. Every
        /// field follows the same pattern: an element holding a Content child of raw text, followed
        /// by a TermStructure.
        /// </summary>
        public void WriteUseCaseCompToXml(int queryID, int subQueryID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            string filePath = SettingsTool.GetSetting("XmlFilePath") + "Query\\" + xmlPath;
            XmlTextWriter writer = new XmlTextWriter(filePath, null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            writer.WriteStartDocument();
            writer.WriteStartElement("Query");
            writer.WriteAttributeString("queryID", queryID.ToString());
            writer.WriteAttributeString("qType", "UseCaseComp");
            writer.WriteAttributeString("owner", owner);
						
            writer.WriteAttributeString("xmlns", "http://esd.example/EDDiE_WS/ESDQuery");
			
	        writer.WriteStartElement("Registries");
            if (selectedRegistries != null)
            {
                for (int sr = 0; sr < selectedRegistries.Count; sr++)
                {
                    RegistryComp c = selectedRegistries[sr];
                    writer.WriteStartElement("Registry");
                    writer.WriteAttributeString("type", c.RegistryType);
                    if (!c.RegistryName.Equals("-")) { writer.WriteAttributeString("name", c.RegistryName); }
                    if (c.Properties != null)
                    {
                        for (int i = 0; i < c.Properties.Count; i++)
                        {
                            RegistryPropertyComp rpc = c.Properties[i];                            
                            writer.WriteStartElement("Property");
                            writer.WriteAttributeString("name", rpc.PropertyName);
                            writer.WriteAttributeString("value", rpc.PropertyValue);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }           
            writer.WriteEndElement();
			
			writer.WriteStartElement("Properties");
			
			writer.WriteStartElement("PartOfSpeech");
            writer.WriteAttributeString("noun", this.isNoun.ToString());
            writer.WriteAttributeString("verb", this.isVerb.ToString());
            writer.WriteAttributeString("adjective", this.isAdj.ToString());
            writer.WriteAttributeString("adverb", this.isAdv.ToString());
            writer.WriteEndElement();
			                        
			writer.WriteStartElement("TermExpansion");
            writer.WriteAttributeString("synonym", this.isSynonym.ToString());
            writer.WriteAttributeString("hypernym", this.isHypernym.ToString());
            writer.WriteAttributeString("gloss", this.isGloss.ToString());
            writer.WriteEndElement();
			                        
			writer.WriteStartElement("MaxResults");
            writer.WriteString(this.maxResults.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Provider");
            writer.WriteString(this.provider);
            writer.WriteEndElement();

            writer.WriteEndElement();
            
            writer.WriteStartElement("SubQuery");
            writer.WriteAttributeString("subQueryID", subQueryID.ToString());
			
            // useCaseID is always written. useCaseTLComp is the default empty instance unless the
            // constructor was given "UseCaseComp".
            writer.WriteStartElement("UseCase");
            writer.WriteAttributeString("useCaseID", useCaseTLComp.UseCaseID.ToString());

            if (useCaseTLComp.UseCaseName != null)
            {
            	writer.WriteStartElement("UseCaseName");
                writer.WriteStartElement("Content");
                writer.WriteString(useCaseTLComp.UseCaseNameText);
            	writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.UseCaseName, writer);
                writer.WriteEndElement();
			}
			
			// Actors and ActorsText are read with the same index, so ActorsText needs at least as
			// many entries as Actors. A shorter ActorsText list throws
			// ArgumentOutOfRangeException.
			if (useCaseTLComp.Actors != null)
			{
            	writer.WriteStartElement("Actors");
				for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
				{
					writer.WriteStartElement("Actor");								
					ActorTermList actorTLComp = (ActorTermList)useCaseTLComp.Actors[i];
					// The item is cast to string, so every entry in ActorsText must be a string or
					// null.
					string actorsText = (string)useCaseTLComp.ActorsText[i];

					writer.WriteStartElement("ActorName");
                    writer.WriteStartElement("Content");
					writer.WriteString(actorsText);
					writer.WriteEndElement();
					ArrayList list = actorTLComp.ActorName;
					NatLangAttribute(list, writer);
                    writer.WriteEndElement();

					// ActorType is written as plain text through ToString, after the ActorName
					// element and inside the same Actor element.
					writer.WriteStartElement("ActorType");
					writer.WriteString(actorTLComp.ActorType.ToString());
					writer.WriteEndElement();
					
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
            }
			
            if (useCaseTLComp.Precis != null)
            {            	
				writer.WriteStartElement("Precis");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.PrecisText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.Precis, writer);
                writer.WriteEndElement();
			}
			
            if (useCaseTLComp.ProblemStmt != null)
            {
				writer.WriteStartElement("ProblemStmt");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.ProblemStmtText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.ProblemStmt, writer);
                writer.WriteEndElement();
			}
			
			if (useCaseTLComp.Assumptions != null)
            {
				writer.WriteStartElement("Assumptions");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.AssumptionsText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.Assumptions, writer);
                writer.WriteEndElement();
			}
            
			if (useCaseTLComp.Preconditions != null)
			{
				writer.WriteStartElement("Preconditions");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.PreconditionsText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.Preconditions, writer);
                writer.WriteEndElement();
			}
						
			if (useCaseTLComp.SuccessEnd != null)
			{
				writer.WriteStartElement("SuccessEnd");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.SuccessEndText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.SuccessEnd, writer);
                writer.WriteEndElement();
			}
						
            if (useCaseTLComp.FailedEnd != null)
            {
				// The output element names do not always match the field names: FailedEnd is
				// written as UnSuccessEnd, and Trigger further down is written as TriggerEvent.
				writer.WriteStartElement("UnSuccessEnd");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.FailedEndText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.FailedEnd, writer);
                writer.WriteEndElement();
			}
			
			if (useCaseTLComp.Trigger != null)
			{
				writer.WriteStartElement("TriggerEvent");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.TriggerText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.Trigger, writer);
                writer.WriteEndElement();
			}
			
			if (useCaseTLComp.Other != null)
			{
				writer.WriteStartElement("Other");
                writer.WriteStartElement("Content");
				writer.WriteString(useCaseTLComp.OtherText);
				writer.WriteEndElement();
                NatLangAttribute(useCaseTLComp.Other, writer);
                writer.WriteEndElement();
			}

            // These requirements come from the method's arguments, not from useCaseTLComp, so a
            // caller can attach any selection to the use case.
            if (selectedFReqsDescr != null)
            {
                writer.WriteStartElement("FunctReqs");
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("FunctReq");
                    FunctReqComp c = (FunctReqComp)selectedFReqsDescr[i];
                    writer.WriteAttributeString("FcID", c.FunctReqID.ToString());
                    NatLangAttribute(c.Description, writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (selectedNFReqsDescr != null)
            {
                writer.WriteStartElement("NonFunctReqs");
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("NonFunctReq");
                    NonFunctReqComp c = (NonFunctReqComp)selectedNFReqsDescr[i];
                    writer.WriteAttributeString("NFcID", c.NonFunctReqID.ToString());
                    writer.WriteAttributeString("ReqType", c.ReqType.ToString());
                    NatLangAttribute(c.Description, writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            
			// These three end calls close UseCase, SubQuery and Query in that order.
			writer.WriteEndElement();
            writer.WriteEndElement();
			
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }
        /// <summary>
        /// Writes an ActionComp query. Here SubQuery holds one Action element per entry of
        /// actionTLCompList, and each action carries its own actors, description and requirements.
        /// No requirement lists are passed in as arguments.
        /// </summary>
        public void WriteActionCompToXml(int queryID, int subQueryID)
        {
            string filePath = SettingsTool.GetSetting("XmlFilePath") + "Query\\" + xmlPath;
            XmlTextWriter writer = new XmlTextWriter(filePath, null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            writer.WriteStartDocument();
            writer.WriteStartElement("Query");
            writer.WriteAttributeString("queryID", queryID.ToString());
            writer.WriteAttributeString("qType", "ActionComp");
            
			writer.WriteAttributeString("owner", owner);

            writer.WriteAttributeString("xmlns", "http://esd.example/EDDiE_WS/ESDQuery");

            writer.WriteStartElement("Registries");
            if (selectedRegistries != null)
            {
                for (int sr = 0; sr < selectedRegistries.Count; sr++)
                {
                    RegistryComp c = selectedRegistries[sr];
                    writer.WriteStartElement("Registry");
                    writer.WriteAttributeString("type", c.RegistryType);
                    if (!c.RegistryName.Equals("-")) { writer.WriteAttributeString("name", c.RegistryName); }
                    if (c.Properties != null)
                    {
                        for (int i = 0; i < c.Properties.Count; i++)
                        {
                            RegistryPropertyComp rpc = c.Properties[i];
                            writer.WriteStartElement("Property");
                            writer.WriteAttributeString("name", rpc.PropertyName);
                            writer.WriteAttributeString("value", rpc.PropertyValue);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Properties");

            writer.WriteStartElement("PartOfSpeech");
            writer.WriteAttributeString("noun", this.isNoun.ToString());
            writer.WriteAttributeString("verb", this.isVerb.ToString());
            writer.WriteAttributeString("adjective", this.isAdj.ToString());
            writer.WriteAttributeString("adverb", this.isAdv.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TermExpansion");
            writer.WriteAttributeString("synonym", this.isSynonym.ToString());
            writer.WriteAttributeString("hypernym", this.isHypernym.ToString());
            writer.WriteAttributeString("gloss", this.isGloss.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("MaxResults");
            writer.WriteString(this.maxResults.ToString());
            writer.WriteEndElement();

			// Only this method leaves out the Provider element when provider is empty. A null
			// provider would throw, since Equals is called on it.
			if (!provider.Equals(string.Empty))
			{
				writer.WriteStartElement("Provider");
				writer.WriteString(this.provider);
				writer.WriteEndElement();
			}            

			writer.WriteEndElement();

            writer.WriteStartElement("SubQuery");
            writer.WriteAttributeString("subQueryID", subQueryID.ToString());
			
			// A null list, or one with no entries, leaves SubQuery empty apart from its subQueryID
			// attribute.
			if (actionTLCompList != null)
			{
            	for (int i = 0; i < actionTLCompList.Count; i++)
				{
					ActionTermListComp actionTLComp = (ActionTermListComp)actionTLCompList[i];
					writer.WriteStartElement("Action");
		            writer.WriteAttributeString("actionID", actionTLComp.ActionID.ToString());
					
					// Actors here are ActorTermList items held on each action, with the same shape
					// as the use-case actors.
					if (actionTLComp.Actors != null)
					{
		                writer.WriteStartElement("Actors");
					
						for (int j = 0; j < actionTLComp.Actors.Count; j++)
						{						
		           			writer.WriteStartElement("Actor");
								
							ActorTermList actorTLComp = (ActorTermList)actionTLComp.Actors[j];
						
							// Unlike the use-case path, ActorName here has no Content child; it
							// holds only the TermStructure, because actions carry no separate
							// actor text list.
							writer.WriteStartElement("ActorName");
							ArrayList list = actorTLComp.ActorName;														
							NatLangAttribute(list, writer);
		                    writer.WriteEndElement();

							writer.WriteStartElement("ActorType");
							writer.WriteString(actorTLComp.ActorType.ToString());
							writer.WriteEndElement();
						
							writer.WriteEndElement();
						}
					 	writer.WriteEndElement();
					}
						
					// The action's natural-language description appears only as a TermStructure,
					// with no raw Content text.
					if (actionTLComp.NatLang != null)
					{
		                writer.WriteStartElement("ActionDescription");
					 	NatLangAttribute(actionTLComp.NatLang, writer);
		                writer.WriteEndElement();
					}
                    // The requirements come from each action's own lists, so different actions in
                    // one query can carry different requirement sets.
                    if (actionTLComp.FunctReqs != null)
                    {
                        writer.WriteStartElement("FunctReqs");
                        for (int j = 0; j < actionTLComp.FunctReqs.Count; j++)
                        {
                            writer.WriteStartElement("FunctReq");
                            FunctReqComp c = (FunctReqComp)actionTLComp.FunctReqs[j];
                            writer.WriteAttributeString("FcID", c.FunctReqID.ToString());
                            NatLangAttribute(c.Description, writer);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    if (actionTLComp.NonFunctReqs != null)
                    {
                        writer.WriteStartElement("NonFunctReqs");
                        for (int j = 0; j < actionTLComp.NonFunctReqs.Count; j++)
                        {
                            writer.WriteStartElement("NonFunctReq");
                            NonFunctReqComp c = (NonFunctReqComp)actionTLComp.NonFunctReqs[j];
                            writer.WriteAttributeString("NFcID", c.NonFunctReqID.ToString());
                            writer.WriteAttributeString("ReqType", c.ReqType.ToString());
                            NatLangAttribute(c.Description, writer);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
					writer.WriteEndElement();
				}
			}
			
			// Closes SubQuery; every Action element has already been closed inside the loop.
			writer.WriteEndElement();
			
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }
        /// <summary>
        /// Writes one TermStructure element for a natural-language field. componentList must have
        /// at least three entries: index 0 holds SingleTerm items, index 1 holds CompoundTerm items
        /// and index 2 holds AdditionalTerm items. Any of the three may be null, in which case that
        /// group's element is left out. A list with fewer than three entries throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void NatLangAttribute(ArrayList componentList, XmlTextWriter writer)
        {
            // TermStructure is opened before any group is checked, so a componentList whose three
            // entries are all null still yields an empty TermStructure element.
            writer.WriteStartElement("TermStructure");
            // The entry is cast to ArrayList; a null entry passes the cast and is then skipped by
            // the check below.
            ArrayList sTermList = (ArrayList)componentList[0];
            if (sTermList != null)
            {
                writer.WriteStartElement("SingleTerm");
                for (int i = 0; i < sTermList.Count; i++)
                {
                    SingleTerm st = (SingleTerm)sTermList[i];
                    writer.WriteStartElement("Term");
                    writer.WriteAttributeString("termID", st.TermID.ToString());
                    // Optional attributes are left out when they hold their unset value: 0 for
                    // numbers and "empty" for the text fields. For example, a term with termID 5,
                    // occurrence 0, pos "n", wnsn 2 and all other fields unset comes out as <Term
                    // termID="5" pos="n" wnsn="2"> followed by the term text.
                    if (st.Occurrence != 0)
                        writer.WriteAttributeString("occurrence", st.Occurrence.ToString());                    
                    // The "empty" marker is compared as a string. A null Pos passes this test and
                    // then throws on ToString.
                    if (st.Pos != "empty")
                        writer.WriteAttributeString("pos", st.Pos.ToString());
                    if (st.Wnsn != 0)
                        writer.WriteAttributeString("wnsn", st.Wnsn.ToString());
                    if (st.RefTerm != 0)
                        writer.WriteAttributeString("refTerm", st.RefTerm.ToString());
                    // RefTermValue uses null rather than "empty" as its unset value, so an empty
                    // string would still be written as an attribute.
                    if (st.RefTermValue != null)                        
                        writer.WriteAttributeString("refTermValue", st.RefTermValue);
                    if (st.ExpType != "empty")
                        writer.WriteAttributeString("expType", st.ExpType.ToString());
                    if (st.ExpWeight != 0)
                        writer.WriteAttributeString("expWeight", st.ExpWeight.ToString());                    
                    // The term text becomes the element content after all the attributes, because
                    // an attribute cannot be written once content has started.
                    writer.WriteString(st.TermValue.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Compound terms carry only an ID and a value, with none of the optional attributes
            // that single and additional terms have.
            ArrayList cTermList = (ArrayList)componentList[1];
            if (cTermList != null)
            {             
                writer.WriteStartElement("CompoundTerm");
                for (int i = 0; i < cTermList.Count; i++)
                {
                    CompoundTerm ct = (CompoundTerm)cTermList[i];
                    writer.WriteStartElement("Term");
                    writer.WriteAttributeString("termID", ct.TermID.ToString());                    
                    writer.WriteString(ct.TermValue.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Additional terms use the same attribute rules as single terms, except that they have
            // no occurrence count.
            ArrayList aTermList = (ArrayList)componentList[2];
            if (aTermList != null)
            {
                writer.WriteStartElement("AdditionalTerm");
                for (int i = 0; i < aTermList.Count; i++)
                {
                    AdditionalTerm at = (AdditionalTerm)aTermList[i];
                    writer.WriteStartElement("Term");
                    writer.WriteAttributeString("termID", at.TermID.ToString());
                    if (at.Pos != "empty")
                        writer.WriteAttributeString("pos", at.Pos.ToString());
                    if (at.Wnsn != 0)
                        writer.WriteAttributeString("wnsn", at.Wnsn.ToString());
                    if (at.RefTerm != 0)
                        writer.WriteAttributeString("refTerm", at.RefTerm.ToString());
                    if (at.RefTermValue != null)
                        writer.WriteAttributeString("refTermValue", at.RefTermValue);
                    if (at.ExpType != "empty")
                        writer.WriteAttributeString("expType", at.ExpType.ToString());
                    if (at.ExpWeight != 0)
                        writer.WriteAttributeString("expWeight", at.ExpWeight.ToString());                    
                    writer.WriteString(at.TermValue.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Closes TermStructure, so the caller's own element is still open on return and the
            // caller must close it.
            writer.WriteEndElement();
        }
    }
}
