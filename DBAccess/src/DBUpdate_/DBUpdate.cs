/*
 * Builds SQL UPDATE statements for users, use cases, requirements, actions, glossary terms, fit
 * criteria and service-requirement links, and sends each one to the data service's UpdateSQLData.
 * Every public method follows the same path: it joins caller values into one SQL string, runs it
 * inside a try block, and returns an empty string on success or the exception text on failure,
 * which it also writes to the console. Text values pass through SQLStringVar for quoting, while
 * numeric values are inserted as they are. The single CDataService created by the constructor is
 * shared by all methods, so any of them may be called in any order once the object exists.
 */
namespace DBUpdate_
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;

	using DataService_;
	using ClassComponents;
	using NLP;
	using CDataService = DataService_.CDataService;
	using Action = ClassComponents.Action;
	
   
	/// <summary>
	/// Derives from Component so that it can be placed in a designer container and disposed along
	/// with it.
	/// </summary>
	public class DBUpdate : Component
	{
		/// <summary>
		/// Created once in each constructor from dbConnection, then reused by every update method.
		/// </summary>
		CDataService objData ;
		string dbConnection ;
		public static Boolean NoNewRules = false;

		private HttpContext context = HttpContext.Current;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Adding this instance to the container first means that disposing the container also
		/// disposes this component.
		/// </summary>
		public DBUpdate(IContainer container, string dbConnection)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			this.dbConnection = dbConnection;
			objData = new CDataService(this.dbConnection);
		}

		public DBUpdate(string dbConnection)
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			this.dbConnection = dbConnection;
			objData = new CDataService(this.dbConnection);
		}

		/// <summary>
		/// With no argument, the fixed name below is passed to the data service in place of a
		/// caller-supplied connection.
		/// </summary>
		public DBUpdate()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			dbConnection = "TelveVex";
			objData = new CDataService(dbConnection);
		}


		/// <summary>
		/// Only an explicit dispose releases the designer container; the base class is called on
		/// both paths.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Doubles each apostrophe and wraps the result in single quotes, so O'Brien becomes
		/// 'O''Brien'.
		/// </summary>
		private static string SQLString(string s)
		{
			return "'" + s.Replace("'","''") + "'";
		}

		/// <summary>
		/// The apostrophe handling is left to StringProc; this method only adds the surrounding
		/// single quotes. Every update method uses it for text values.
		/// </summary>
		private static string SQLStringVar(string s)
		{
			StringProc objStringProc = new StringProc();
			string sNew = objStringProc.ReplaceApostropheFromString(s);
			return  "'" + sNew + "'";
		}

		/// <summary>
		/// Rewrites all five user columns on the row with the given UserID. UserLevel is numeric,
		/// so it is concatenated without quotes.
		/// </summary>
		public string UpdateUser(User user, int userID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update user set FirstName = "
				+ SQLStringVar(user.FirstName) + ", "
				+ "LastName = "+ SQLStringVar(user.LastName)+ ", "
				+ "UserName = " + SQLStringVar(user.UserName)+ ", "
				+ "Password = " + SQLStringVar(user.Password) + ", "
				+ "UserLevel = " + user.UserLevel
				+ " where UserID = " + userID;
			// Failures do not propagate to the caller; a non-empty return value is the only sign
			// that the update did not run.
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}


		/// <summary>
		/// Here the user ID arrives as a string and is quoted, unlike the integer key in
		/// UpdateUser. The row must match both UserID and UCID.
		/// </summary>
		public string UpdateUsecaseLinkedToUser(string userID, int ucID, string ucName)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update userinusecase set UseCaseName = "
				+ SQLStringVar(ucName) + " where UserID = " + SQLStringVar(userID) 
				+ " and UCID = " + ucID;
			try
			{
		
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}

		/// <summary>
		/// Replaces every descriptive field of one requirement and resets DateCreated to the
		/// database's current time on each edit.
		/// </summary>
		public string UpdateRequirement(Requirement req, int reqID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update Requirements set Description = "
				+ SQLStringVar(req.Description) + ", "
				+ "Rational = "+ SQLStringVar(req.Rational)+ ", "
				+ "RType = " + SQLStringVar(req.RType)+ ", "
				+ "TypeID = " + req.TypeID + ", "
				+ "Owner = " + SQLStringVar(req.Owner) + ", "
				+ "Source = "+ SQLStringVar(req.Source)+ ", "
				+ "SupportMaterial = " + SQLStringVar(req.SupportMaterial)+ ", "
				+ "Dissatisfaction = " + SQLStringVar(req.Dissatisfaction) + ", "
				+ "Stability = "+ SQLStringVar(req.Stability)+ ", "
				+ "Satisfaction = " + SQLStringVar(req.Satisfaction)
				+ ", DateCreated = NOW() where RequirementID = "
				+ reqID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}
		
		/// <summary>
		/// Moves every requirement in the old system and use-case pair to the new pair. For
		/// example, (3, 7) to (5, 9) changes all rows with SystemReq 3 and UseCaseID 7, whether
		/// that is many rows or none.
		/// </summary>
		public string UpdateReqChangedDomain(int newSysID, int oldSysID, int useCaseIDNew, int useCaseIDOld)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update requirements set SystemReq = "
				+newSysID + ", "
				+"UseCaseID = "+useCaseIDNew+ ", "
				+"DateCreated = NOW() where SystemReq = "+ oldSysID+ " and "
				+ "UseCaseID = " + useCaseIDOld;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}

		/// <summary>
		/// The row is found by UCID, while UseCaseID is one of the columns being overwritten, so
		/// the two identifiers are distinct.
		/// </summary>
		public string UpdateUseCase(UseCase uc, int ucID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update usecase set DomainName = "
				+ SQLStringVar(uc.DomainName) + ", "
				+ "UseCaseID = "+ uc.UseCaseID+ ", "
				+ "UseCaseName = " + SQLStringVar(uc.UseCaseName)+ ", "
				+ "Author = " + SQLStringVar(uc.Author) + ", "
				+ "ProblemStmt = " + SQLStringVar(uc.ProblemStmt) + ", "
				+ "Source = "+ SQLStringVar(uc.Source)+ ", "
				+ "Precis = " + SQLStringVar(uc.Precis)+ ", "
				+ "AddedValue = " + SQLStringVar(uc.AddedValue) + ", "
				+ "Justification = " + SQLStringVar(uc.Justification) + ", "
				+ "Assumptions = "+ SQLStringVar(uc.Assumptions)
				+ ", DateCreated = NOW() where UCID = "
				+ ucID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}

        /// <summary>
        /// Writes the management fields plus SysID and leaves the name, problem statement, précis
        /// and assumptions untouched.
        /// </summary>
        public string UpdateUseCaseMgmt(UseCase uc, int ucID)
        {
            string result = "";
            DataSet dsCount = new DataSet();
            string strSQL = "update usecase set DomainName = "
                + SQLStringVar(uc.DomainName) + ", "
                + "UseCaseID = " + uc.UseCaseID + ", "
                + "Author = " + SQLStringVar(uc.Author) + ", "
                + "Source = " + SQLStringVar(uc.Source) + ", "
                + "AddedValue = " + SQLStringVar(uc.AddedValue) + ", "
                + "Justification = " + SQLStringVar(uc.Justification) + ", "
                + "SysID = " + uc.SysID
                + ", DateCreated = NOW() where UCID = "
                + ucID;
            try
            {

                objData.UpdateSQLData(strSQL, true);
                result = "";
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                result = e.ToString();
            }
            return result;

        }

		/// <summary>
		/// Writes only the four descriptive text columns; the author, source and domain stay as
		/// they were.
		/// </summary>
		public string UpdateUseCaseBasics(UseCase uc, int ucID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update usecase set UseCaseName = "
				+ SQLStringVar(uc.UseCaseName) + ", "
				+ "ProblemStmt = " + SQLStringVar(uc.ProblemStmt) + ", "
				+ "Precis = " + SQLStringVar(uc.Precis) + ", "
				+ "Assumptions = "+ SQLStringVar(uc.Assumptions)
				+ ", DateCreated = NOW() where UCID = "
				+ ucID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}

		public string UpdateUseCaseNormalCourse(UseCase uc, int ucID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			// Trigger is written with its table prefix because TRIGGER is an SQL keyword and may
			// not parse bare.
			string strSQL = "update usecase set usecase.Trigger = "
				+ SQLStringVar(uc.Trigger) + ", "
				+ "Preconditions = " + SQLStringVar(uc.Preconditions) + ", "
				+ "SuccessEnd = " + SQLStringVar(uc.SuccessEnd) + ", "
				+ "FailedEnd = "+ SQLStringVar(uc.FailedEnd)
				+ ", DateCreated = NOW() where UCID = "
				+ ucID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}
		/// <summary>
		/// Only the definition changes; the term is identified solely by its ID.
		/// </summary>
		public string UpdateGlossaryTerm(int termID, string newDefinition)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL ="update term set TermDef = "
				+ SQLStringVar(newDefinition) + " where TermID = " + termID;
			try
			{
		
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}

		/// <summary>
		/// The action object supplies only UCID and the new text. The row number comes from acID.
		/// </summary>
		public string UpdateAction(Action ac, int acID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update Action set NatLang = "
				+ SQLStringVar(ac.NatLang)
				+ "where UCID=" + ac.UCID + " and ActionID = " + acID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}
		/// <summary>
		/// Renumbers the actions that follow acID in the same use case. With actions 1 to 5 and
		/// acID 3, actions 4 and 5 become 3 and 4. Row 3 itself is not touched, so if it still
		/// exists it now shares number 3.
		/// </summary>
		public string UpdateActionID(Action ac, int acID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update Action set ActionID = ActionID-1 where UCID="
				+ ac.UCID + " and ActionID > " + acID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}
		/// <summary>
		/// The reverse shift. With actions 1 to 5 and acID 3, actions 4 and 5 become 5 and 6, which
		/// leaves number 4 unused.
		/// </summary>
		public string UpdateDownActionID(Action ac, int acID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update Action set ActionID = ActionID+1 where UCID="
				+ ac.UCID + " and ActionID > " + acID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		
		}
		
		/// <summary>
		/// Same statement shape as UpdateAction, but aimed at the reqwithinaction table, so the two
		/// copies of NatLang are updated only by separate calls.
		/// </summary>
		public string UpdateNatLang(Action ac, int acID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update reqwithinaction set NatLang = "
				+ SQLStringVar(ac.NatLang)
				+ "where UCID=" + ac.UCID + " and ActionID = " + acID;
			try
			{
				
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;	
		}
		/// <summary>
		/// MaxValue is wrapped in backticks, the identifier quoting used by MySQL, because MAXVALUE
		/// is a reserved word there. All eleven fields, including the minimum and maximum values,
		/// are quoted as text, and DateCreated is not touched.
		/// </summary>
		public string UpdateMFC(mFitCriteria mfc, int mfID)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update mfitcriteria set Characteristic = "
				+ SQLStringVar(mfc.Characteristic) + ", "
				+ "CharSpecification = "+ SQLStringVar(mfc.CharSpecification)+ ", "
				+ "Dimension=" + SQLStringVar(mfc.Dimension)+ ", "
				+ "Description = " + SQLStringVar(mfc.Description)+ ", "
				+ "`MaxValue` = " + SQLStringVar(mfc.MaxValue)+ ", "
				+ "Unit = " + SQLStringVar(mfc.Unit)+ ", "
				+ "MinValue = " + SQLStringVar(mfc.MinValue)+ ", "
				+ "PeriodOfTime = " + SQLStringVar(mfc.PeriodOfTime)+ ", "
				+ "Criteria = " + SQLStringVar(mfc.Criteria)+ ", "
				+ "Test = " + SQLStringVar(mfc.Test)+ ", "
				+ "Context = " + SQLStringVar(mfc.Context)
				+ " where FitCrID = " + mfID;
			try
			{
		
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			return result;
		}
		/// <summary>
		/// Only charValue and Satisfaction are written. The row is matched on five keys together:
		/// ServiceID, RequirementID, Characteristic, Metric and ServiceRequestID.
		/// </summary>
		public string UpdateServiceReqLink(long serID, string serName, int reqID, string rtID,
			string charName, string meName, string cvalue, string qvalue, int serReqID, string satisfy)
		{
			string result ="";
			DataSet dsCount = new DataSet();
			string strSQL = "update servicereqlink set charValue="
				+ SQLStringVar(cvalue) + ", "
				+ "Satisfaction = "+ SQLStringVar(satisfy)
				+ " where ServiceID = " + serID + " and RequirementID = "
				+ reqID + " and Characteristic = " + SQLStringVar(charName)
				+ " and Metric = " + SQLStringVar(meName)
				+ " and ServiceRequestID="+serReqID;
			try
			{
		
				objData.UpdateSQLData(strSQL, true);
				result = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				result = e.ToString();
			}
			// An empty string means UpdateSQLData returned without throwing; otherwise the full
			// exception text is returned.
			return result;
		
		}


	}
}
