/*
 * Reads one saved query file and turns its parts into the program's component objects, lists and a
 * DataSet. Each public getter rebuilds the path from the "XmlFilePath" setting, the "Query\"
 * folder and the file name given to the constructor, then loads the file again. Nothing is cached
 * between calls, so they can be made in any order. Most getters deserialize through
 * ObjectXMLSerializer into the ESDQuerySerialized types, while the requirement readers walk the
 * raw XML with XPath. The system and use-case getters reset and refill shared fields, and the
 * registry reader asks the database for IDs.
 */
using System;
using System.Collections;
using System.Web;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using ClassComponents;
using DBSelect_;

namespace XMLProc
{
	public class ReadQuery
	{
		/// <summary>
		/// File name relative to the Query folder, appended straight after "Query\\", so it must
		/// not start with a separator.
		/// </summary>
		public String xmlPath;
		public HttpContext context = HttpContext.Current;
		/// <summary>
		/// Shared instance that GetSystemCompFromXML resets and returns, so repeated calls hand
		/// back the same object refilled.
		/// </summary>
		public SystemComp systemComp = new SystemComp();
		public UseCaseComp useCaseComp = new UseCaseComp();
		public ActionComp actionComp = new ActionComp();
		public ArrayList actionCompList = new ArrayList();
		public ServiceReqComp serviceReqComp = new ServiceReqComp();

		public ReadQuery(String xmlPath)
		{
			this.xmlPath = xmlPath;
		}

		/// <summary>
		/// Clears values from an earlier call so that elements missing from the XML come back
		/// empty. SystemID stays 0 because the XML reader never sets it.
		/// </summary>
		private void InitSystemComp()
		{
			systemComp.Other = String.Empty;
			systemComp.SystemID = 0;
			systemComp.SystemName = String.Empty;
		}

		/// <summary>
		/// Same reset for the use-case fields. UseCaseID stays 0 because GetUseCaseCompFromXML
		/// never assigns it.
		/// </summary>
		private void InitUseCaseComp()
		{
			useCaseComp.Actors = String.Empty;
			useCaseComp.Assumptions = String.Empty;
			useCaseComp.FailedEnd = String.Empty;
			useCaseComp.Preconditions = String.Empty;
			useCaseComp.SuccessEnd = String.Empty;
			useCaseComp.Other = String.Empty;
			useCaseComp.Precis = String.Empty;
			useCaseComp.ProblemStmt = String.Empty;
			useCaseComp.Trigger = String.Empty;
			useCaseComp.UseCaseName = String.Empty;
			useCaseComp.UseCaseID = 0;
		}

		/// <summary>
		/// Unlike the other init methods, this builds a new object on every call, so each entry in
		/// the action list is distinct. Both requirement lists start empty rather than null.
		/// </summary>
		private ActionComp InitActionComp()
		{
			ActionComp actionComp = new ActionComp();
			actionComp.ActionID = 0;
			actionComp.ActionInNormalCourseID = 0;
			actionComp.ActionName = String.Empty;
			actionComp.ActionType = String.Empty;
			actionComp.NatLang = String.Empty;
			actionComp.Other = String.Empty;
			actionComp.FunctReqs = new ArrayList();
			actionComp.NonFunctReqs = new ArrayList();
			return actionComp;
		}

		private void InitServiceReqComp()
		{

		}

		/// <summary>
		/// Reads only the first item of the first SubQuery and casts it to SystemComponent, so any
		/// other item type there throws InvalidCastException. Only the name and Other are copied,
		/// and absent elements keep the empty strings from the reset.
		/// </summary>
		public SystemComp GetSystemCompFromXML()
		{
			this.InitSystemComp();

			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			ESDQuerySerialized.QuerySubQuery subQuery = theQuery.SubQuery[0];

			ESDQuerySerialized.SystemComponent systemXmlComp = (ESDQuerySerialized.SystemComponent) subQuery.Items[0];
			
			if (systemXmlComp.SystemName != null) systemComp.SystemName = systemXmlComp.SystemName.Content;
			if (systemXmlComp.Other != null) systemComp.Other = systemXmlComp.Other.Content;

			return this.systemComp;
		}

		/// <summary>
		/// Also reads only the first item of the first SubQuery, which must be a UseCaseComponent.
		/// Each optional element is copied only when present; TriggerEvent maps to Trigger and
		/// UnSuccessEnd to FailedEnd.
		/// </summary>
		public UseCaseComp GetUseCaseCompFromXML()
		{
			this.InitUseCaseComp();

			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			ESDQuerySerialized.QuerySubQuery subQuery = theQuery.SubQuery[0];
			ESDQuerySerialized.UseCaseComponent useCaseXmlComp = (ESDQuerySerialized.UseCaseComponent) subQuery.Items[0];

			if (useCaseXmlComp.UseCaseName != null) this.useCaseComp.UseCaseName = useCaseXmlComp.UseCaseName.Content;
			// collect actors to string
			if (!useCaseXmlComp.Actors.Count.Equals(0))
			{
				this.useCaseComp.Actors = String.Empty;
				foreach (ESDQuerySerialized.ActorType actor in useCaseXmlComp.Actors)
				{
					this.useCaseComp.Actors += actor.ActorName.Content + ", ";
				}
				this.useCaseComp.Actors = this.useCaseComp.Actors.Remove(this.useCaseComp.Actors.Length - 2, 2);
			}
			if (useCaseXmlComp.Precis != null) this.useCaseComp.Precis = useCaseXmlComp.Precis.Content;
			if (useCaseXmlComp.ProblemStmt != null) this.useCaseComp.ProblemStmt = useCaseXmlComp.ProblemStmt.Content;
			if (useCaseXmlComp.Preconditions != null) this.useCaseComp.Preconditions = useCaseXmlComp.Preconditions.Content;
			if (useCaseXmlComp.Assumptions != null) this.useCaseComp.Assumptions = useCaseXmlComp.Assumptions.Content;
			if (useCaseXmlComp.Other != null) this.useCaseComp.Other = useCaseXmlComp.Other.Content;
			if (useCaseXmlComp.SuccessEnd != null) this.useCaseComp.SuccessEnd = useCaseXmlComp.SuccessEnd.Content;
			if (useCaseXmlComp.TriggerEvent != null) this.useCaseComp.Trigger = useCaseXmlComp.TriggerEvent.Content;
			if (useCaseXmlComp.UnSuccessEnd != null) this.useCaseComp.FailedEnd = useCaseXmlComp.UnSuccessEnd.Content;

			return this.useCaseComp;
		}

		/// <summary>
		/// Every item in the first SubQuery is cast to ActionComponent, and the result is keyed and
		/// sorted by ActionID. SortedList.Add throws ArgumentException on a repeated key, so two
		/// actions with the same actionID fail the whole read.
		/// </summary>
		public SortedList GetActionCompFromXML()
		{
			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			ESDQuerySerialized.QuerySubQuery subQuery = theQuery.SubQuery[0];

			SortedList sortedListOfActions = new SortedList();

			for (int i = 0; i < subQuery.Items.Count; i++) 
			{
				ESDQuerySerialized.ActionComponent actionXmlComp = (ESDQuerySerialized.ActionComponent) subQuery.Items[i];
				// A fresh object per item; reusing one would make every list entry point to the
				// last action read.
				ActionComp actionComp = this.InitActionComp();
				// Convert.ToInt32 gives 0 for null and throws FormatException for non-numeric
				// text.
				actionComp.ActionID = Convert.ToInt32(actionXmlComp.actionID);
				if (actionXmlComp.ActionDescription!=null) actionComp.NatLang = actionXmlComp.ActionDescription.Content;

				sortedListOfActions.Add(actionComp.ActionID, actionComp);
			}

			return sortedListOfActions;
		}

		/// <summary>
		/// Builds one RegistryComp per registry in the query, each with its properties in file
		/// order, keyed by the ID the database returns. A repeated RegistryID makes Add throw
		/// ArgumentException.
		/// </summary>
		public SortedList GetRegistriesFromXML()
		{
			SortedList sortedListOfRegistries = new SortedList();

            DBSelect_.DBSelect dbSelect = new DBSelect();

			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			List<ESDQuerySerialized.RegistryComponent> registryXmlComps = theQuery.Registries;

			for (int i=0; i < registryXmlComps.Count; i++)
			{
				RegistryComp registryComp = new RegistryComp();
				ESDQuerySerialized.RegistryComponent registryXmlComp = (registryXmlComps[i]);

                // The ID comes from a database lookup on the registry type, not from the XML.
                registryComp.RegistryID = dbSelect.GetRegistryID( registryXmlComp.type );
				registryComp.RegistryName = registryXmlComp.name;
				registryComp.RegistryType = registryXmlComp.type;
				registryComp.Properties = new List<RegistryPropertyComp>();

				if (registryXmlComp.Property.Count > 0)
				{
					for (int j=0; j < registryXmlComp.Property.Count; j++)
					{
						RegistryPropertyComp registryPropertyComp = new RegistryPropertyComp();
						ESDQuerySerialized.RegistryComponentProperty registryPropertyXmlComp = (registryXmlComp.Property[j]);

                        // Property IDs are likewise looked up by property name.
                        registryPropertyComp.PropertyID = dbSelect.GetRegPropertyID(registryPropertyXmlComp.name);
						registryPropertyComp.PropertyName = registryPropertyXmlComp.name;
						registryPropertyComp.PropertyValue = registryPropertyXmlComp.value;
						registryComp.Properties.Add(registryPropertyComp);
					}
				}

				sortedListOfRegistries.Add(registryComp.RegistryID, registryComp);
			}

			return sortedListOfRegistries;
		}

		/// <summary>
		/// Each flag counts only when it is exactly the string "1"; "0", "true" or any other value
		/// leaves it out. The list order is fixed as noun, verb, adjective, adverb whatever the XML
		/// order, and a null flag throws because Equals is called on it.
		/// </summary>
		public List<PartOfSpeechType> GetPartOfSpeechFromXML()
		{
			List<PartOfSpeechType> posList = new List<PartOfSpeechType>();

			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			ESDQuerySerialized.PartOfSpeechComponent posComp = theQuery.Properties.PartOfSpeech;

			if (posComp.noun.Equals("1")) posList.Add(PartOfSpeechType.noun);
			if (posComp.verb.Equals("1")) posList.Add(PartOfSpeechType.verb);
			if (posComp.adjective.Equals("1")) posList.Add(PartOfSpeechType.adjective);
			if (posComp.adverb.Equals("1")) posList.Add(PartOfSpeechType.adverb);

			return posList;
		}

		/// <summary>
		/// Same rule as the part-of-speech reader: only "1" switches an expansion on, and the order
		/// is synonym, hypernym, gloss.
		/// </summary>
		public List<ExpansionType> GetTermExpansionFromXML()
		{
			List<ExpansionType> expansionList = new List<ExpansionType>();

			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			ESDQuerySerialized.TermExpansionComponent termComp = theQuery.Properties.TermExpansion;

			if (termComp.synonym.Equals("1")) expansionList.Add(ExpansionType.synonym);
			if (termComp.hypernym.Equals("1")) expansionList.Add(ExpansionType.hypernym);
			if (termComp.gloss.Equals("1")) expansionList.Add(ExpansionType.gloss);


			return expansionList;
		}

		/// <summary>
		/// Returns the raw text unparsed; converting it to a number is up to the caller.
		/// </summary>
		public String GetMaxResultsFromXML()
		{
			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			return theQuery.Properties.MaxResults;
		}

		public String GetOwnerFromXML()
		{
			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			return theQuery.owner;
		}

		public String GetProviderFromXML()
		{
			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			return theQuery.Properties.Provider;
		}

		/// <summary>
		/// Strips every occurrence of "Comp" from qType, so "UseCaseComp" becomes "UseCase".
		/// </summary>
		public String GetTypeFromXML()
		{
			ESDQuerySerialized.Query theQuery = ObjectXMLSerializer<ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath);

			String type = theQuery.qType.Replace("Comp", String.Empty);

			return type;
		}

		/// <summary>
		/// reqType must match "functional" or "nonFunctional" exactly, case included, or the result
		/// is null. Null also means the FunctReqs or NonFunctReqs container is missing, while a
		/// present but empty container gives an empty list. serviceRequestXPathType is pasted into
		/// the XPath as the element name under /Query/SubQuery.
		/// </summary>
		public ArrayList GetReqCompsFromXML(String reqType, String serviceRequestXPathType)
		{
			ArrayList reqCompList = new ArrayList();

			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, the document does not fetch any external DTD or entity while
			// loading.
			xmlDoc.XmlResolver = null;
			String xmlFileName = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "Query\\" + this.xmlPath;
			xmlDoc.Load(xmlFileName);

			if (reqType.Equals("functional"))
			{
				XmlNode xfuncReqs = xmlDoc.SelectSingleNode("/Query/SubQuery/" + serviceRequestXPathType + "/FunctReqs");
				if (xfuncReqs != null)
				{
					// SelectNodes matches this path under every SubQuery, not only the first one.
					XmlNodeList nodelist = xmlDoc.SelectNodes("/Query/SubQuery/" + serviceRequestXPathType + "/FunctReqs/FunctReq");
					XmlNodeReader xmlNodeReader = null;

					foreach (XmlNode xnode in nodelist)
					{
						FunctReqComp functReqComp = new FunctReqComp();

						xmlNodeReader = new XmlNodeReader(xnode);
						xmlNodeReader.Read();
						// Read() moves onto the FunctReq element itself, so the FcID attribute is
						// taken from that element. A missing attribute gives null, and
						// Convert.ToInt32 turns null into 0.
						functReqComp.FunctReqID = Convert.ToInt32(xmlNodeReader.GetAttribute("FcID"));
						// The second Read steps to the first child node. When that child is an
						// element, ReadInnerXml returns its content, so <FunctReq
						// FcID="2"><D>text</D></FunctReq> gives "text".
						xmlNodeReader.Read();
						functReqComp.DescriptionString = xmlNodeReader.ReadInnerXml();

						reqCompList.Add(functReqComp);
					}
					if (xmlNodeReader != null) xmlNodeReader.Close();
				}
				else reqCompList = null;
			}
			else if (reqType.Equals("nonFunctional"))
			{
				XmlNode xnonFunctReqs = xmlDoc.SelectSingleNode("/Query/SubQuery/" + serviceRequestXPathType + "/NonFunctReqs");
				if (xnonFunctReqs != null)
				{
					XmlNodeList nodelist = xmlDoc.SelectNodes("/Query/SubQuery/" + serviceRequestXPathType +  "/NonFunctReqs/NonFunctReq");
					XmlNodeReader xmlNodeReader = null;
					foreach (XmlNode xnode in nodelist)
					{
						NonFunctReqComp nonFunctReqComp = new NonFunctReqComp();

						xmlNodeReader = new XmlNodeReader(xnode);
						xmlNodeReader.Read();
						// Missing NFcID gives 0 through Convert.ToInt32, and a missing ReqType
						// attribute leaves ReqType null.
						nonFunctReqComp.NonFunctReqID = Convert.ToInt32(xmlNodeReader.GetAttribute("NFcID"));
						nonFunctReqComp.ReqType = xmlNodeReader.GetAttribute("ReqType");
						xmlNodeReader.Read();
						nonFunctReqComp.DescriptionString = xmlNodeReader.ReadInnerXml();
						
						reqCompList.Add(nonFunctReqComp);
					}
					if (xmlNodeReader != null) xmlNodeReader.Close();
				}
				else reqCompList = null;
			}
			else reqCompList = null;
			return reqCompList;
		}

		/// <summary>
		/// Merges both requirement kinds into one table, with functional rows first and
		/// non-functional rows after. It loads the file twice through the two GetReqCompsFromXML
		/// calls. A null list just adds no rows, so the table is empty when neither container
		/// exists.
		/// </summary>
		public DataSet GetDataSetReqCompsFromXml(String serviceRequestXPathType)
		{
			DataSet reqCompSet = new DataSet();
			DataTable reqCompTable = new DataTable();

			// Columns added by name alone are string typed, which fits the prefixed IDs below.
			reqCompTable.Columns.Add("RequirementID");
			reqCompTable.Columns.Add("ReqType");
			reqCompTable.Columns.Add("Description");

			ArrayList funcReqsList = this.GetReqCompsFromXML("functional", serviceRequestXPathType);

			if (funcReqsList != null)
			{
				foreach (FunctReqComp funcReqComp in funcReqsList)
				{
					DataRow dataRow = reqCompTable.NewRow();
					// Functional IDs get the prefix "FR" and non-functional IDs the prefix "NFR";
					// for example ID 3 becomes "FR3" or "NFR3". The ReqType column is filled only
					// for non-functional rows.
					dataRow["RequirementID"] = "FR" + funcReqComp.FunctReqID;
					dataRow["Description"] = funcReqComp.DescriptionString;
					reqCompTable.Rows.Add(dataRow);
					// Accepting after each row marks it Unchanged, so the table is returned with
					// no pending changes.
					reqCompTable.AcceptChanges();
				}
			}

			ArrayList nonfuncReqsList = this.GetReqCompsFromXML("nonFunctional", serviceRequestXPathType);

			if (nonfuncReqsList != null)
			{
				foreach (NonFunctReqComp nonfuncReqComp in nonfuncReqsList)
				{
					DataRow dataRow = reqCompTable.NewRow();
					dataRow["RequirementID"] = "NFR" + nonfuncReqComp.NonFunctReqID;
					dataRow["ReqType"] = nonfuncReqComp.ReqType;
					dataRow["Description"] = nonfuncReqComp.DescriptionString;
					reqCompTable.Rows.Add(dataRow);
					reqCompTable.AcceptChanges();
				}
			}

			// The set always holds this single table, even when it has no rows.
			reqCompSet.Tables.Add(reqCompTable);
			reqCompSet.AcceptChanges();

			return reqCompSet;
		}
	}
}
