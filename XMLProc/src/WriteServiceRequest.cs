/*
 * Serializes one request component into an XML file named by xmlPath under the ServiceRequest
 * folder of the configured XML directory, or patches that file later. A constructor stores the
 * component in the field that matches its type string. The caller then picks the Write method for
 * that same type, since each method reads only its own field. Requirement data arrives as flat
 * ArrayLists: each functional requirement takes two slots (ID, description) and each
 * non-functional one takes three (ID, type, description). UpdateActionCompInXml loads an existing
 * file, so it needs an earlier write to the same path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Web;
using ClassComponents;

namespace XMLProc
{
    public class WriteServiceRequest
    {
        public ServiceReqComp serviceReqComp;
        /// <summary>
        /// File name relative to the ServiceRequest folder; every method joins it onto the
        /// configured path, so it also names the file that UpdateActionCompInXml reloads.
        /// </summary>
        public string xmlPath;
        public string provider;
        public HttpContext context = HttpContext.Current;
        public SystemComp systemComp = new SystemComp();
        public UseCaseComp useCaseComp = new UseCaseComp();
        public ArrayList actionCompList = new ArrayList();
        private List<RegistryComp> selectedRegistries;
        
        private int maxResults = 0;
        private List<PartOfSpeechType> posTypeList = new List<PartOfSpeechType>();
        /// <summary>
        /// Each part-of-speech flag becomes 1 when the second constructor finds the matching value
        /// in posTypeList and otherwise stays 0.
        /// </summary>
        private int isNoun = 0;
        private int isVerb = 0;
        private int isAdj = 0;
        private int isAdv = 0;
        private List<ExpansionType> expansionTypeList = new List<ExpansionType>();
        /// <summary>
        /// Each expansion flag becomes 1 when the matching ExpansionType appears in
        /// expansionTypeList and otherwise stays 0.
        /// </summary>
        private int isSynonym = 0;
        private int isHypernym = 0;
        private int isGloss = 0;
 
                    
        /// <summary>
        /// Routes requestComponent to the field named by componentType. The match is exact and
        /// case-sensitive, and an unrecognised string leaves every field at its default. An object
        /// of the wrong type throws InvalidCastException at the cast.
        /// </summary>
        public WriteServiceRequest(string xmlPath, object requestComponent, string componentType)
        {
            this.xmlPath = xmlPath;
            if (componentType.Equals("SystemComp"))
            {
                this.systemComp = (SystemComp)requestComponent;
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                this.useCaseComp = (UseCaseComp)requestComponent;
            }
            else if (componentType.Equals("ActionComp"))
            {
                // For ActionComp the caller passes the whole ArrayList of ActionComp objects, not
                // a single action.
                this.actionCompList = (ArrayList)requestComponent;
            }
            else if (componentType.Equals("ServiceReqComp"))
            {
                this.serviceReqComp = (ServiceReqComp)requestComponent;
            }
        }

        /// <summary>
        /// Same routing as the short constructor, plus search settings. Both lists are iterated
        /// before the component is stored, so a null list throws before any field is routed.
        /// </summary>
        public WriteServiceRequest(string xmlPath, object requestComponent, string componentType, 
            int maxResults, List<PartOfSpeechType> posTypeList, List<ExpansionType> expansionTypeList, string provider, List<RegistryComp> selectedRegistries)
        {
            this.xmlPath = xmlPath;
            this.maxResults = maxResults;
            this.posTypeList = posTypeList;
            this.expansionTypeList = expansionTypeList;
            this.selectedRegistries = selectedRegistries;
            this.provider = provider;

            // Duplicates only set the same flag again; for example [Noun, Verb, Noun] gives isNoun
            // = 1, isVerb = 1, isAdj = 0 and isAdv = 0.
            foreach (PartOfSpeechType pos in posTypeList)
            {
                if (pos == PartOfSpeechType.Noun)
                    isNoun = 1;
                if (pos == PartOfSpeechType.Verb)
                    isVerb = 1;
                if (pos == PartOfSpeechType.Adjective)
                    isAdj = 1;
                if (pos == PartOfSpeechType.Adverb)
                    isAdv = 1;
            }
            foreach (ExpansionType expType in expansionTypeList)
            {
                if (expType == ExpansionType.Synonym)
                    isSynonym = 1;
                if (expType == ExpansionType.Hypernym)
                    isHypernym = 1;
                if (expType == ExpansionType.Gloss)
                    isGloss = 1;
            }

            if (componentType.Equals("SystemComp"))
            {
                this.systemComp = (SystemComp)requestComponent;
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                this.useCaseComp = (UseCaseComp)requestComponent;
            }
            else if (componentType.Equals("ActionComp"))
            {
                this.actionCompList = (ArrayList)requestComponent;
            }
            else if (componentType.Equals("ServiceReqComp"))
            {
                this.serviceReqComp = (ServiceReqComp)requestComponent;
            }
        }

        /// <summary>
        /// Writes ServiceRequest &gt; System with the system ID, name, Other text and optional
        /// requirement groups. selectedFReqsDescr holds ID/description pairs and
        /// selectedNFReqsDescr holds ID/type/description triples.
        /// </summary>
        public void WriteSystemCompToXml(int serviceRequestID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            // The setting is concatenated with no separator, so it must end in a backslash for the
            // file to land inside the ServiceRequest folder.
            string tmpfilename = SettingsTool.GetSetting("XmlFilePath") + @"ServiceRequest\" + xmlPath;
            // A null encoding makes the writer emit UTF-8; the file is created or overwritten, so
            // any earlier content at this path is lost.
            XmlTextWriter writer = new XmlTextWriter(tmpfilename, null);

            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;

            writer.WriteStartDocument();

            writer.WriteStartElement("ServiceRequest");
            writer.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());
            
            writer.WriteStartElement("System");

            writer.WriteAttributeString("systemID", systemComp.SystemID.ToString());

            // "empty" acts as a no-value marker: such a name produces no SystemName element at
            // all.
            if (systemComp.SystemName != "empty")
                writer.WriteElementString("SystemName", systemComp.SystemName);
                       
            // Other is written in every case; null becomes the text "none" so the element is
            // present in each file this method produces.
            if (systemComp.Other != null)
                writer.WriteElementString("Other", systemComp.Other);
            else
                writer.WriteElementString("Other", "none");

            // an empty list writes no element: GetSystemCompFromXML reads each child as name, text, end tag
            if (selectedFReqsDescr != null && selectedFReqsDescr.Count > 0)
            {
                writer.WriteStartElement("FunctReqs");

                // The body reads slots i and i + 1, and the extra i++ plus the loop's own step
                // advances two slots. Example: [3, "Login", 7, "Logout"] gives FunctReq FcID=3 and
                // FcID=7. The count must be even, or i + 1 runs past the end and the ArrayList
                // indexer throws.
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("FunctReq");

                    writer.WriteAttributeString("FcID", selectedFReqsDescr[i].ToString());                    
                    writer.WriteElementString("FunctDescription", selectedFReqsDescr[(i + 1)].ToString());
                    
                    writer.WriteEndElement();
                    i++;
                }
                
                writer.WriteEndElement();
            }

            if (selectedNFReqsDescr != null && selectedNFReqsDescr.Count > 0)
            {
                writer.WriteStartElement("NonFunctReqs");

                // Steps three slots per element: [5, "Performance", "Under two seconds"] yields
                // NonFunctReq NFcID=5, ReqType="Performance" with that description. The count must
                // be a multiple of three for i + 2 to stay in range.
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("NonFunctReq");
                    
                    writer.WriteAttributeString("NFcID", selectedNFReqsDescr[i].ToString());
                    writer.WriteAttributeString("ReqType", selectedNFReqsDescr[(i + 1)].ToString());
                    writer.WriteElementString("NonFunctDescription", selectedNFReqsDescr[(i + 2)].ToString());
                    
                    writer.WriteEndElement();
                    i++;
                    i++;
                }

                writer.WriteEndElement();
            }

            // Closes System; the next call closes ServiceRequest, and Flush and Close finish the
            // file and release its handle.
            writer.WriteEndElement();
            
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Same layout as WriteSystemCompToXml, but under a UseCase element with its text fields.
        /// Here the requirement lists are checked only for null, so an empty list still writes an
        /// empty FunctReqs or NonFunctReqs element.
        /// </summary>
        public void WriteUseCaseCompToXml(int serviceRequestID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            string tmpfilename = SettingsTool.GetSetting("XmlFilePath") + @"ServiceRequest\" + xmlPath;
            XmlTextWriter writer = new XmlTextWriter(tmpfilename, null);

            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;

            writer.WriteStartDocument();

            writer.WriteStartElement("ServiceRequest");
            writer.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());
            
            writer.WriteStartElement("UseCase");

            writer.WriteAttributeString("useCaseID", useCaseComp.UseCaseID.ToString());

            // Each field equal to "empty" is omitted. FailedEnd and Trigger are written under the
            // names UnSuccessEnd and TriggerEvent.
            if (useCaseComp.UseCaseName != "empty")
                writer.WriteElementString("UseCaseName", useCaseComp.UseCaseName);
            if (useCaseComp.Actors != "empty")
                writer.WriteElementString("Actors", useCaseComp.Actors);
            if (useCaseComp.Precis != "empty")
                writer.WriteElementString("Precis", useCaseComp.Precis);
            if (useCaseComp.ProblemStmt != "empty")
                writer.WriteElementString("ProblemStmt", useCaseComp.ProblemStmt);
            if (useCaseComp.Assumptions != "empty")
                writer.WriteElementString("Assumptions", useCaseComp.Assumptions);
            if (useCaseComp.Preconditions != "empty")
                writer.WriteElementString("Preconditions", useCaseComp.Preconditions);
            if (useCaseComp.SuccessEnd != "empty")
                writer.WriteElementString("SuccessEnd", useCaseComp.SuccessEnd);
            if (useCaseComp.FailedEnd != "empty")
                writer.WriteElementString("UnSuccessEnd", useCaseComp.FailedEnd);
            if (useCaseComp.Trigger != "empty")
                writer.WriteElementString("TriggerEvent", useCaseComp.Trigger);
            if (useCaseComp.Other != null)
                writer.WriteElementString("Other", useCaseComp.Other);
            else
                writer.WriteElementString("Other", "none");

            // The pair layout and even-count rule match the system variant above.
            if (selectedFReqsDescr != null)
            {
                writer.WriteStartElement("FunctReqs");

                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("FunctReq");

                    writer.WriteAttributeString("FcID", selectedFReqsDescr[i].ToString());
                    writer.WriteElementString("FunctDescription", selectedFReqsDescr[(i + 1)].ToString());

                    writer.WriteEndElement();
                    i++;
                }

                writer.WriteEndElement();
            }

            if (selectedNFReqsDescr != null)
            {
                writer.WriteStartElement("NonFunctReqs");

                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    writer.WriteStartElement("NonFunctReq");

                    writer.WriteAttributeString("NFcID", selectedNFReqsDescr[i].ToString());
                    writer.WriteAttributeString("ReqType", selectedNFReqsDescr[(i + 1)].ToString());
                    writer.WriteElementString("NonFunctDescription", selectedNFReqsDescr[(i + 2)].ToString());
                    
                    writer.WriteEndElement();
                    i++;
                    i++;
                }

                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }
        
        /// <summary>
        /// Writes one child of ServiceRequest per item in actionCompList, in list order. Items
        /// whose Other is null become full Action elements; the rest become Other elements.
        /// </summary>
        public void WriteActionCompToXml(int serviceRequestID)
        {
            string tmpfilename = SettingsTool.GetSetting("XmlFilePath") + @"ServiceRequest\" + xmlPath;
            XmlTextWriter writer = new XmlTextWriter(tmpfilename, null);

            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;

            writer.WriteStartDocument();

            writer.WriteStartElement("ServiceRequest");
            writer.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());

            if (actionCompList != null)
            {                
                for (int reqInd = 0; reqInd < actionCompList.Count; reqInd++)
                {
                    // Every item must be an ActionComp; the cast throws for any other object.
                    ActionComp actionComp = (ActionComp)actionCompList[reqInd];
                    if (actionComp.Other == null)
                    {
                        writer.WriteStartElement("Action");
                        writer.WriteAttributeString("actionID", actionComp.ActionID.ToString());
                        writer.WriteAttributeString("actionInNormalCourseID", actionComp.ActionInNormalCourseID.ToString());
                        writer.WriteElementString("ActionDescription", actionComp.NatLang.ToString());
                        
                        // An action's FunctReqs and NonFunctReqs use the same flat pair and triple
                        // layouts as the method arguments above. An empty list writes no wrapper
                        // element.
                        if (actionComp.FunctReqs.Count > 0)
                        {
                        	writer.WriteStartElement("FunctReqs");
                        	
                        	for (int x = 0; x < actionComp.FunctReqs.Count; x ++)
                            {
                        		writer.WriteStartElement("FunctReq");

                            	writer.WriteAttributeString("FcID", actionComp.FunctReqs[x].ToString());
                            	writer.WriteElementString("FunctDescription", actionComp.FunctReqs[(x + 1)].ToString());

                            	writer.WriteEndElement();
                            	x++;
                            }                         
                        	writer.WriteEndElement();
                        }
                        
                        if (actionComp.NonFunctReqs.Count > 0)
                        {
                        	writer.WriteStartElement("NonFunctReqs");
                        	
                        	for (int x = 0; x < actionComp.NonFunctReqs.Count; x ++)
                            {
                        		writer.WriteStartElement("NonFunctReq");

                            	writer.WriteAttributeString("NFcID", actionComp.NonFunctReqs[x].ToString());
                            	writer.WriteAttributeString("ReqType", actionComp.NonFunctReqs[(x + 1)].ToString());
                            	writer.WriteElementString("NonFunctDescription", actionComp.NonFunctReqs[(x + 2)].ToString());

                            	writer.WriteEndElement();
                            	x++;
                            	x++;
                            }                         
                        	writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    else
                    {
                        // The element text is the list item's ToString() result.
                        string otherComp = actionCompList[reqInd].ToString();
                        writer.WriteElementString("Other", otherComp);
                    }
                }
            }

            // Closes ServiceRequest; with a null or empty list the file holds only the root and
            // its ID attribute.
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }
        /// <summary>
        /// Loads the existing file and appends an Other element under the root for each action
        /// whose Other is set. Content already in the file stays in place.
        /// </summary>
        public void UpdateActionCompInXml(int serviceRequestID)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            string tmpfilename = SettingsTool.GetSetting("XmlFilePath") + @"ServiceRequest\" + xmlPath;
            // Throws if the file does not exist yet, so one of the Write methods must have
            // produced it first.
            xmlDoc.Load(tmpfilename);

            if (actionCompList != null)
            {
                for (int reqInd = 0; reqInd < actionCompList.Count; reqInd++)
                {
                    ActionComp actionComp = (ActionComp)actionCompList[reqInd];
                    if (actionComp.Other != null)
                    {
                        XmlElement otherElm = xmlDoc.CreateElement("Other");
                        otherElm.InnerText = actionComp.Other;
                        XmlNode rootElm = xmlDoc.DocumentElement;
                        rootElm.AppendChild(otherElm);

                        // The whole document is saved after each appended element, so with several
                        // such actions the file is rewritten once per action, and each save holds
                        // all appends so far.
                        XmlTextWriter writer = new XmlTextWriter(tmpfilename, null);
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 4;
                        xmlDoc.Save(writer);
                        writer.Flush();
                        writer.Close();
                    }
                }
            }            
        }
    }
}
