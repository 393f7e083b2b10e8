/*
 * Writes one UseCase object to its own file, UseCase_<UCID>.xml, in the UseCase folder of the
 * configured XML directory, overwriting any earlier file for that ID. The constructor only stores
 * the object. WriteUseCaseCompToXml then emits the text fields, actor names, system ID,
 * requirement lists and actions in a fixed order. Requirements here are typed objects with their
 * own ID, type and description fields rather than flat ArrayLists.
 */
using System;
using System.Collections.Generic;
using ClassComponents;
using System.Xml;

namespace XMLProc
{
    public class WriteUseCase
    {
        private UseCase uc = new UseCase();

        public WriteUseCase(UseCase uc)
        {
            this.uc = uc;
        }

        public void WriteUseCaseCompToXml()
        { 
            // The UCID fixes the file name, so two use cases with the same UCID write to one file
            // and the later call wins. The setting must end in a backslash.
            string tmpfilename = SettingsTool.GetSetting("XmlFilePath") + @"UseCase\UseCase_" + this.uc.UCID.ToString() + ".xml";
            XmlTextWriter writer = new XmlTextWriter(tmpfilename, null);

            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;

            writer.WriteStartDocument();

            writer.WriteStartElement("UseCase");
            writer.WriteAttributeString("UCID", uc.UCID.ToString());

            if (uc.UseCaseName != "empty")
                writer.WriteElementString("UseCaseName", uc.UseCaseName);
            
            // Actor names are joined into one string with ", " separators. Example: Clerk and
            // Manager give "Clerk, Manager, ", and Remove trims the last two characters to "Clerk,
            // Manager". With no actors the string stays empty, the trim is skipped and an empty
            // Actors element is written.
            if (uc.Actors != null)
            {
            string actors = string.Empty;
                foreach (Actor actor in uc.Actors)
                {
                    actors = actors + actor.ActorName + ", ";
                }
                if (actors.Length >= 2)
                    actors = actors.Remove(actors.Length - 2);
                writer.WriteElementString("Actors", actors);
            }
            if (uc.Precis != "empty")
                writer.WriteElementString("Precis", uc.Precis);
            if (uc.ProblemStmt != "empty")
                writer.WriteElementString("ProblemStmt", uc.ProblemStmt);
            if (uc.Assumptions != "empty")
                writer.WriteElementString("Assumptions", uc.Assumptions);
            if (uc.Preconditions != "empty")
                writer.WriteElementString("Preconditions", uc.Preconditions);
            if (uc.SuccessEnd != "empty")
                writer.WriteElementString("SuccessEnd", uc.SuccessEnd);
            if (uc.FailedEnd != "empty")
                writer.WriteElementString("UnSuccessEnd", uc.FailedEnd);
            if (uc.Trigger != "empty")
                writer.WriteElementString("TriggerEvent", uc.Trigger);

            // A SysID of 0 is treated as no linked system and omitted.
            if (uc.SysID != 0)
                writer.WriteElementString("SystemID", uc.SysID.ToString());

            // Only null skips the group; an empty list still writes an empty FunctReqs element.
            if (uc.FunctReqs != null)
            {
                writer.WriteStartElement("FunctReqs");

                for (int x = 0; x < uc.FunctReqs.Count; x++)
                {
                    writer.WriteStartElement("FunctReq");
                
                    writer.WriteAttributeString("ID", uc.FunctReqs[x].ReqID.ToString());
                    writer.WriteElementString("Type", uc.FunctReqs[x].RType);
                    writer.WriteElementString("TypeID", uc.FunctReqs[x].TypeID.ToString());
                    writer.WriteElementString("Description", uc.FunctReqs[x].Description);
                    // Rationale and Source are optional and omitted when empty. Rational and
                    // Source must not be null, since Equals is called on them.
                    if (!uc.FunctReqs[x].Rational.Equals(string.Empty))
                        writer.WriteElementString("Rationale", uc.FunctReqs[x].Rational);
                    if (!uc.FunctReqs[x].Source.Equals(string.Empty))
                        writer.WriteElementString("Source", uc.FunctReqs[x].Source);
                    
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            if (uc.NonFunctReqs != null)
            {
                writer.WriteStartElement("NonFunctReqs");

                // Non-functional requirements follow the same element layout and omission rules as
                // the functional ones above.
                for (int x = 0; x < uc.NonFunctReqs.Count; x++)
                {
                    writer.WriteStartElement("NonFunctReq");
                
                    writer.WriteAttributeString("ID", uc.NonFunctReqs[x].ReqID.ToString());
                    writer.WriteElementString("Type", uc.NonFunctReqs[x].RType);
                    writer.WriteElementString("TypeID", uc.NonFunctReqs[x].TypeID.ToString());
                    writer.WriteElementString("Description", uc.NonFunctReqs[x].Description);
                    if (!uc.NonFunctReqs[x].Rational.Equals(string.Empty))
                        writer.WriteElementString("Rationale", uc.NonFunctReqs[x].Rational);
                    if (!uc.NonFunctReqs[x].Source.Equals(string.Empty))
                        writer.WriteElementString("Source", uc.NonFunctReqs[x].Source);
                    
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Each action carries the same two ID attributes as in the service request format, but
            // its text goes under Description rather than ActionDescription.
            if (uc.Actions != null)
            {
                writer.WriteStartElement("Actions");

                for (int y = 0; y < uc.Actions.Count; y++)
                {
                    ActionComp newActionComp = uc.Actions[y];

                    writer.WriteStartElement("Action");
                    
                    writer.WriteAttributeString("actionID", newActionComp.ActionID.ToString());
                    writer.WriteAttributeString("actionInNormalCourseID", newActionComp.ActionInNormalCourseID.ToString());
                    writer.WriteElementString("Description", newActionComp.NatLang.ToString());

                    // Inside an action the wrapper is written only when the list has items.
                    // Action-level requirements get Source but never Rationale.
                    if (newActionComp.FunctReqList.Count > 0)
                    {
                    	writer.WriteStartElement("FunctReqs");
                    	
                    	for (int x = 0; x < newActionComp.FunctReqList.Count; x++)
                    	{
                        	writer.WriteStartElement("FunctReq");
                        
                        	writer.WriteAttributeString("ID", newActionComp.FunctReqList[x].ReqID.ToString());
                        	writer.WriteElementString("Type", newActionComp.FunctReqList[x].RType);
                        	writer.WriteElementString("TypeID", newActionComp.FunctReqList[x].TypeID.ToString());
	                        writer.WriteElementString("Description", newActionComp.FunctReqList[x].Description);
                    	    if (!newActionComp.FunctReqList[x].Source.Equals(string.Empty))
        	                	writer.WriteElementString("Source", newActionComp.FunctReqList[x].Source);
                        
                        	writer.WriteEndElement();
	                    }
                    
                    	writer.WriteEndElement();
                	}

                	if (newActionComp.NonFunctReqList.Count > 0)
                	{
                    	writer.WriteStartElement("NonFunctReqs");
                    	
                    	for (int x = 0; x < newActionComp.NonFunctReqList.Count; x++)
                   		{
                        	writer.WriteStartElement("NonFunctReq");
                        
                        	writer.WriteAttributeString("ID", newActionComp.NonFunctReqList[x].ReqID.ToString());
                        	writer.WriteElementString("Type", newActionComp.NonFunctReqList[x].RType);
                        	writer.WriteElementString("TypeID", newActionComp.NonFunctReqList[x].TypeID.ToString());
                        	writer.WriteElementString("Description", newActionComp.NonFunctReqList[x].Description);
                        	if (!newActionComp.NonFunctReqList[x].Source.Equals(string.Empty))
                        		writer.WriteElementString("Source", newActionComp.NonFunctReqList[x].Source);
                        
                        	writer.WriteEndElement();
                    	}
                    	
                    	writer.WriteEndElement();
                	}

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Closes the UseCase root; Flush and Close write out the file and release it.
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }
    }
}
