/*
 * Builds SQL SELECT text for requirements, use cases, actors, actions, service requests, query IDs
 * and fit criteria, runs it through CDataService, and returns DataSets, open readers, single
 * values or filled model objects. Each public method makes its own CDataService, so no connection
 * or query state is shared between calls, and the methods can be called in any order. Most methods
 * follow one path: build the statement, call SelectSqlData inside a try/catch that only logs to
 * the console, then read rows into a result. String arguments are quoted through SQLStringVar,
 * while numeric keys are appended as plain digits. Typed wrappers such as GetAllRequirements,
 * GetAllUseCases and the ArrayList builders call the DataSet methods here and reshape their rows.
 * The reader methods hand the caller an open connection that closes together with the reader.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Data.Odbc;

using ClassComponents;
using Action = ClassComponents.Action;

namespace DBSelectQueryPreparation_{
    /// <summary>
    /// Deriving from Component supplies the container registration and Dispose plumbing used below.
    /// Instances keep no per-query fields, so one instance can serve any sequence of these calls.
    /// </summary>
    public class DBSelect : System.ComponentModel.Component
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registers the instance first, so disposing the container also disposes this component. A
        /// null container throws at Add before InitializeComponent runs.
        /// </summary>
        public DBSelect(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
              
        /// <summary>
        /// Used when no container owns the instance; only InitializeComponent runs, so nothing
        /// disposes this component automatically.
        /// </summary>
        public DBSelect()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose (disposing true) releases the child container. The
            // finalizer path (disposing false) skips managed objects and goes straight to the base
            // class.
            if (disposing)
            {
                // The null check covers an instance whose InitializeComponent never ran.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs on both paths, so Component can remove itself from its site and
            // raise Disposed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose later releases; nothing in this class adds anything
        /// to it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Builds a quoted SQL literal by doubling each embedded single quote, so it's becomes
        /// 'it''s'. A null argument throws at Replace.
        /// </summary>
        private static string SQLString(string s)
        {
            // Return the string with single quotes around it, and
            // convert any embedded single quotes within the string
            // to 2 consecutive single quotes:
            return("'" + s.Replace("'", "''") + "'");
        }
        /// <summary>
        /// Uses the same quoting as SQLString, but a null argument concatenates as nothing, giving
        /// the empty literal '' instead of throwing. Every string placed in a WHERE clause in this
        /// class goes through this helper.
        /// </summary>
        private static string SQLStringVar(string s)
        {
            // Return the string with single quotes around it, and
            // convert any embedded single quotes within the string
            // to 2 consecutive single quotes:
            return("'" + (s == null ? s : s.Replace("'", "''")) + "'");
        }

        // Get selected requirements with the specific Query ID
        public DataSet GetSelectedRequirementsForQueryDS(int queryID)
        {
            
            // This method has no try/catch, so any exception from SelectSqlData reaches the caller
            // instead of being logged.
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            

            // Implicit join through the querywithreq link table: each link yields one row, so a
            // requirement linked twice to the query appears twice.
            string sqlstr = "SELECT requirements.* from requirements,querywithreq WHERE querywithreq.QueryID = " + queryID + " and requirements.RequirementID = querywithreq.RequirementID";

            // An empty table name is passed, so callers in this class read results like this one
            // by index, as GetAllSelectedNFRequirements does with Tables[0].
            ds = d.SelectSqlData(sqlstr,"", true);

            return ds;

        }
        // Get all the selected requirements of a service request
        public DataSet GetSelectedRequirementsForServiceRequestDS(int serviceRequestID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Same link-table join pattern through servicerequestwithreq, but with no RType
            // filter, so both functional and non-functional requirements come back.
            string sqlstr = "SELECT requirements.* from requirements,servicerequestwithreq WHERE servicerequestwithreq.ServiceRequestID = " + serviceRequestID + " and requirements.RequirementID = servicerequestwithreq.RequirementID";

            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                // A failed query is only written to the console. The method then returns the empty
                // DataSet created above, which has no tables, so callers that index Tables[0] will
                // throw.
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }
        

        // Get all the system requirements of a specific domain
         public DataSet GetAllSystemRequirementsDS(String domName)
         {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // SystemReq is compared with a boolean literal. A null domName becomes '', which
            // matches only rows whose DomainName is an empty string.
            string sqlstr = "SELECT requirements.* from requirements WHERE DomainName = " + SQLStringVar(domName)  + " and SystemReq = true";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

         // Get all the non functional requirements of a specific use case
         public DataSet GetAllNFRequirementsDS(int ucID)
         {

            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // RType <> 'FR' keeps every type except FR. Rows whose RType is NULL also drop out,
            // because a comparison with NULL is never true in SQL.
            string sqlstr = "SELECT requirements.* from requirements,reqwithinuc WHERE reqwithinuc.UCID = " + ucID + " and requirements.RequirementID = reqwithinuc.RequirementID and requirements.RType <> 'FR'";
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }
        
        // Get all the functional requirements of a specific use case
         public DataSet GetAllRequirementsDS(int ucID)
         {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Same join as GetAllNFRequirementsDS with the opposite RType test, so for one use
            // case the two results split the non-NULL RType rows between them.
            string sqlstr = "SELECT requirements.* from requirements,reqwithinuc WHERE reqwithinuc.UCID = " + ucID + " and requirements.RequirementID = reqwithinuc.RequirementID and requirements.RType = 'FR'";
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        } 

    // Get the functional requirements of a specific use case
         public Requirement GetAllRequirements(int ucID)
         {   
            // Reuses GetAllRequirementsDS. If that query failed, ds has no tables and Tables[0]
            // throws.
            DataSet ds = new DataSet();
            ds = GetAllRequirementsDS(ucID);
            
            Requirement req = null;
            req = new Requirement();
            
            DataTable dt = ds.Tables[0];

            
            // Each row overwrites the same Requirement, so the result carries the last FR row's
            // four fields. With no rows, the result is a freshly constructed Requirement.
            foreach (DataRow dr in dt.Rows)
            {
                // A DBNull in UseCaseID or ScenarioID throws here, because this loop does no
                // IsNull check.
                req.UseCaseID = Convert.ToInt32(dr["UseCaseID"]);
                req.DomainName = dr["DomainName"].ToString();
                req.ScenarioID = Convert.ToInt32(dr["ScenarioID"]);
                req.Description = dr["Description"].ToString();
            }
            return req;
        } 
         //Get the Maximum ServiceRequestID  
        public int GetMaxServiceRequestID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // MAX over an empty table still returns one row whose value is NULL, and the IsNull
            // guard below turns that into 0. For example, stored IDs 4, 9 and 15 give 15.
            string sqlstr = "select max(ServiceRequestID) from servicerequest";
            

            try
            {
                // The result is requested under the name servicerequest, which the by-name read
                // below uses.
                ds = d.SelectSqlData(sqlstr, "servicerequest", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            // 0 serves as both the default and the empty-table result, so callers cannot tell the
            // two apart.
            int maxID = 0;
            UseCase uc = null;
            uc = new UseCase();
            
            // If SelectSqlData threw, ds is still the empty DataSet and Tables[0] throws
            // IndexOutOfRangeException. The same guard pattern is used by each max lookup below.
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["servicerequest"];
                DataRow[] dr = dtPers.Select();
                // The UseCase object serves only as a holder for the converted value.
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                maxID = uc.UseCaseID;
            }

            return maxID;
            
        }

        public Requirement GetRequirement(int reqID)
        {
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            // The key filter in SQL is repeated by the in-memory Select below, which filters the
            // fetched table on the same RequirementID.
            string sqlstr = "SELECT Requirements.* FROM Requirements WHERE RequirementID = " + reqID + "";

            try
            {
                ds = d.SelectSqlData(sqlstr, "requirements", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            Requirement req = null;
            req = new Requirement();

            // The name differs in case from the requirements passed to SelectSqlData.
            // DataTableCollection's name indexer falls back to a case-insensitive match when no
            // exact match exists and only one table fits.
            DataTable dtPers = ds.Tables["Requirements"];
            // With no matching row, dr is empty and dr[0] throws IndexOutOfRangeException.
            DataRow[] dr = dtPers.Select("RequirementID =" + reqID);
            // Each column is copied only when it is not DBNull. NULL columns therefore keep the
            // Requirement's own defaults, instead of failing in Convert.ToInt32 or becoming the
            // empty string that DBNull.ToString gives.
            if (!(dr[0].IsNull("DomainName")))
                req.DomainName = dr[0]["DomainName"].ToString();
            if (!(dr[0].IsNull("UseCaseID")))
                req.UseCaseID = Convert.ToInt32(dr[0]["UseCaseID"]);
            if (!(dr[0].IsNull("ScenarioID")))
                req.ScenarioID = Convert.ToInt32(dr[0]["ScenarioID"]);
            if (!(dr[0].IsNull("RType")))
                req.RType = dr[0]["RType"].ToString();
            if (!(dr[0].IsNull("TypeID")))
                req.TypeID = Convert.ToInt32(dr[0]["TypeID"]);
            if (!(dr[0].IsNull("Description")))
                req.Description = dr[0]["Description"].ToString();
            if (!(dr[0].IsNull("Owner")))
                req.Owner = dr[0]["Owner"].ToString();
            if (!(dr[0].IsNull("Source")))
                req.Source = dr[0]["Source"].ToString();
            if (!(dr[0].IsNull("Rational")))
                req.Rational = dr[0]["Rational"].ToString();
            if (!(dr[0].IsNull("Stability")))
                req.Stability = dr[0]["Stability"].ToString();
            if (!(dr[0].IsNull("Satisfaction")))
                req.Satisfaction = dr[0]["Satisfaction"].ToString();
            if (!(dr[0].IsNull("Dissatisfaction")))
                req.Dissatisfaction = dr[0]["Dissatisfaction"].ToString();
            if (!(dr[0].IsNull("SupportMaterial")))
                req.SupportMaterial = dr[0]["SupportMaterial"].ToString();
           
            return req;
        }
        // to get All types of requirements. Is there any requirement types,
        // which are not requirements now but they will be requirement some
        // time ahead. 
        public DataSet GetAllRequirementTypesDS()
        {
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Returns a code and name pair for every requirement type, under the table name
            // RequirementTypes.
            string sqlstr = "SELECT RequirementCode, RequirementType FROM RequirementTypes";
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "RequirementTypes", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }
        // to get All types of requirements (DataReader).
        public OdbcDataReader GetAllRequirementTypesDR()
        {
            
            OdbcDataReader dr;
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();

            // Reads every column of RequirementTypes through a live reader rather than a filled
            // DataSet.
            string sqlStmt = "SELECT *FROM RequirementTypes";

            // The command runs on the connection returned by OpenDataSource, which must already be
            // open for ExecuteReader.
            OdbcCommand dc = new OdbcCommand(sqlStmt, d.OpenDataSource());
            try
            {
                // CloseConnection ties the connection's lifetime to the reader. The caller must
                // close or dispose the returned reader, and doing so also closes the connection.
                dr = dc.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If ExecuteReader throws, no reader exists to close the connection, so it is
                // closed here. The bare throw then rethrows the original exception with its stack
                // trace intact.
                dc.Connection.Close();
                throw;
            }
            
            return dr;
            
        }
        // to select Requirement Type code for a specific type
        public OdbcDataReader GetRequirementTypeDR(string reqType)
        {
            
            OdbcDataReader dr;
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();

            // Returns a reader over the codes whose type name matches. Quotes in reqType are
            // doubled by SQLStringVar.
            string sqlStmt = "SELECT RequirementCode FROM RequirementTypes WHERE RequirementType = " + SQLStringVar(reqType);

            OdbcCommand dc = new OdbcCommand(sqlStmt, d.OpenDataSource());
            // Uses the same CloseConnection ownership as GetAllRequirementTypesDR: when the caller
            // closes the reader, the connection closes as well.
            dr = dc.ExecuteReader(CommandBehavior.CloseConnection);
            
            return dr;
            
        }

        //To get one requirement type of a requirement
        public string GetOneRequirementType(string reqTypeCode)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Maps a type code to its type name; GetOneRequirementTypeCode performs the reverse
            // lookup.
            string sqlstr = "select requirementtypes.RequirementType from requirementtypes where RequirementCode = " + SQLStringVar(reqTypeCode);
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "requirementtypes", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            string reqType;
            Requirement req = null;
            req = new Requirement();
            // This branch handles a null return from SelectSqlData.
            if(ds == null)
            {
                reqType = "";
            }
            else
            {
                DataTable dt = ds.Tables["requirementtypes"];
                
                // Each matching row overwrites req.RType, so if a code appears more than once, the
                // last row's name wins. The Requirement object only serves as a holder.
                foreach (DataRow dr in dt.Rows)
                {
                   
                    req.RType = dr["RequirementType"].ToString();
                }     
            }
            reqType = req.RType;
            return reqType;
        }

      // to get code of of a requirement type. The table has all the types
      // of requirements along with the code for each type.
      
      public string GetOneRequirementTypeCode(string reqType)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Reverse of GetOneRequirementType: filters on the type name and reads back
            // RequirementCode.
            string sqlstr = "select requirementtypes.RequirementCode from requirementtypes where RequirementType = " + SQLStringVar(reqType);

            try
            {
                ds = d.SelectSqlData(sqlstr, "requirementtypes", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            string reqTypeCode;
            Requirement req = null;
            req = new Requirement();
            if(ds == null)
            {
                reqTypeCode = "";
            }
            else
            {
                DataTable dt = ds.Tables["requirementtypes"];
                
                // The code is carried in the RType property of a throwaway Requirement. If several
                // rows share the type name, the last code wins.
                foreach (DataRow dr in dt.Rows)
                {
                   
                    req.RType = dr["RequirementCode"].ToString();
                }     
            }
            reqTypeCode = req.RType;
            return reqTypeCode;
        }
        
        //Get the Maximum ReqTypeID     
        public int GetMaxReqTypeID(string domainName, string type)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // The maximum is taken per domain and requirement type. For example, rows of one
            // domain and type with TypeIDs 1, 2 and 5 give 5, and rows of other domains or types
            // are ignored. No matching rows gives a NULL max and so 0.
            string sqlstr = "select max(TypeID) from requirements where DomainName = " + SQLStringVar(domainName) + " and RType = " + SQLStringVar(type);
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "requirements", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ridn = 0;
            UseCase uc = null;
            uc = new UseCase();
            
           
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["requirements"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ridn = uc.UseCaseID;
            }

            return ridn;
            
        }

        //Get the Maximum RequirementID     
        public int GetMaxReqID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Finds the highest RequirementID across all domains. The result is 0 for an empty
            // table.
            string sqlstr = "select max(RequirementID) from requirements";

            try
            {
                ds = d.SelectSqlData(sqlstr, "requirements", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ridn = 0;
            UseCase uc = null;
            uc = new UseCase();
            
           
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["requirements"];
                DataRow[] dr = dtPers.Select();
                // Convert.ToInt32 accepts whatever numeric type the driver returns for MAX, and
                // throws OverflowException for values above Int32.MaxValue.
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ridn = uc.UseCaseID;
            }
            return ridn;
            
        }

        //Select the id of a particular system from the system table
        public int GetSystemID(String sysName)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Unlike the max lookups, this query can return zero rows when no system has the name.
            // In that case the method returns 0, as it does when the first SysID is NULL.
            string sqlstr = "select SysID from system where SysName = " + SQLStringVar(sysName);
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "system", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int sysIDn = 0;
            UseCase uc = null;
            uc = new UseCase();
           
            // Rows.Count is checked first, and && short-circuits, so Rows[0] is never read on an
            // empty result.
            if (ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["system"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                sysIDn = uc.UseCaseID;
            }            
            return sysIDn;
            
        }

        // to get use case name from corresponding use case id. This function will return the use
        // case name on the basis of the use case id.
        public string GetUseCaseName(int ucID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // UCID is the usecase key, unlike UseCaseID, which GetUCPrimaryKeyID pairs with
            // DomainName.
            string sqlstr = "select UseCaseName from usecase where UCID = " + ucID;



            try
            {
                ds = d.SelectSqlData(sqlstr, "usecase", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            string ucName = "";
            UseCase uc = null;
            uc = new UseCase();
            
           
            // An unknown UCID yields an empty table, and Rows[0] then throws.
            // An empty string is returned only for a NULL name.
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["usecase"];
                DataRow[] dr = dtPers.Select();
                // The name comes from the first column of the first row; the UseCase object only
                // carries it to the return value.
                uc.UseCaseName = dr[0][0].ToString();
                ucName = uc.UseCaseName;
            }            
            return ucName;
        }

        // to get Primary Key from Usecase. It will accepts two parameters. First parameter
        // is the domain name and the second is the useCaseID. Here to search uniquely we are
        // using this two parameters.
        public int GetUCPrimaryKeyID(String domainName, int useCaseID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Both the domain and the UseCaseID take part in the filter. A pair with no matching
            // row returns 0, and so does a NULL UCID.
            string sqlstr = "select UCID from usecase where DomainName = " + SQLStringVar(domainName) + " and UseCaseID = " + useCaseID;


            try
            {
                ds = d.SelectSqlData(sqlstr, "usecase", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ucIDn = 0;
            UseCase uc = null;
            uc = new UseCase();
           
            // An unmatched pair gives zero rows, and the method then returns 0.
            if (ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["usecase"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ucIDn = uc.UseCaseID;
            }            
            return ucIDn;
        }

        //Get all the use cases from the dataSet for a specific domain
        public DataSet GetAllUseCasesDS(String domName)
         {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Lists only summary columns for the domain; GetUseCase fetches the full row for one
            // UCID.
            string sqlstr = "SELECT UCID, DomainName, UseCaseID, UseCaseName, Author FROM usecase WHERE DomainName = " + SQLStringVar(domName);
                            
            try
            {
                ds = d.SelectSqlData(sqlstr, "usecase", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //Get all the use cases of a domain
        public UseCase GetAllUseCases(String domName)
        {   
            DataSet ds = new DataSet();
            ds = GetAllUseCasesDS(domName);
            
            UseCase uc = null;
            uc = new UseCase();
            
            // Usecase differs in case from the usecase name GetAllUseCasesDS passes, and it
            // resolves through the indexer's case-insensitive fallback. If the query failed, no
            // table exists and dt is null.
            DataTable dt = ds.Tables["Usecase"];

            // Each row overwrites the same UseCase, so the result holds the last row of the
            // domain. A domain with no use cases returns a freshly constructed UseCase.
            foreach (DataRow dr in dt.Rows)
            {
                uc.UseCaseID = Convert.ToInt32(dr["UseCaseID"]);
                uc.DomainName = dr["DomainName"].ToString();
                uc.UseCaseName = dr["UseCaseName"].ToString();
                uc.Author = dr["Author"].ToString();
            }
            return uc;
        }

        //to get a specific use case

        public UseCase GetUseCase(int ucID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // If several rows share the UCID, the ORDER BY decides which one dr[0] reads: the
            // first by UseCaseName.
            string sqlstr = "select usecase.* from usecase where UCID = " + ucID + " ORDER BY UseCaseName";

            try
            {
                ds = d.SelectSqlData(sqlstr, "usecase", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            UseCase uc = null;
            uc = new UseCase();
            
            DataTable dtPers = ds.Tables["usecase"];
            // With no row for the UCID, dr is empty and dr[0] below throws.
            DataRow[] dr = dtPers.Select();

            // Uses the same NULL-safe copy as GetRequirement, so NULL text columns such as Trigger
            // or Precis keep the UseCase defaults.
            if (!(dr[0].IsNull("DomainName")))
                uc.DomainName = dr[0]["DomainName"].ToString();
            if (!(dr[0].IsNull("UseCaseID")))
                uc.UseCaseID = Convert.ToInt32(dr[0]["UseCaseID"]);
            if (!(dr[0].IsNull("UseCaseName")))
                uc.UseCaseName = dr[0]["UseCaseName"].ToString();
            if (!(dr[0].IsNull("Author")))
                uc.Author = dr[0]["Author"].ToString();
            if (!(dr[0].IsNull("Source")))
                uc.Source = dr[0]["Source"].ToString();
            if (!(dr[0].IsNull("ProblemStmt")))
                uc.ProblemStmt = dr[0]["ProblemStmt"].ToString();
            if (!(dr[0].IsNull("Precis")))
                uc.Precis = dr[0]["Precis"].ToString();
            if (!(dr[0].IsNull("AddedValue")))
                uc.AddedValue = dr[0]["AddedValue"].ToString();
            if (!(dr[0].IsNull("Justification")))
                uc.Justification = dr[0]["Justification"].ToString();
            if (!(dr[0].IsNull("Preconditions")))
                uc.Preconditions = dr[0]["Preconditions"].ToString();
            if (!(dr[0].IsNull("Assumptions")))
                uc.Assumptions = dr[0]["Assumptions"].ToString();
            if (!(dr[0].IsNull("SuccessEnd")))
                uc.SuccessEnd = dr[0]["SuccessEnd"].ToString();
            if (!(dr[0].IsNull("FailedEnd")))
                uc.FailedEnd = dr[0]["FailedEnd"].ToString();
            if (!(dr[0].IsNull("Trigger")))
                uc.Trigger = dr[0]["Trigger"].ToString();
            return uc;
            
        }
        //to get actor of a specific use case
        public Actor GetActor(String ucName, String domName)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Actors are matched by use case name and domain text, not by UCID. Only the first
            // matching row becomes an Actor.
            string sqlstr = "select actor.* from actor where UseCaseName = " + SQLStringVar(ucName) + " and DomainName = " + SQLStringVar(domName);
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "actor", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            Actor act = null;
            act = new Actor();
            
            DataTable dtPers = ds.Tables["actor"];
            // A failed query, or a use case without actors, gives null.
            if (dtPers == null || dtPers.Rows.Count == 0)
                return null;
            DataRow[] dr = dtPers.Select();

          
            // DBNull.ToString gives an empty string, so a NULL name or type comes back as an empty
            // string here, not as null.
            act.ActorName = dr[0]["ActorName"].ToString();
            act.ActorType = dr[0]["ActorType"].ToString();
              
            
            return act;
            
        }

        // get all actors within useCase using useCaseID
        public DataSet GetAllActorsWithinUC(int ucID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Goes through the usecaseconsistsofactors link table by UCID and returns every linked
            // actor row, whereas GetActor returns only one actor.
            string sqlstr = "SELECT actor.* from actor,usecaseconsistsofactors WHERE usecaseconsistsofactors.UCID = " + ucID + " and actor.ActorID = usecaseconsistsofactors.ActorID";
                   
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }
        // Get maximum actor id in any case
        public int GetMaxActorID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Finds the highest ActorID across all use cases. It returns 0 for an empty table.
            string sqlstr = "select max(ActorID) from actor";

            try
            {
                ds = d.SelectSqlData(sqlstr, "actor", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ridn = 0;
            UseCase uc = null;
            uc = new UseCase();
            
           
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["actor"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ridn = uc.UseCaseID;
            }
            
            return ridn;
            
        }

        // to get the natural language text of a specific action of a use case
        public string GetSelectAction(int ucid, int acID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // The filter uses both UCID and ActionID, so an ActionID is looked up only within the
            // given use case.
            string sqlstr = "select NatLang from action where UCID=" + ucid +
                " and ActionID=" + acID;
            try
            {
                ds = d.SelectSqlData(sqlstr, "action", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            // This branch handles a null return from SelectSqlData by giving an empty string.
            if (ds == null)
            {
                return "";
            }
            else
            {
                Action ac = null;
                ac = new Action();

                DataTable dtPers = ds.Tables["action"];
                DataRow[] dr = dtPers.Select();
                // Convert.ToString turns DBNull into an empty string. With no matching row, dr[0]
                // throws instead.
                ac.NatLang = Convert.ToString(dr[0][0]);
                 return ac.NatLang;
            }
            
        }

        // to get requirements associated with actions and services
        public DataSet GetSelectedActionReqDS(int srid, String des)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            // Follows a chain: the service request's requirements, then their reqwithinaction
            // links filtered by the action text des. The action table is joined only on UCID, so
            // each action of that use case repeats the rows. DISTINCT collapses those copies to
            // one row per requirement.
            string sqlstr = "SELECT DISTINCT requirements.RequirementID, requirements.RType, requirements.TypeID, requirements.Description, requirements.Source " +
                 " from servicerequestwithreq," +
                 " requirements, reqwithinaction, action" +
                 " WHERE servicerequestwithreq.ServiceRequestID = " + srid +
                 " and servicerequestwithreq.RequirementID = requirements.requirementID " +
                 " and requirements.requirementID = reqwithinaction.requirementID " +
                 " and reqwithinaction.UCID= action.UCID " +
                 " and reqwithinaction.NatLang= " + SQLStringVar(des);

            try
            {
                // Uses the single-argument overload of SelectSqlData, unlike the rest of the
                // class, so no table name is given.
                ds = d.SelectSqlData(sqlstr);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //Get action ids for a particular service request
        public DataSet GetAllSelectedActionDS(int srid)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Joins through servicerequestwithaction on AID and sorts the rows by ActionID, rather
            // than by the order the links were stored.
            string sqlstr = "SELECT action.AID, action.DomainName, action.ActionID, action.NatLang " +
                "FROM action, servicerequestwithaction WHERE servicerequestwithaction.ServiceRequestID = " + srid +
                " and servicerequestwithaction.AID = action.AID " + " Order by ActionID";
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "action", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }
        // to get domain id (primary key) from the domain name
        public int GetDomainID(String domName)
        {   
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();

            // Resolves a domain name to its key. The zero-row rule of GetSystemID applies here as
            // well.
            string sqlstr = "select DomID from domain where DomName = " + SQLStringVar(domName);
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "domain", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int domIDn = 0;
            UseCase uc = null;
            uc = new UseCase();
           
            if (ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["domain"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                domIDn = uc.UseCaseID;
            }            
            return domIDn;
            
        }

        //Select RType from Requirements with selected requirements of a particular service request
        public OdbcDataReader GetReqTypeFromServiceRequestWithReq(int serviceRequestID)
        {
            
            OdbcDataReader dr;
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();

            // Returns whole requirement rows for the service request through a reader. The caller
            // picks columns such as RType and must close the reader, which closes the connection
            // through CloseConnection.
            string sqlStmt = "select requirements.* from requirements, servicerequestwithreq where servicerequestwithreq.ServiceRequestID = " + serviceRequestID + " and servicerequestwithreq.RequirementID = requirements.RequirementID";

            OdbcCommand dc = new OdbcCommand(sqlStmt, d.OpenDataSource());
            dr = dc.ExecuteReader(CommandBehavior.CloseConnection);
            
            return dr;
            
        }

        //Get the Maximum value of QueryID     
        public int GetMaxQueryID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // As with the other max lookups, the result is 0 when the query table is empty.
            string sqlstr = "select max(QueryID) from query";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "query", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }

            int queryiDn = 0;
            UseCase uc = null;
            uc = new UseCase();

            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["query"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                queryiDn = uc.UseCaseID;
            }

            
            return queryiDn;
            
        }

        //Get the Maximum value of UnstructQueryID    
        public int GetMaxUnstructQueryID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Finds the highest UnstructQID across unstructquerycomponent. It follows the same
            // NULL-to-0 rule.
            string sqlstr = "select max(UnstructQID) from unstructquerycomponent";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "unstructquerycomponent", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }

            int unstructQid = 0;
            UseCase uc = null;
            uc = new UseCase();

            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["unstructquerycomponent"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                unstructQid = uc.UseCaseID;
            }
            return unstructQid;
            
        }
        // to get maximum functional query component id
        public int GetMaxFunctionalQueryID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Finds the highest FCID across functionalcomponent. It follows the same
            // NULL-to-0 rule.
            string sqlstr = "select max(FCID) from functionalcomponent";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "functionalcomponent", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }

            int funcqid = 0;
            UseCase uc = null;
            uc = new UseCase();

            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["functionalcomponent"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                funcqid = uc.UseCaseID;
            }
            return funcqid;
            
        }
        // to get maximum QoS constraint id
        public int GetMaxNonFunctionalQueryID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Finds the highest QoSID across qosconstraint. It follows the same
            // NULL-to-0 rule.
            string sqlstr = "select max(QoSID) from qosconstraint";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "qosconstraint", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }

            int nonfuncqid = 0;
            UseCase uc = null;
            uc = new UseCase();

            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["qosconstraint"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                nonfuncqid = uc.UseCaseID;
            }


            return nonfuncqid;
            
        }


        /***************************************************************************************************
       * Matching Section. Some functions to retrive different types of queries, requirements
       * and services from the database.
       ***************************************************************************************************/
        //to select all the services that matches with a particular query. A service matches a 
        //query if they have overlapping actions or domain concepts.
        public DataSet GetAllServicesMatchWithQuery(int queryID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Only reads match links already stored in querymatchwithss; no matching is computed
            // here.
            string sqlstr = "SELECT servicespec.* from servicespec,querymatchwithss WHERE querymatchwithss.QueryID = " + queryID + " and servicespec.ServiceSpecID = querymatchwithss.ServiceSpecID";

            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //Get all NF requirements from specific service request 
        public DataSet GetSelectedNFRequirementsForServiceRequestDS(int serviceRequestID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // The service-request counterpart of GetAllNFRequirementsDS.
            // GetAllSelectedNFRequirements reduces its rows to a list of IDs.
            string sqlstr = "SELECT requirements.* from requirements,servicerequestwithreq WHERE servicerequestwithreq.ServiceRequestID = " + serviceRequestID + " and requirements.RequirementID = servicerequestwithreq.RequirementID and requirements.RType <> 'FR'";
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //Get all Non-Functional Req-service links
        public DataSet GetSelectedNFReqsWithServiceDS()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Returns the whole servicereqlink table for all service requests. The two methods
            // below read the same table, filtered by service or by requirement.
            string sqlstr = "SELECT * from servicereqlink";
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //to get all non-functional requirements of a particular service with the service id and the requirement id.
        public DataSet GetNFReqsWithSelectedService(Int64 serviceID, int serReqID)
        {
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            // serviceID is an Int64 and, like the int keys, is appended as plain digits.
            string sqlstr = "SELECT RTypeID, Characteristic, Metric, charValue, QoSValue, Satisfaction from servicereqlink WHERE ServiceID = " + serviceID
                + " and ServiceRequestID= " + serReqID;
                
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        //to get all the services of a particular non-functional requirements
        public DataSet GetServicesWithSelectedNFR(int reqID, int serReqID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Mirrors GetNFReqsWithSelectedService: it fixes the requirement and returns one row
            // per linked service within the service request.
            string sqlstr = "SELECT ServiceID, ServiceName, Characteristic, Metric, charValue, QoSValue, Satisfaction from servicereqlink WHERE RequirementID = " + reqID
                + " and ServiceRequestID= " + serReqID;
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        #region mFitCriteria

        // to get the mFitCriteria with the selected requirement id
         public mFitCriteria GetMFCWithSelectedReq(int Reqid)
         {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Only the first fit-criteria row of the requirement is read, and only four columns
            // are copied. The characteristic-level columns are filled by the three-argument
            // overload.
            string sqlstr = "SELECT mfitcriteria.* FROM mfitcriteria WHERE RequirementID = " + Reqid + "";
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "mfitcriteria", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            mFitCriteria mfc = null;
            mfc = new mFitCriteria();
            
            DataTable dtPers = ds.Tables["mfitcriteria"];
            // Filters the fetched rows again in memory on RequirementID. With no row, dr[0] throws
            // IndexOutOfRangeException.
            DataRow[] dr = dtPers.Select("RequirementID =" + Reqid + "");
            if (!(dr[0].IsNull("FitCrID")))
                mfc.FitCrID = Convert.ToInt32(dr[0]["FitCrID"]);
            if (!(dr[0].IsNull("Test")))
                mfc.Test = dr[0]["Test"].ToString();
            if (!(dr[0].IsNull("Context")))
                mfc.Context = dr[0]["Context"].ToString();
            if (!(dr[0].IsNull("RequirementID")))
                mfc.RequirementID = Convert.ToInt32(dr[0]["RequirementID"]);

                 
            return mfc;
            
        }

                // to get the mFitCriteria with the selected requirement id characterstic and the dimension
         public mFitCriteria GetMFCWithSelectedReq(int ReqID, String charName, String dimension)
         {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Narrows the rows to one characteristic and dimension in SQL. The in-memory Select
            // below filters only on RequirementID, which every fetched row already satisfies.
            string sqlstr = "SELECT mfitcriteria.* FROM mfitcriteria WHERE Characteristic= "
                + SQLStringVar(charName) + " and Dimension= " + SQLStringVar(dimension) + " and RequirementID = " + ReqID;
           
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "mfitcriteria", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            mFitCriteria mfc = null;
            mfc = new mFitCriteria();
            
            DataTable dtPers = ds.Tables["mfitcriteria"];
            DataRow[] dr = dtPers.Select("RequirementID =" + ReqID + "");
            // All twelve columns are copied only when not NULL. MaxValue and MinValue are kept as
            // strings, not converted to numbers.
            if (!(dr[0].IsNull("FitCrID")))
                mfc.FitCrID = Convert.ToInt32(dr[0]["FitCrID"]);
            if (!(dr[0].IsNull("Characteristic")))
                mfc.Characteristic = dr[0]["Characteristic"].ToString();
            if (!(dr[0].IsNull("CharSpecification")))
                mfc.CharSpecification = dr[0]["CharSpecification"].ToString();
            if (!(dr[0].IsNull("Dimension")))
                mfc.Dimension = dr[0]["Dimension"].ToString();
            if (!(dr[0].IsNull("Description")))
                mfc.Description = dr[0]["Description"].ToString();
            if (!(dr[0].IsNull("PeriodOfTime")))
                mfc.PeriodOfTime = dr[0]["PeriodOfTime"].ToString();
            if (!(dr[0].IsNull("Unit")))
                mfc.Unit = dr[0]["Unit"].ToString();
            if (!(dr[0].IsNull("MaxValue")))
                mfc.MaxValue = dr[0]["MaxValue"].ToString();
            if (!(dr[0].IsNull("MinValue")))
                mfc.MinValue = dr[0]["MinValue"].ToString();
            if (!(dr[0].IsNull("Test")))
                mfc.Test = dr[0]["Test"].ToString();
            if (!(dr[0].IsNull("Context")))
                mfc.Context = dr[0]["Context"].ToString();
            if (!(dr[0].IsNull("RequirementID")))
                mfc.RequirementID = Convert.ToInt32(dr[0]["RequirementID"]);

                 
            return mfc;
            
        }

        // to get the characteristic names of a specific requirement.
        public DataSet GetCharNameFromMFCwithSelectedReqs(int reqID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Returns one row per fit-criteria entry, so a characteristic with several dimensions
            // appears once per dimension. GetReqCharName passes those duplicates through.
            string sqlstr = "SELECT Characteristic from mfitcriteria WHERE RequirementID = " + reqID;
            
            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }

        // to get the dimensions of a requirement for a characteristic.
        public DataSet GetDimensionFromMFCwithSelectedReqs(int reqID, String charName)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Returns the Dimension of each fit-criteria row of the requirement whose
            // characteristic matches charName. GetReqDimension turns them into a list.
            string sqlstr = "SELECT Dimension from mfitcriteria WHERE RequirementID = " + reqID +
                " and Characteristic= " + SQLStringVar(charName);    

            try
            {
                ds = d.SelectSqlData(sqlstr, "", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            return ds;
            
        }


        //**********************************************************************
        // just want to retrieve the requirements id where charactersitic is
        // not enough to constraint the specification. The user need to set up
        // some dimensions from the database and corresponding values. These
        // dimensions are not stored in the requirements table nor in the
        // servicereq table. So I am using mfitcriteria table to separate out
        // these dimensions.
        //************************************************************************
        
        // To get all the NF requirements from the DataSet of a specific
        // service request
        public System.Collections.ArrayList GetAllSelectedNFRequirements(int serviceRequestID)
        {
            
            DataSet ds = new DataSet();
            System.Collections.ArrayList MyReqIDList = new System.Collections.ArrayList();
            // Keeps only the RequirementID column, in result order. IDs that appear more than once
            // in the query result are added more than once.
            ds = GetSelectedNFRequirementsForServiceRequestDS(serviceRequestID);
            // If the query failed, ds has no tables and Tables[0] throws.
            DataTable dt = ds.Tables[0];

            foreach (DataRow dr in dt.Rows)
            {
                 // IDs are added as boxed Int32 values, so readers of the list must unbox them as
                 // int, not short.
                 MyReqIDList.Add(System.Convert.ToInt32(dr["RequirementID"]));
            }
            
            return MyReqIDList;
            
        }

        //To get all characteristcs from mfitcriteria table
        public System.Collections.ArrayList GetReqCharName(int ReqID)
        {
            
            DataSet ds = new DataSet();
            System.Collections.ArrayList MyCharIDList = new System.Collections.ArrayList();
            ds = GetCharNameFromMFCwithSelectedReqs(ReqID);
            if (ds != null)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    // Each Characteristic value is added as a string, duplicates included. DBNull
                    // becomes an empty string.
                    MyCharIDList.Add(dr["Characteristic"].ToString());
                }
            }
            return MyCharIDList;
            
        }

        //To get all dimensions from mfitcriteria table
        public System.Collections.ArrayList GetReqDimension(int ReqID, String charName)
        {
            
            DataSet ds = new DataSet();
            System.Collections.ArrayList MyDimIDList = new System.Collections.ArrayList();
            ds = GetDimensionFromMFCwithSelectedReqs(ReqID, charName);
            if (ds != null)
            {
                DataTable dt = ds.Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    // Adds the Dimension values in result order. A requirement with no rows for
                    // charName gives an empty list.
                    MyDimIDList.Add(dr["Dimension"].ToString());
                }
            }
            return MyDimIDList;
            
        }
        #endregion

        // Get maximum service specification id from the service spec table
        public int GetMaxServiceSpecID()
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
   
            // Finds the highest ServiceSpecID. It returns 0 for an empty table.
            string sqlstr = "select max(ServiceSpecID) from servicespec";
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "servicespec", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ssn = 0;
            UseCase uc = null;
            uc = new UseCase();
            if (!ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["servicespec"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ssn = uc.UseCaseID;
            }
            return ssn;
            
        }

        // to get the use case key for a service specification from the usecase table.
        // pass domain name and useCaseID. Depending on them it will identify the
        // specific use case
        public int GetServiceSpecID(string domainName, int useCaseID)
        {
            
            DataSet ds = new DataSet();
            DataServiceQueryPreparation_.CDataService d = new DataServiceQueryPreparation_.CDataService();
            
            // Runs the same UCID lookup as GetUCPrimaryKeyID, so for the same arguments both
            // methods return the same number.
            string sqlstr = "select UCID from usecase where DomainName = " + SQLStringVar(domainName) + " and UseCaseID = " + useCaseID;
            

            try
            {
                ds = d.SelectSqlData(sqlstr, "usecase", true);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            int ssIDn = 0;
            UseCase uc = null;
            uc = new UseCase();
           
            // An unmatched domain and use case pair, or a NULL UCID, leaves the result at 0.
            if (ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dtPers = ds.Tables["usecase"];
                DataRow[] dr = dtPers.Select();
                uc.UseCaseID = Convert.ToInt32(dr[0][0]);
                ssIDn = uc.UseCaseID;
            }            
            return ssIDn;
            
        }
        
    }
}
