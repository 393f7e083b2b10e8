/*
 * Puts requirements into a system, a use case or a use-case action through DBSelect and DBInsert,
 * and returns the text those insert calls give back. EditBasics treats an empty insert result as
 * success. "Dublicate" methods copy a stored requirement under a new ID. "Link" methods attach an
 * existing ID. "Template" methods insert a Requirement supplied by the caller.
 */
namespace TelveVex
{
	using System.Web.UI;
	using ClassComponents;
	using DBInsert_;
	using DBSelect_;
	
	/// <summary>
	/// Summary description for ReqExplorerTool.
	/// </summary>
	public class ReqExplorerTool 
	{
		public ReqExplorerTool(){}

		#region Dublicate Methods

		/// <summary>
		/// Reads the source requirement, then inserts it as a new system requirement with a fresh
		/// ReqID and TypeID.
		/// </summary>
		public string DublicateReqToSystem(int reqID, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();
			Requirement req = new Requirement();

			//Gets max ReqID and ReqType for insertion of Req to DB
			req = dbSelect.GetRequirement(reqID);
			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			// Both IDs are one past the current maximum; TypeID is counted per system and
			// requirement type. For example, if the highest ReqID is 41 and the highest TypeID for
			// that type in system 3 is 7, the copy gets ReqID 42 and TypeID 8.
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;

            returnStr = dbInsert.InsertSystemRequirement(MaxReqID + 1, req, SysID);

			return returnStr;
		}

		public string DublicateReqToUC(int reqID, int ucID, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();

			Requirement req = dbSelect.GetRequirement(reqID);

			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;

			returnStr = dbInsert.InsertRequirementUseCase(MaxReqID + 1, req);
			// This links the newly assigned ID, not the source reqID, to the use case. The result
			// is appended to the insert result, so text from either step shows up in the return
			// value.
			returnStr += dbInsert.InsertReqWithinUseCase(MaxReqID + 1, ucID);

			return returnStr;
		}

		/// <summary>
		/// Same ID allocation as the use-case copy, but the new requirement is then attached to
		/// action acID of use case ucID along with the NatLang text.
		/// </summary>
		public string DublicateReqToAction(int reqID, int ucID, string NatLang, int acID, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();

			Requirement req = dbSelect.GetRequirement(reqID);

			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;

			returnStr = dbInsert.InsertRequirementUseCase(MaxReqID + 1, req);
			returnStr += dbInsert.InsertReqWithinAction(MaxReqID + 1, ucID, NatLang, acID);

			return returnStr;
		}
		#endregion

		#region Linking Methods

		public string LinkReqToSystem(int reqID, int SysID)
		{
			string returnStr = "";

			return returnStr;
		}

		/// <summary>
		/// No new requirement row is made here; the existing reqID itself is linked to the use
		/// case.
		/// </summary>
		public string LinkReqToUC(int reqID, int ucID)
		{
			string returnStr = "";
			DBInsert dbInsert = new DBInsert();
			returnStr = dbInsert.InsertReqWithinUseCase(reqID, ucID);

			return returnStr;
		}

		public string LinkReqToAction(int reqID, int ucID, string NatLang, int acID)
		{
			string returnStr = "";
			DBInsert dbInsert = new DBInsert();
			returnStr = dbInsert.InsertReqWithinAction(reqID, ucID, NatLang, acID);

			return returnStr;
		}
		#endregion

		#region Template methods
		/// <summary>
		/// SystemID and TypeID are set on the Requirement the caller passed in before it is
		/// inserted under the next free ReqID.
		/// </summary>
		public string TemplateReqToSystem(Requirement req, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();

			//Gets max ReqID and ReqType for insertion of Req to DB
			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;
           
            returnStr = dbInsert.InsertSystemRequirement(MaxReqID + 1, req, SysID);

			return returnStr;
		}

		public string TemplateReqToUC(Requirement req, int ucID, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();

			//Gets max ReqID and ReqType for insertion of Req to DB
			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;

			returnStr = dbInsert.InsertRequirementUseCase(MaxReqID + 1, req);
			returnStr += dbInsert.InsertReqWithinUseCase(MaxReqID + 1, ucID);

			return returnStr;
		}

		public string TemplateReqToAction(Requirement req, int ucID, string NatLang, int acID, int SysID)
		{
			string returnStr = "";
			DBSelect dbSelect = new DBSelect();
			DBInsert dbInsert = new DBInsert();


			//Gets max ReqID and ReqType for insertion of Req to DB
			int MaxReqID = dbSelect.GetMaxReqID();
			req.SystemID = SysID;
			req.TypeID = dbSelect.GetMaxReqTypeID(SysID, req.RType) + 1;

			returnStr = dbInsert.InsertRequirementUseCase(MaxReqID + 1, req);
			returnStr += dbInsert.InsertReqWithinAction(MaxReqID + 1, ucID, NatLang, acID);
			return returnStr;
		}
		#endregion
	}
}
