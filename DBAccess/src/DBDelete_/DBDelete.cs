/*
 * Deletes rows from the tables of a requirements and use-case model: domains, systems, users and
 * their links, requirements, use cases, actors, terms, actions, fit criteria, service requests and
 * queries. Each public method builds one SQL DELETE statement and hands it to the CDataService
 * that the constructor opened with the chosen connection name. Every method returns true once the
 * data-service calls return without throwing; on an exception it writes the exception text to the
 * console and returns false, so callers learn neither why it failed nor how many rows went. Text
 * values are quoted through SQLStringVar, while integer IDs are appended as their decimal digits.
 * DeleteRequirement and DeleteActor also clear dependent link rows with parameterised statements
 * sent through InsertSqlData.
 */
using System;
using System.ComponentModel;
using System.Data;
using DataService_;
using ClassComponents;
using CDataService = DataService_.CDataService;

namespace DBDelete_
{
	/// <summary>
	/// A Component, so it can sit in a designer container and be disposed with it; every delete
	/// method depends on objData, which each constructor sets.
	/// </summary>
	public class DBDelete : System.ComponentModel.Component
	{
        /// <summary>
        /// Created once per instance by whichever constructor runs and shared by every delete
        /// method; all statements go through it.
        /// </summary>
        private CDataService objData;
        /// <summary>
        /// The connection name given to CDataService; within this class it is read only by the
        /// constructors.
        /// </summary>
        private string dbConnection;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers with the given container, so disposing that container also disposes this
		/// component; a null container makes the Add call throw before any connection is set up.
		/// </summary>
		public DBDelete(System.ComponentModel.IContainer container, string dbConnection)
		{
			container.Add(this);
			InitializeComponent();
            this.dbConnection = dbConnection;
            this.objData = new CDataService(this.dbConnection);
		}

        /// <summary>
        /// For use without a container; the caller then owns disposal of the instance.
        /// </summary>
        public DBDelete(string dbConnection)
        {
           
            InitializeComponent();
            this.dbConnection = dbConnection;
            this.objData = new CDataService(this.dbConnection);
        }


        /// <summary>
        /// Falls back to the fixed connection name "TelveVex" when the caller gives none.
        /// </summary>
        public DBDelete()
        {

            InitializeComponent();
            this.dbConnection = "TelveVex";
            this.objData = new CDataService(this.dbConnection);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// With disposing false the call comes from the finalizer path, where other managed
			// objects must not be touched, so only the base class runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Component.Dispose also removes this instance from its site's container when
			// it has one.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

        /// <summary>
        /// Doubles each single quote and wraps the result in quotes so the value stays one SQL
        /// literal: O'Brien becomes 'O''Brien'. A null argument throws NullReferenceException.
        /// </summary>
        private static string SQLString(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Same quoting as SQLString, but a null argument is quoted as empty text instead of
        /// throwing, so the statement then matches rows whose column holds empty text.
        /// </summary>
        private static string SQLStringVar(string s)
        {
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }

        public bool DeleteDomain(string domName)
        {
            bool rs=false;
            DataSet dset = new DataSet();
            string str;

            // For domName "Sales" the statement ends in DomName ='Sales'; every domain row with
            // that exact name is removed, not just the first.
            str = "delete domain.* from domain where DomName =" + SQLStringVar(domName);

            try
            {
                // Any exception raised while sending the statement skips the next line, so rs
                // stays false.
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                // The failure is only printed; the caller sees false.
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteSystem(Int32 sysID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // The integer is appended as its decimal digits, so sysID 7 gives SysID =7 and -7
            // gives SysID =-7; no quoting is needed for an Int32.
            str = "delete system.* from system where SysID =" + sysID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUserLinkedToProjectManager(Object userID, Object projectManagerID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Both arguments go through ToString before the try block, so a null userID or
            // projectManagerID throws NullReferenceException straight to the caller instead of
            // returning false. Only rows matching both IDs are removed.
            str = "delete userlinkedtoprojectmanager.* from userlinkedtoprojectmanager where UserID =" + SQLStringVar(userID.ToString()) + " and ProjectManagerID=" + SQLStringVar(projectManagerID.ToString());

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUser(Int32 userID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes only the user row; its link rows in userindomain, userinsystem,
            // userinusecase and usersinroles are removed by the separate methods further down,
            // which take the ID or name as text.
            str = "delete user.* from user where UserID =" +  userID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteDomainLinkedToAnyUser(Int32 domID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes every user's link to this domain, matched by numeric DomID.
            str = "delete userindomain.* from userindomain where DomID =" + domID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        /// <summary>
        /// Overload matching the link rows by domain name instead of ID; a null name is quoted as
        /// empty text by SQLStringVar.
        /// </summary>
        public bool DeleteDomainLinkedToAnyUser(string domName)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            str = "delete userindomain.* from userindomain where DomName =" + SQLStringVar(domName);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteSystemLinkedToAnyUser(Int32 sysD)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes every user's link to the system with this ID.
            str = "delete userinsystem.* from userinsystem where SysID =" + sysD;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        /// <summary>
        /// Overload matching userinsystem rows by system name rather than by SysID.
        /// </summary>
        public bool DeleteSystemLinkedToAnyUser(string sysName)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            str = "delete userinsystem.* from userinsystem where SysName =" + SQLStringVar(sysName);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        public bool DeleteUsecaseLinkedToAnyUser(Int32 ucD)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes every user's link to the use case with this ID.
            str = "delete userinusecase.* from userinusecase where UCID =" + ucD;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        /// <summary>
        /// Overload matching userinusecase rows by use-case name rather than by UCID.
        /// </summary>
        public bool DeleteUsecaseLinkedToAnyUser(string ucName)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            str = "delete userinusecase.* from userinusecase where UseCaseName =" + SQLStringVar(ucName);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }



        public bool DeleteUserInDomain(string userID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // The user ID arrives as text and is compared as a quoted literal, so "12" becomes
            // UserID ='12'.
            str = "delete userindomain.* from userindomain where UserID =" + SQLStringVar(userID);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUserInSystem(string userID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes all of the user's system links in one statement.
            str = "delete userinsystem.* from userinsystem where UserID =" + SQLStringVar(userID);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUserInUsecase(string userID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes all of the user's use-case links in one statement.
            str = "delete userinusecase.* from userinusecase where UserID =" + SQLStringVar(userID);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUserInUsersInRoles(string userName)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Matches on the user name, not the user ID used by the other DeleteUserIn methods.
            str = "delete usersinroles.* from usersinroles where Username =" + SQLStringVar(userName);

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteRequirement(Int32 reqID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            str = "delete requirements.* from requirements where RequirementID =" + reqID;

            try
            {
                // The requirement row goes first, then three link tables keyed on the same ID. If
                // the first call throws, none of the link rows are removed; if a later call
                // throws, the earlier deletes have already been sent and the method still returns
                // false.
                objData.DeleteSQLData(str, true);
                // its use-case and action links and fit criteria go too, or a new requirement taking its ID inherits them
                objData.InsertSqlData("delete from reqwithinuc where RequirementID = ?", new object[] { reqID }, true);
                // Same parameterised form as the line above: the ID is passed in the object array
                // and bound to the ? placeholder instead of being concatenated.
                objData.InsertSqlData("delete from reqwithinaction where RequirementID = ?", new object[] { reqID }, true);
                // Removes every fit criterion of the requirement; DeleteMFC removes a single one
                // by its own ID.
                objData.InsertSqlData("delete from mfitcriteria where RequirementID = ?", new object[] { reqID }, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteRequirementWithinAction(Int32 ucID, Int32 reqID, Int32 acID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // All three keys must match, so this removes one requirement's link to one action of
            // one use case.
            str = "delete reqwithinaction.* from reqwithinaction where UCID=" + ucID + " and RequirementID=" + reqID + " and ActionID= " + acID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        public bool DeleteRequirementWithinAction(Int32 ucID, Int32 acID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Without a requirement ID this removes every requirement link of that action in that
            // use case; for example, UCID 3 and ActionID 5 clear all requirements attached to
            // action 5 of use case 3.
            str = "delete reqwithinaction.* from reqwithinaction where UCID=" + ucID + " and ActionID= " + acID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteUseCase(Int32 UCID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes only the use-case row; its requirement, action and user links are removed by
            // other methods in this class.
            str = "delete usecase.* from usecase where UCID =" + UCID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteActor(Int32 actorID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // A plain single-table delete; for actorID 4 the statement is delete from actor where
            // ActorID =4.
            str = "delete from actor where ActorID =" + actorID;

            try
            {
                // The actor link is removed only after the actor delete returns; if it throws, the
                // link row stays and the method returns false.
                objData.DeleteSQLData(str, true);
                // the use case's link to the deleted actor goes too, or a new actor taking its ID inherits it
                objData.InsertSqlData("delete from usecaseconsistsofactors where ActorID = ?", new object[] { actorID }, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteTerm(Int32 termID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            str = "delete from term where TermID =" + termID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteAction(ClassComponents.Action ac, Int32 acID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // The use-case ID comes from the passed Action while the action ID comes from the
            // separate argument, so both must refer to the same action. A null ac throws before
            // the try block and reaches the caller.
            str = "delete from action where UCID=" + ac.UCID + " and ActionID =" + acID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteMFC(Int32 mfid)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes one fit criterion by its own ID, unlike DeleteRequirement, which clears all
            // of a requirement's fit criteria by RequirementID.
            str = "delete from mfitcriteria where FitCrID=" + mfid;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteReqWithinServiceRequest(Int32 serviceRequestID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes every requirement link of the service request in one statement.
            str = "delete from servicerequestwithreq where ServiceRequestID =" + serviceRequestID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteActionWithinServiceRequest(Int32 serviceRequestID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes every action link of the service request in one statement.
            str = "delete from servicerequestwithaction where ServiceRequestID =" + serviceRequestID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }


        public bool DeleteQuery(Int32 queryID, Int32 serviceRequestID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Both IDs must match, so a query ID paired with a different service request removes
            // nothing and still returns true.
            str= "delete from query where QueryID =" + queryID + " and ServiceRequestID=" + serviceRequestID;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteReqWithinQuery(Int32 reqID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes this requirement's links from every query, not from one chosen query.
            str = "delete from querywithreq where RequirementID =" + reqID ;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        /// <summary>
        /// Deletes the query's matches with service specifications (its querymatchwithss rows).
        /// </summary>
        public bool DeleteQueryMatchWithSS(Int32 queryID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // For queryID 9 every querymatchwithss row with QueryID 9 is removed; no rows matching
            // still counts as success.
            str = "delete from querymatchwithss where QueryID =" + queryID;

            //Delete the query's matches from database

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }

        public bool DeleteServiceReqLink(Int32 requestID)
        {
            bool rs = false;
            DataSet dset = new DataSet();
            string str;

            // Removes all servicereqlink rows whose ServiceRequestID equals requestID in one
            // statement.
            str = "delete from servicereqlink where ServiceRequestID =" + requestID ;

            try
            {
                objData.DeleteSQLData(str, true);
                rs = true;
            }
            catch (Exception error)
            {
                System.Console.WriteLine(error.ToString());
            }
            return rs;
        }
    }
}
