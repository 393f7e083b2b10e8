/*
 * Reads one service-request XML file into component objects, finding it by joining the XmlFilePath
 * setting, a request-type folder and the file name. The system and use-case headers are read with
 * forward-only readers that step through child elements by name, while actions and requirements
 * come from a loaded XmlDocument queried with XPath. Results live in instance fields, so each Get
 * method fills and returns the same shared object or list, and the two action methods both append
 * to one actionCompList. GetDataSetReqCompsFromXml flattens both requirement kinds into one table
 * by calling GetReqCompsFromXML once per kind.
 */
using System;
using System.Xml;
using System.Data;
using System.Web;
using System.Collections;

using ClassComponents;

namespace XMLProc
{	
	public class ReadServiceRequest
	{
		public string xmlPath;
		public string serviceRequestType;
		public HttpContext context = HttpContext.Current;
		public SystemComp systemComp = new SystemComp();
		public UseCaseComp useCaseComp = new UseCaseComp();
		public ActionComp actionComp = new ActionComp();
		/// <summary>
		/// Never cleared, so each call to either action method adds its entries after those of
		/// earlier calls on the same instance.
		/// </summary>
		public ArrayList actionCompList = new ArrayList();
		public ServiceReqComp serviceReqComp = new ServiceReqComp();
		public RevisedUseCaseComp reviseduseCaseComp = new RevisedUseCaseComp();

		/// <summary>
		/// The path is built by plain concatenation as setting + serviceRequestType + "\\" +
		/// xmlPath, so the setting must end in a separator: "C:\\Data\\" with type "New" and file
		/// "r1.xml" gives "C:\\Data\\New\\r1.xml".
		/// </summary>
		public ReadServiceRequest(string xmlPath, string serviceRequestType)
		{
			this.xmlPath = xmlPath;
			this.serviceRequestType = serviceRequestType;
		}

		/// <summary>
		/// Resets the shared object before each read so that fields missing from the file come back
		/// empty rather than keeping values from an earlier call; SystemID is never read from XML
		/// and stays 0.
		/// </summary>
		private void InitSystemComp()
		{
			systemComp.Other = string.Empty;
			systemComp.SystemID = 0;
			systemComp.SystemName = string.Empty;
		}

		private void InitUseCaseComp()
		{
			useCaseComp.Actors = string.Empty;
			useCaseComp.Assumptions = string.Empty;
			useCaseComp.FailedEnd = string.Empty;			
			useCaseComp.Preconditions = string.Empty;
			useCaseComp.SuccessEnd = string.Empty;
			useCaseComp.Other = string.Empty;
			useCaseComp.Precis = string.Empty;
			useCaseComp.ProblemStmt = string.Empty;
			useCaseComp.Trigger = string.Empty;
			useCaseComp.UseCaseName = string.Empty;
			useCaseComp.UseCaseID = 0;
		}

		/// <summary>
		/// Returns the same object it was given, with fresh requirement lists so that entries from
		/// one action never land in another.
		/// </summary>
		private ActionComp InitActionComp(ActionComp acComp)
		{
			acComp.ActionID = 0;
			acComp.ActionName = string.Empty;
			acComp.ActionType = string.Empty;		
			acComp.NatLang = string.Empty;
			acComp.Other = string.Empty;
			acComp.FunctReqs = new ArrayList();
			acComp.NonFunctReqs = new ArrayList();
			return acComp;
		}

		private void InitServiceReqComp()
		{
		}

		/// <summary>
		/// Reads the root start tag, then steps into System and handles one text-only child per
		/// inner pass: it takes the name, moves to the text, reads it with ReadString and moves on,
		/// until the reader reaches the System end tag.
		/// </summary>
		public SystemComp GetSystemCompFromXML()
		{
			InitSystemComp();

			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+serviceRequestType+"\\"+xmlPath;
			XmlTextReader xReader = new XmlTextReader(xmlFilePath);
			xReader.XmlResolver = null;
			xReader.WhitespaceHandling = WhitespaceHandling.None;
			xReader.ReadStartElement();
			while(!xReader.LocalName.Equals("ServiceRequest"))
			{
				xReader.Read();
				while(!xReader.LocalName.Equals("System"))
				{
					string nodeName = xReader.LocalName;
					xReader.Read();
					string nodeVal = xReader.ReadString();
					if(nodeName.Equals("SystemName"))
					{
						systemComp.SystemName = nodeVal;
					}
					if(nodeName.Equals("Other"))
					{
						// The literal "none" counts as no value and leaves Other empty.
						if(!(nodeVal.Equals("none")))
							systemComp.Other = nodeVal;
					}
					xReader.Read();
				}
				xReader.Read();
			}
			xReader.Close();
			return systemComp;
		}

		/// <summary>
		/// Same element walk as GetSystemCompFromXML but inside UseCase, with the XML names
		/// UnSuccessEnd and TriggerEvent stored as FailedEnd and Trigger.
		/// </summary>
		public UseCaseComp GetUseCaseCompFromXML()
		{
			InitUseCaseComp();

			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+serviceRequestType+"\\"+xmlPath;
			XmlTextReader xReader = new XmlTextReader(xmlFilePath);
			xReader.XmlResolver = null;
			xReader.WhitespaceHandling = WhitespaceHandling.None;
			xReader.ReadStartElement();
			while(!xReader.LocalName.Equals("ServiceRequest"))
			{
				xReader.Read();
				while(!xReader.LocalName.Equals("UseCase"))
				{
					string nodeName = xReader.LocalName;
					xReader.Read();
					string nodeVal = xReader.ReadString();
					if(nodeName.Equals("UseCaseName"))
					{
						useCaseComp.UseCaseName = nodeVal;
					}
					if(nodeName.Equals("Actors"))
					{
						useCaseComp.Actors = nodeVal;
					}
					if(nodeName.Equals("Precis"))
					{
						useCaseComp.Precis = nodeVal;
					}
					if(nodeName.Equals("ProblemStmt"))
					{
						useCaseComp.ProblemStmt = nodeVal;
					}
					if(nodeName.Equals("Assumptions"))
					{
						useCaseComp.Assumptions = nodeVal;
					}
					if(nodeName.Equals("Preconditions"))
					{
						useCaseComp.Preconditions = nodeVal;
					}
					if(nodeName.Equals("SuccessEnd"))
					{
						useCaseComp.SuccessEnd = nodeVal;
					}
					if(nodeName.Equals("UnSuccessEnd"))
					{
						useCaseComp.FailedEnd = nodeVal;
					}
					if(nodeName.Equals("TriggerEvent"))
					{
						useCaseComp.Trigger = nodeVal;
					}
					if(nodeName.Equals("Other"))
					{
						if(!(nodeVal.Equals("none")))
							useCaseComp.Other = nodeVal;
					}
					// The earlier checks are separate ifs, so every text-only child falls through
					// to this chain and gets the trailing Read; the requirement containers skip it
					// and the loop goes on from wherever ReadString left the reader, without
					// storing their contents here.
					if(nodeName.Equals("FunctReqs"))
					{
						continue;
					}
					else if(nodeName.Equals("NonFunctReqs"))
					{
						continue;
					}
					else
						xReader.Read();
				}
				xReader.Read();
			}
			xReader.Close();
			return useCaseComp;
		}

		/// <summary>
		/// GetElementsByTagName matches Action elements at any depth, in document order, and each
		/// one becomes one ActionComp appended to the shared list.
		/// </summary>
		public ArrayList GetActionCompFromXML()
		{
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+serviceRequestType+"\\"+xmlPath;
			xDoc.Load(xmlFilePath);
			XmlNodeList xNodeList = null;
			xNodeList = xDoc.GetElementsByTagName("Action");

			XmlNodeReader xReader1 = null;	
			foreach(XmlNode xNode in xNodeList)
			{
				ActionComp acComp1 = new ActionComp();
				ActionComp acComp = InitActionComp(acComp1);				
				// The first Read puts the node reader on the Action start tag so its attributes
				// can be read; the second moves to its first child, whose inner XML, markup
				// included, becomes NatLang.
				xReader1 = new XmlNodeReader(xNode);
				xReader1.Read();
				// Convert.ToInt32 turns a missing attribute into 0.
				int actionID = Convert.ToInt32(xReader1.GetAttribute("actionID"));
				acComp.ActionID = actionID;
				acComp.ActionInNormalCourseID = Convert.ToInt32(xReader1.GetAttribute("actionInNormalCourseID"));
				xReader1.Read();
				acComp.NatLang = xReader1.ReadInnerXml();

				// Get All the FunctReq Attributes in each Action Element
				XmlNodeList xNodeList1 = xDoc.SelectNodes("/ServiceRequest/Action[@actionID='"+actionID.ToString()+"']/FunctReqs/FunctReq");
				XmlNodeReader xReader2 = null;
				foreach(XmlNode xNode1 in xNodeList1)
				{
					xReader2 = new XmlNodeReader(xNode1);
					xReader2.Read();
					// FunctReqs is a flat list of pairs, ID then description, so two requirements
					// give [id1, text1, id2, text2].
					acComp.FunctReqs.Add(Convert.ToInt32(xReader2.GetAttribute("FcID")));
					xReader2.Read();
					acComp.FunctReqs.Add(xReader2.ReadInnerXml());
				}
				if(xReader2 != null)
					xReader2.Close();

				// Get All the NonFunctReq Attributes in each Action Element
				XmlNodeList xNodeList2 = xDoc.SelectNodes("/ServiceRequest/Action[@actionID='"+actionID.ToString()+"']/NonFunctReqs/NonFunctReq");
				XmlNodeReader xReader3 = null;
				foreach(XmlNode xNode2 in xNodeList2)
				{
					xReader3 = new XmlNodeReader(xNode2);
					xReader3.Read();
					// NonFunctReqs holds triples of ID, ReqType and description for each
					// requirement.
					acComp.NonFunctReqs.Add(Convert.ToInt32(xReader3.GetAttribute("NFcID")));
					acComp.NonFunctReqs.Add(xReader3.GetAttribute("ReqType"));
					xReader3.Read();
					acComp.NonFunctReqs.Add(xReader3.ReadInnerXml());
				}
				if(xReader3 != null)
					xReader3.Close();

				xReader1.Read();
				actionCompList.Add(acComp);
			}
			if(xReader1 != null)
				xReader1.Close();
			
			return actionCompList;
		}

		/// <summary>
		/// Entries come only from thisOperations: item i gets ActionID and ActionInNormalCourseID
		/// i+1 and its ToString as NatLang, so ["Open", "Save"] yields IDs 1 and 2. They are added
		/// to the same shared list.
		/// </summary>
		public ArrayList GetRevisedActionCompFromXML(ArrayList thisOperations)
		{
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+serviceRequestType+"\\"+xmlPath;
			xDoc.Load(xmlFilePath);
			XmlNodeList xNodeList = null;
			xNodeList = xDoc.GetElementsByTagName("Action");

			XmlNodeReader xReader = null;	
			for(int i=0; i<thisOperations.Count; i++)
			{
				RevisedActionComp raCmp = new RevisedActionComp();
				raCmp.ActionID = i+1;
				raCmp.ActionInNormalCourseID = i+1;
				raCmp.NatLang = thisOperations[i].ToString();
				actionCompList.Add(raCmp);
			}
			if(xReader != null)
				xReader.Close();
			return actionCompList;
		}

		/// <summary>
		/// reqType must be exactly "functional" or "nonFunctional", and any other value returns
		/// null. serviceRequestXPathType is inserted as a child name of ServiceRequest, so
		/// "UseCase" gives "/ServiceRequest/UseCase/FunctReqs".
		/// </summary>
		public ArrayList GetReqCompsFromXML(string reqType, string serviceRequestXPathType)
		{
			ArrayList reqCompList = new ArrayList();
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+serviceRequestType+"\\"+xmlPath;
			xDoc.Load(xmlFilePath);
			if(reqType.Equals("functional"))
			{
				XmlNode xNode = xDoc.SelectSingleNode("/ServiceRequest/"+serviceRequestXPathType+"/FunctReqs");
				// A missing container gives null, while a container with no requirements gives an
				// empty list; callers must handle both.
				if(xNode != null)
				{
					XmlNodeList xNodeList = xDoc.SelectNodes("/ServiceRequest/"+serviceRequestXPathType+"/FunctReqs/FunctReq");
					XmlNodeReader xReader = null;
					foreach(XmlNode xNode1 in xNodeList)
					{
						FunctReqComp funcReqComp = new FunctReqComp();
						xReader = new XmlNodeReader(xNode1);
						xReader.Read();
						funcReqComp.FunctReqID = Convert.ToInt32(xReader.GetAttribute("FcID"));
						xReader.Read();
						// The description is the inner XML of the requirement's first child, read
						// after the second Read leaves the attribute-bearing start tag.
						funcReqComp.DescriptionString = xReader.ReadInnerXml();
						reqCompList.Add(funcReqComp);
					}
					if(xReader != null)
						xReader.Close();
				}
				else
					reqCompList = null;
			}
			else if(reqType.Equals("nonFunctional"))
			{
				XmlNode xNode = xDoc.SelectSingleNode("/ServiceRequest/"+serviceRequestXPathType+"/NonFunctReqs");
				if(xNode != null)
				{
					XmlNodeList xNodeList = xDoc.SelectNodes("/ServiceRequest/"+serviceRequestXPathType+"/NonFunctReqs/NonFunctReq");
					XmlNodeReader xReader = null;
					foreach(XmlNode xNode1 in xNodeList)
					{
						NonFunctReqComp nonFunctReqComp = new NonFunctReqComp();
						xReader = new XmlNodeReader(xNode1);
						xReader.Read();
						nonFunctReqComp.NonFunctReqID = Convert.ToInt32(xReader.GetAttribute("NFcID"));
						nonFunctReqComp.ReqType = xReader.GetAttribute("ReqType");
						xReader.Read();
						nonFunctReqComp.DescriptionString = xReader.ReadInnerXml();
						reqCompList.Add(nonFunctReqComp);
					}
					if(xReader != null)
						xReader.Close();
				}
				else
					reqCompList = null;
			}
			else
				reqCompList = null;
			return reqCompList;
		}

		/// <summary>
		/// Builds one table with untyped string columns, functional rows first, then
		/// non-functional; each kind reloads the file through GetReqCompsFromXML.
		/// </summary>
		public DataSet GetDataSetReqCompsFromXml(string serviceRequestXPathType)
		{
			DataSet ds = new DataSet();
			DataTable dt = new DataTable();
			dt.Columns.Add("RequirementID");
			dt.Columns.Add("ReqType");
			dt.Columns.Add("Description");
			ArrayList functReqCompList = this.GetReqCompsFromXML("functional", serviceRequestXPathType);
			// A null list, from a missing container, simply adds no rows.
			if(functReqCompList != null)
			{
				foreach(FunctReqComp functReqComp in functReqCompList)
				{
					DataRow dr = dt.NewRow();
					// The prefix keeps IDs of the two kinds apart, for example FcID 2 becomes
					// "FR2" and NFcID 2 becomes "NFR2".
					dr["RequirementID"] = "FR"+functReqComp.FunctReqID;
					dr["Description"] = functReqComp.DescriptionString;
					dt.Rows.Add(dr);
					// Accepting after each add leaves every row Unchanged, so the returned DataSet
					// reports no pending changes.
					dt.AcceptChanges();
				}
			}
			ArrayList nonFunctReqCompList = this.GetReqCompsFromXML("nonFunctional", serviceRequestXPathType);
			if(nonFunctReqCompList != null)
			{
				foreach(NonFunctReqComp nonFunctReqComp in nonFunctReqCompList)
				{
					DataRow dr = dt.NewRow();
					// ReqType is filled only for non-functional rows.
					dr["RequirementID"] = "NFR"+nonFunctReqComp.NonFunctReqID;
					dr["ReqType"] = nonFunctReqComp.ReqType;
					dr["Description"] = nonFunctReqComp.DescriptionString;
					dt.Rows.Add(dr);
					dt.AcceptChanges();
				}
			}
			ds.Tables.Add(dt);
			ds.AcceptChanges();
			return ds;
		}

		/// <summary>
		/// Resets the shared revised object so fields absent from the file read as empty strings
		/// and UseCaseID stays 0.
		/// </summary>
		private void InitRevisedUseCaseComp()
		{
			reviseduseCaseComp.Actors = string.Empty;
			reviseduseCaseComp.Assumptions = string.Empty;
			reviseduseCaseComp.FailedEnd = string.Empty;			
			reviseduseCaseComp.Preconditions = string.Empty;
			reviseduseCaseComp.SuccessEnd = string.Empty;
			reviseduseCaseComp.Other = string.Empty;
			reviseduseCaseComp.Precis = string.Empty;
			reviseduseCaseComp.ProblemStmt = string.Empty;
			reviseduseCaseComp.Trigger = string.Empty;
			reviseduseCaseComp.UseCaseName = string.Empty;
			reviseduseCaseComp.UseCaseID = 0;
		}
		
		/// <summary>
		/// Reads from the fixed RevisedServiceRequest folder rather than serviceRequestType, and
		/// unlike GetUseCaseCompFromXML it has no case for requirement containers, so every child
		/// of UseCase gets the trailing Read.
		/// </summary>
		public RevisedUseCaseComp GetRevisedUseCaseCompFromXML()
		{
			InitRevisedUseCaseComp();
			string xmlFilePath = SettingsTool.GetSetting("XmlFilePath")+"RevisedServiceRequest\\"+xmlPath;
			XmlTextReader xReader = new XmlTextReader(xmlFilePath);
			xReader.XmlResolver = null;
			xReader.WhitespaceHandling = WhitespaceHandling.None;
			xReader.ReadStartElement();
			while(!xReader.LocalName.Equals("ServiceRequest"))
			{
				xReader.Read();
				while(!xReader.LocalName.Equals("UseCase"))
				{
					string nodeName = xReader.LocalName;
					xReader.Read();
					string nodeVal = xReader.ReadString();
					if(nodeName.Equals("UseCaseName"))
					{
						reviseduseCaseComp.UseCaseName = nodeVal;
					}
					if(nodeName.Equals("Actors"))
					{
						reviseduseCaseComp.Actors = nodeVal;
					}
					if(nodeName.Equals("Precis"))
					{
						reviseduseCaseComp.Precis = nodeVal;
					}
					if(nodeName.Equals("ProblemStmt"))
					{
						reviseduseCaseComp.ProblemStmt = nodeVal;
					}
					if(nodeName.Equals("Assumptions"))
					{
						reviseduseCaseComp.Assumptions = nodeVal;
					}
					if(nodeName.Equals("Preconditions"))
					{
						reviseduseCaseComp.Preconditions = nodeVal;
					}
					if(nodeName.Equals("SuccessEnd"))
					{
						reviseduseCaseComp.SuccessEnd = nodeVal;
					}
					if(nodeName.Equals("UnSuccessEnd"))
					{
						reviseduseCaseComp.FailedEnd = nodeVal;
					}
					if(nodeName.Equals("TriggerEvent"))
					{
						reviseduseCaseComp.Trigger = nodeVal;
					}
					if(nodeName.Equals("Other"))
					{
						if(!(nodeVal.Equals("none")))
							reviseduseCaseComp.Other = nodeVal;
					}
					xReader.Read();
				}
				xReader.Read();
			}
			xReader.Close();
			return reviseduseCaseComp;
		}
	}
}
