/*
 * Writes request components as indented XML files under a folder read from the XmlFilePath
 * setting. The constructor stores a file name and one component, picked by a type string. Each
 * Write method then builds a whole new document with a ServiceRequest root carrying the given ID,
 * overwriting any file already at that path. System data goes under the ServiceRequest subfolder,
 * while revised use case and action data go under RevisedServiceRequest. Requirements arrive as
 * flat ArrayLists read in fixed strides. UpdateActionCompInXml reloads a file that was already
 * written and appends Other elements to its root.
 */
using System;
using System.Collections;
using System.Xml;
using System.Web;
using ClassComponents;

namespace XMLProc
{
    /// <summary>
    /// Each instance holds one caller-supplied component: the constructor replaces only the field
    /// matching componentType, and the rest keep their defaults.
    /// </summary>
    public class WriteRevisedServiceRequest
    {
        /// <summary>
        /// Stays null unless the constructor receives componentType "ServiceReqComp".
        /// </summary>
        public ServiceReqComp serviceReqComp;
        public UseCaseComp useCaseComp = new UseCaseComp();
        public SystemComp systemComp = new SystemComp();
        public RevisedUseCaseComp reviseduseCaseComp = new RevisedUseCaseComp();
        /// <summary>
        /// Read by UpdateActionCompInXml; the constructor never assigns it, so callers fill this
        /// public list before that call.
        /// </summary>
        public ArrayList actionCompList = new ArrayList();
        /// <summary>
        /// Set when componentType is "ActionComp"; WriteRevisedActionCompToXml casts every element
        /// to RevisedActionComp.
        /// </summary>
        public ArrayList RevisedactionCompList = new ArrayList();
        /// <summary>
        /// File name relative to the subfolder; it is appended directly after a trailing backslash,
        /// so it should not start with a separator.
        /// </summary>
        public string xmlPath;
        /// <summary>
        /// Captured once at construction; it is null when the object is built outside an HTTP
        /// request.
        /// </summary>
        public HttpContext context = System.Web.HttpContext.Current;

        public WriteRevisedServiceRequest(string xmlPath, object requestComponent, string componentType)
        {
            this.xmlPath = xmlPath;
            // Matching is case-sensitive and exact. An unknown componentType sets nothing, and an
            // object of the wrong runtime type makes the cast throw InvalidCastException.
            // "UseCaseComp" is cast to RevisedUseCaseComp.
            if (componentType.Equals("SystemComp")) systemComp = (SystemComp)requestComponent;
            else if(componentType.Equals("UseCaseComp"))reviseduseCaseComp = (RevisedUseCaseComp)requestComponent;
            else if (componentType.Equals("ActionComp")) RevisedactionCompList = (ArrayList)requestComponent;
            else if (componentType.Equals("ServiceReqComp"))serviceReqComp = (ServiceReqComp)requestComponent;
        }

        public void WriteSystemCompToXml(int serviceRequestID,ArrayList selectedFReqsDescr,ArrayList selectedNFReqsDescr)
        {
            // The path is setting + "ServiceRequest\\" + xmlPath. A null encoding makes
            // XmlTextWriter write UTF-8 with no encoding attribute.
            XmlTextWriter xmlWriter = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "ServiceRequest\\" + xmlPath, null);

            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("ServiceRequest");

            xmlWriter.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());
            xmlWriter.WriteStartElement("System");
            xmlWriter.WriteAttributeString("systemID", systemComp.SystemID.ToString());

            // The literal "empty" marks an unset name, so no SystemName element is written for it.
            if (systemComp.SystemName != "empty") xmlWriter.WriteElementString("SystemName", systemComp.SystemName);

            // The list holds pairs of id and description. For example {3, "Login", 7, "Logout"}
            // gives two FunctReq elements with FcID 3 and 7. An odd Count makes the read of i + 1
            // throw ArgumentOutOfRangeException.
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count; )
                {
                    xmlWriter.WriteStartElement("FunctReq");
                    xmlWriter.WriteAttributeString("FcID", selectedFReqsDescr[i].ToString());
                    xmlWriter.WriteElementString("FunctDescription", selectedFReqsDescr[i + 1].ToString());
                    xmlWriter.WriteEndElement();
                    i++;
                    i++;
                }

            }

            if (selectedNFReqsDescr != null)
            {
                // The list holds triplets of id, middle item and description, and i advances by 3.
                // {5, "Perf", "Fast"} gives NFcID 5 with description "Fast"; the middle item is
                // not written here. Count must be a multiple of 3, or i + 2 runs past the end.
                for (int i = 0; i < selectedNFReqsDescr.Count; )
                {
                    xmlWriter.WriteStartElement("NonFunctReq");
                    xmlWriter.WriteAttributeString("NFcID", selectedNFReqsDescr[i].ToString());
                    xmlWriter.WriteElementString("NonFunctDescription", selectedNFReqsDescr[i + 2].ToString());
                    xmlWriter.WriteEndElement();
                    i = i + 2;
                    i++;
                }
            }
            // Other is written in every case, with "none" when unset, so a reader can always find
            // the element.
            if (systemComp.Other!=null) xmlWriter.WriteElementString("Other", systemComp.Other);
            else xmlWriter.WriteElementString("Other", "none");

            // The first call closes System and the second closes the ServiceRequest root, in that
            // order.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            // Write XML to file and close the writer
            xmlWriter.Flush();
            xmlWriter.Close();
            
        }


        public void WriteRevisedUseCaseCompToXml(int serviceRequestID,ArrayList selectedFReqsDescr,ArrayList selectedNFReqsDescr)
        {
            // Same layout as the System writer, but placed under RevisedServiceRequest.
            // WriteRevisedActionCompToXml builds the same path, so with one xmlPath the later call
            // replaces this file.
            XmlTextWriter xmlWriter = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "RevisedServiceRequest\\" + xmlPath, null);

            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("ServiceRequest");

            xmlWriter.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());
            xmlWriter.WriteStartElement("UseCase");
            xmlWriter.WriteAttributeString("useCaseID", reviseduseCaseComp.UseCaseID.ToString());

            // Each field equal to "empty" is left out. FailedEnd is written as UnSuccessEnd and
            // Trigger as TriggerEvent.
            if (reviseduseCaseComp.UseCaseName != "empty") xmlWriter.WriteElementString("UseCaseName", reviseduseCaseComp.UseCaseName);
            if (reviseduseCaseComp.Actors != "empty") xmlWriter.WriteElementString("Actors", reviseduseCaseComp.Actors);
            if (reviseduseCaseComp.Precis != "empty") xmlWriter.WriteElementString("Precis", reviseduseCaseComp.Precis);
            if (reviseduseCaseComp.ProblemStmt != "empty") xmlWriter.WriteElementString("ProblemStmt", reviseduseCaseComp.ProblemStmt);
            if (reviseduseCaseComp.Assumptions != "empty") xmlWriter.WriteElementString("Assumptions", reviseduseCaseComp.Assumptions);
            if (reviseduseCaseComp.Preconditions != "empty") xmlWriter.WriteElementString("Preconditions", reviseduseCaseComp.Preconditions);
            if (reviseduseCaseComp.SuccessEnd != "empty") xmlWriter.WriteElementString("SuccessEnd", reviseduseCaseComp.SuccessEnd);
            if (reviseduseCaseComp.FailedEnd != "empty") xmlWriter.WriteElementString("UnSuccessEnd", reviseduseCaseComp.FailedEnd);
            if (reviseduseCaseComp.Trigger != "empty") xmlWriter.WriteElementString("TriggerEvent", reviseduseCaseComp.Trigger);

            // Pairs of id and description, read with the same stride of 2 as in
            // WriteSystemCompToXml.
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count;)
                {
                    xmlWriter.WriteStartElement("FunctReq");
                    xmlWriter.WriteAttributeString("FcID", selectedFReqsDescr[i].ToString());
                    xmlWriter.WriteElementString("FunctDescription", selectedFReqsDescr[i + 1].ToString());
                    xmlWriter.WriteEndElement();
                    i++;
                    i++;
                }
            }

            // Triplets read with a stride of 3; only the first and third items of each triplet
            // reach the file.
            if (selectedNFReqsDescr != null)
            {
                for (int i = 0; i < selectedNFReqsDescr.Count; )
                {
                    xmlWriter.WriteStartElement("NonFunctReq");
                    xmlWriter.WriteAttributeString("NFcID", selectedNFReqsDescr[i].ToString());
                    xmlWriter.WriteElementString("NonFunctDescription", selectedNFReqsDescr[i + 2].ToString());
                    xmlWriter.WriteEndElement();
                    i = i + 2;
                    i++;
                }
            }
            
            // The same always-present Other rule as the System writer, falling back to "none".
            if (reviseduseCaseComp.Other!=null) xmlWriter.WriteElementString("Other", reviseduseCaseComp.Other);
            else xmlWriter.WriteElementString("Other", "none");

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            // Write XML to file and close the writer
            xmlWriter.Flush();
            xmlWriter.Close();
            
        }

        public void WriteRevisedActionCompToXml(int serviceRequestID)
        {
            // Targets the same RevisedServiceRequest file as the use case writer.
            XmlTextWriter xmlWriter = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "RevisedServiceRequest\\" + xmlPath, null);

            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("ServiceRequest");
            xmlWriter.WriteAttributeString("serviceRequestID", serviceRequestID.ToString());
            // Each list item becomes either one Action element or one Other element, and document
            // order follows list order.
            if (RevisedactionCompList != null) 
            {
                for (int i = 0; i < RevisedactionCompList.Count; i++)
                {
                    RevisedActionComp ac = (RevisedActionComp)RevisedactionCompList[i];
                    // A null Other selects the full Action form; any non-null Other sends the item
                    // to the else branch.
                    if (ac.Other == null)
                    {
                        xmlWriter.WriteStartElement("Action");
                        xmlWriter.WriteAttributeString("actionID", ac.ActionID.ToString());
                        xmlWriter.WriteAttributeString("actionInNormalCourseID", ac.ActionInNormalCourseID.ToString());

                        xmlWriter.WriteElementString("ActionDescription", ac.NatLang.ToString());
                        // FunctReqs is a flat list of id and description pairs. The FunctReqs
                        // wrapper appears only when the list has entries, so empty lists leave no
                        // empty element.
                        if (ac.FunctReqs.Count > 0)
                        {
                            xmlWriter.WriteStartElement("FunctReqs");
                            for (int j = 0; j < ac.FunctReqs.Count; )
                            {
                                xmlWriter.WriteStartElement("FunctReq");
                                xmlWriter.WriteAttributeString("FcID", ac.FunctReqs[j].ToString());
                                xmlWriter.WriteElementString("FunctDescription", ac.FunctReqs[j + 1].ToString());
                                xmlWriter.WriteEndElement();
                                j++;
                                j++;
                            }
                            xmlWriter.WriteEndElement();
                        }
                        if (ac.NonFunctReqs.Count > 0)
                        {
                            xmlWriter.WriteStartElement("NonFunctReqs");
                            // Triplets here are id, type and description, and the middle item
                            // becomes the ReqType attribute. {2, "Security", "Encrypt"} gives
                            // NFcID 2, ReqType Security and description Encrypt.
                            for (int j = 0; j < ac.NonFunctReqs.Count; )
                            {
                                xmlWriter.WriteStartElement("NonFunctReq");
                                xmlWriter.WriteAttributeString("NFcID", ac.NonFunctReqs[j].ToString());
                                xmlWriter.WriteAttributeString("ReqType", ac.NonFunctReqs[j + 1].ToString());
                                xmlWriter.WriteElementString("NonFunctDescription", ac.NonFunctReqs[j + 2].ToString());
                                xmlWriter.WriteEndElement();
                                j = j + 2;
                                j++;
                            }
                            xmlWriter.WriteEndElement();
                        }

                        // Closes the Action element opened for this item, after its optional
                        // requirement groups.
                        xmlWriter.WriteEndElement();

                    }
                    else
                    {
                        // The Other element's text is the ToString() of the list item itself.
                        string inner = RevisedactionCompList[i].ToString();
                        xmlWriter.WriteElementString("Other", inner);

                    }

                }

            }
            // Closes the root. With a null or empty list, the file holds only ServiceRequest and
            // its ID attribute.
            xmlWriter.WriteEndElement();

            // Write XML to file and close the writer
            xmlWriter.Flush();
            xmlWriter.Close();
            
        }

        
        /// <summary>
        /// Loads the existing revised file, so one of the revised writers must have created it
        /// first; XmlDocument.Load throws if the file is missing or malformed.
        /// </summary>
        public void UpdateActionCompInXml(int serviceRequestID)
        {
            XmlDocument doc = new XmlDocument();
            string filePath = SettingsTool.GetSetting("XmlFilePath") + "RevisedServiceRequest\\" + xmlPath;
            doc.Load(filePath);

            if (actionCompList != null)
            {
                for (int i = 0; i < actionCompList.Count; i++)
                {
                    RevisedActionComp ac = (RevisedActionComp)actionCompList[i];
                    // Only items with a non-null Other add anything; Action items are left as they
                    // are in the loaded document.
                    if (ac.Other != null)
                    {
                        // The new Other node goes at the end of the root, after any elements
                        // already in the file.
                        XmlElement newNode = doc.CreateElement("Other");
                        newNode.InnerText = ac.Other;

                        XmlNode root = doc.DocumentElement; //select the root node
                        root.AppendChild(newNode); //add the new node xml

                        // The file is rewritten once for each appended node inside the loop. Each
                        // save holds every node added so far, so the last save decides the final
                        // content.
                        XmlTextWriter xmlWriter = new XmlTextWriter(filePath, null);
                        xmlWriter.Formatting = Formatting.Indented;
                        xmlWriter.Indentation = 4;

                        doc.Save(xmlWriter);

                        // Write XML to file and close the writer
                        xmlWriter.Flush();
                        xmlWriter.Close();
                    }
                }
            }
            
        }

    }
}
