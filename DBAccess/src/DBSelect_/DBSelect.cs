/*
 * Reads project data from a relational database over ODBC: users, domains, systems, use cases,
 * actors, actions, requirements, glossaries, fit criteria and their lookup values, service
 * requests, queries and registries. Each public method builds one SQL string, with numeric IDs
 * concatenated directly and text values wrapped by SQLStringVar, and runs it through the
 * CDataService held in objData; one method builds its own CDataService instead. Most methods fill
 * a DataSet through SelectSqlData inside a try/catch that only prints the exception, then return
 * that DataSet, map its rows into ClassComponents objects or lists, or pull out a single scalar.
 * The data-reader methods instead run ExecuteReader on the connection from OpenDataSource, with no
 * try/catch, and hand the open reader to the caller. Scalar lookups return 0 or an empty string
 * when the first value read is NULL, and the GetMax... methods rely on this to report an empty
 * table as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Data;

using DataService_;
using ClassComponents;
using CDataService = DataService_.CDataService;

namespace DBSelect_
{
    /// <summary>
    /// Derives from Component so a designer container can hold and dispose it. Apart from the
    /// data-service object and the connection value it caches nothing, so every call goes back to
    /// the database and sees current data.
    /// </summary>
    public class DBSelect : System.ComponentModel.Component
    {
        /// <summary>
        /// Created once in each constructor from dbConnection and shared by every method except
        /// GetAllRequirementsDS_All. It serves both the SelectSqlData fills and the connections
        /// that OpenDataSource supplies to the data-reader methods. No method checks it for null,
        /// so a constructor must always set it.
        /// </summary>
        private DataService_.CDataService objData;
        /// <summary>
        /// Connection value handed to CDataService; after construction nothing else in the class
        /// reads it.
        /// </summary>
        string dbConnection;
        /// <summary>
        /// Designer container created by InitializeComponent and disposed in Dispose(true). This
        /// class adds nothing to it, so disposing it frees only what a designer may have added.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registers the new instance with the supplied container, so disposing that container also
        /// disposes this object. It then builds the data service from the given connection value.
        /// </summary>
        public DBSelect(System.ComponentModel.IContainer container, string dbConnection)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();

            this.dbConnection = dbConnection;
            // Must run before any query method is called, since each one calls objData directly.
            objData = new CDataService(this.dbConnection);
        }
        /// <summary>
        /// Same as the container overload but with no container registration, so whoever creates
        /// the instance is responsible for disposing it.
        /// </summary>
        public DBSelect(string dbConnection)
        {
            InitializeComponent();
            this.dbConnection = dbConnection;
            objData = new CDataService(this.dbConnection);
        }

        /// <summary>
        /// Used when no connection value is supplied; it falls back to a fixed connection name.
        /// </summary>
        public DBSelect()
        {
            InitializeComponent();
            dbConnection = "TelveVex";
            objData = new CDataService(dbConnection);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup runs only on an explicit Dispose call (disposing is true); on the
            // finalizer path only the base class is called.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Component.Dispose(true) removes the instance from the container of its site, if it
            // has one, and raises the Disposed event. Calling the base last keeps the components
            // container disposed before that happens.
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
        /// Function to convert a double quote string to a single quote string--used
        /// often in SQL statements
        /// Gets a string and returns that string with a single quote before it and another
        /// single quote after.
        /// </summary>
        private static string SQLString(string s)
        {
            // Doubles every single quote before wrapping the text in quotes, so the input it's
            // becomes the literal 'it''s'. A null argument is not handled here; Replace would be
            // called on null.
            return "'" + s.Replace("'", "''") + "'";
        }
        /// <summary>
        /// Builds the quoted literal that nearly every text condition in these queries uses.
        /// Backslashes are doubled first, so a\b becomes a\\b, because MySQL reads a backslash
        /// inside a quoted literal as an escape. The result then goes through
        /// NLP.StringProc.ReplaceApostropheFromString and is wrapped in single quotes. Doubling
        /// first means only backslashes in the caller's text are doubled, not anything the NLP step
        /// returns.
        /// </summary>
        private static string SQLStringVar(string s)
        {
            NLP.StringProc sp = new NLP.StringProc();
            // A null input is passed on unchanged to ReplaceApostropheFromString instead of being
            // dereferenced here.
            string escaped = (s == null) ? s : s.Replace("\\", "\\\\");
            string tempStr = sp.ReplaceApostropheFromString(escaped);
            return "'" + tempStr + "'";
        }

        /// <summary>
        /// Quotes a value for DataTable.Select filter expressions, which run in memory and not on
        /// the server. It applies the same NLP apostrophe step as SQLStringVar but leaves
        /// backslashes as they are.
        /// </summary>
        private static string FilterStringVar(string s)
        {
            NLP.StringProc sp = new NLP.StringProc();
            string tempStr = sp.ReplaceApostropheFromString(s);
            return "'" + tempStr + "'";
        }

        /// <summary>
        /// Formats with the sortable "s" pattern yyyy-MM-ddTHH:mm:ss and replaces the T with a
        /// space, giving yyyy-MM-dd HH:mm:ss, the form MySQL datetime literals accept. That pattern
        /// has no fractional seconds and no time-zone offset, so both are dropped, and the only T
        /// in the output is the separator being replaced.
        /// </summary>
        public static string DateTimeToMySQLDateTime(DateTime d)
        {
            string temp = d.ToString("s").Replace("T", " ");
            return temp;
        }

        /// <summary>
        /// This method queries user entities
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllUsersDS()
        {
            // Starts as an empty DataSet so that, if SelectSqlData throws, the caller still gets a
            // non-null DataSet, one with no tables.
            DataSet dsResult = new DataSet();
            //EXCLUDE admin
            string sql = "select * from user where UserID <> 1";
            try
            {
                // The second argument names the table the rows are filled into; other methods read
                // the table back under the name they pass here.
                dsResult = objData.SelectSqlData(sql,"user");
            }
            catch (Exception e)
            {
                // Errors are only written to the console and not rethrown, so a failed query
                // reaches the caller as the empty DataSet created above.
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries user entities
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetUsersDS(int projectManagerID)
        {
            DataSet dsResult = new DataSet();
            // Implicit join keeping the user rows whose UserID is linked to the given
            // ProjectManagerID in adminuserwithinproject. A user linked to the same manager by two
            // link rows appears twice.
            string sql = "select user.* from user,adminuserwithinproject where adminuserwithinproject.ProjectManagerID = " + projectManagerID + " and adminuserwithinproject.UserID = user.UserID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "user");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the user tables in the database based on the given foreign key
        /// Query returns a User Object
        /// </summary>
        public User GetUser(int userID)
        {
            DataSet dsResult = new DataSet();
            // userID is an int, so concatenating it cannot add quotes or other SQL text.
            string sql = "SELECT user.* FROM user WHERE UserID = " + userID;
            try
            {
                // The fill name "user" is the name the table is read back under below.
                dsResult = objData.SelectSqlData(sql,"user");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            User u = null;
            u = new User();
            // Looks the table up by the fill name; on a failed query the DataSet has no tables, so
            // this returns null.
            DataTable dataTable = dsResult.Tables["user"];
            // Filters the filled rows again in memory on the same UserID and uses the first match,
            // so the method expects the ID to exist.
            DataRow[] dataRows = dataTable.Select("UserID =" + userID);
            // Each column is copied only when it is not DBNull, so a NULL column leaves the
            // property at the value a new User starts with.
            if (!dataRows[0].IsNull("FirstName")) u.FirstName = dataRows[0]["FirstName"].ToString();
            if (!dataRows[0].IsNull("LastName")) u.LastName = dataRows[0]["LastName"].ToString();
            if (!dataRows[0].IsNull("UserName")) u.UserName = dataRows[0]["UserName"].ToString();
            if (!dataRows[0].IsNull("Password")) u.Password = dataRows[0]["Password"].ToString();
            if (!dataRows[0].IsNull("Database")) u.Database = dataRows[0]["Database"].ToString();
            // UserLevel is narrowed with Convert.ToInt16, which throws OverflowException for
            // values outside -32768 to 32767.
            if (!dataRows[0].IsNull("UserLevel")) u.UserLevel = System.Convert.ToInt16(dataRows[0]["UserLevel"]);
            return u;
        }
        public int GetMaxUserID()
        {
            DataSet dsResult = new DataSet();
            // MAX with no GROUP BY always yields exactly one row, holding NULL when the table is
            // empty.
            string sql = "select max(UserID) from user";
            try
            {
                dsResult = objData.SelectSqlData(sql,"user");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int userID = 0;
            UseCase u = null;
            u = new UseCase();
            // This NULL test turns an empty user table into 0; if the largest UserID is 42, the
            // method returns 42.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["user"];
                DataRow[] dataRows = dataTable.Select();
                // The value is staged in the UseCaseID field of a scratch UseCase object before
                // being copied out. The same staging object appears in most scalar lookups below
                // and is not used for anything else.
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                userID = u.UseCaseID;
            }
            return userID;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllSystemRequirementsDS(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Selects requirements that belong to a system directly: SystemReq matches and
            // UseCaseID IS NULL, so requirements attached to a use case are left out.
            string sql = "SELECT requirements.* from requirements WHERE UseCaseID is null and SystemReq = " + sysID;
            try
            {
                // An empty table name is passed; results filled this way are read back by
                // position, as Tables[0], elsewhere in this class.
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllNFRequirementsDS(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Joins requirements to a use case through the reqwithinuc link table and keeps every
            // RType except 'FR'. Under SQL comparison rules a row whose RType is NULL fails both
            // <> 'FR' and = 'FR', so it appears neither here nor in GetAllRequirementsDS.
            string sql = "SELECT requirements.* from requirements,reqwithinuc WHERE reqwithinuc.UCID = " + ucID +
                " and requirements.RequirementID = reqwithinuc.RequirementID and requirements.RType <> 'FR'";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllRequirementsDS(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Same join as GetAllNFRequirementsDS with the opposite RType test, so for one use
            // case the two together return every linked requirement whose RType is not NULL.
            string sql = "SELECT requirements.* from requirements,reqwithinuc WHERE reqwithinuc.UCID = " + ucID +
                " and requirements.RequirementID = reqwithinuc.RequirementID and requirements.RType = 'FR'";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Builds a single Requirement from the functional requirements of a use case. Every row
        /// overwrites the same object, so the fields hold the last row read; with no rows the
        /// caller gets a Requirement exactly as its constructor left it.
        /// </summary>
        public Requirement GetAllRequirements(int ucID)
        {
            DataSet dsResult = new DataSet();
            dsResult = GetAllRequirementsDS(ucID);
            Requirement r = null;
            r = new Requirement();
            // The rows were filled with an empty table name, so the table is taken by position.
            DataTable dataTable = dsResult.Tables[0]; 
            foreach (DataRow dr in dataTable.Rows)
            {
                // Convert.ToInt32 throws InvalidCastException on DBNull, so every row that reaches
                // this loop needs non-NULL UseCaseID and ScenarioID values.
                r.UseCaseID = System.Convert.ToInt32(dr["UseCaseID"]);
                // DBNull.ToString() returns an empty string, so a NULL DomainName becomes ""
                // rather than null.
                r.DomainName = dr["DomainName"].ToString();
                r.ScenarioID = System.Convert.ToInt32(dr["ScenarioID"]);
                r.Description = dr["Description"].ToString();
            }            
            return r;

        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllRequirementsDS_All(int ucID)
        {
            DataSet dsResult = new DataSet();
            // A separate CDataService is built with the parameterless constructor rather than
            // using objData, so this query is not given the connection value this instance was
            // created with.
            CDataService data = new CDataService();
            // No RType condition: the result covers the rows of GetAllRequirementsDS and
            // GetAllNFRequirementsDS for the use case, plus linked rows whose RType is NULL.
            string sql = "SELECT requirements.* from requirements,reqwithinuc WHERE reqwithinuc.UCID = " + ucID +
                " and requirements.RequirementID = reqwithinuc.RequirementID";
            try
            {
                dsResult = data.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }


        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a list of requirements
        /// </summary>
        public System.Collections.Generic.List<Requirement> GetAllRequirementList(int ucID, bool functionalReq)
        {
            // Placeholder only; one of the two branches below always replaces it with the DataSet
            // returned by the chosen query.
            DataSet dsResult = new DataSet();
            //Functional requirements
            if (functionalReq == true)
                dsResult = GetAllRequirementsDS(ucID);
            //Non-Functional requirements
            else
                dsResult = GetAllNFRequirementsDS(ucID);

            // A new Requirement is created for each row, so the list holds one entry per row in
            // the order the rows were returned.
            System.Collections.Generic.List<Requirement> requirementList = new System.Collections.Generic.List<Requirement>();
            // Both chosen queries fill with an empty table name, so the table is taken by
            // position.
            DataTable dataTable = dsResult.Tables[0];
            foreach (DataRow dr in dataTable.Rows)
            {
                Requirement r = new Requirement();
                // RequirementID and TypeID go through Convert.ToInt32, which throws on DBNull, so
                // these columns must be set on every returned row.
                r.ReqID = System.Convert.ToInt32(dr["RequirementID"]);
                r.RType = dr["RType"].ToString();
                r.TypeID = System.Convert.ToInt32(dr["TypeID"]);
                r.Description = dr["Description"].ToString();
                // Text columns use ToString() with no IsNull check, so NULL values in RType,
                // Description, Rational or Source become empty strings.
                r.Rational = dr["Rational"].ToString();
                r.Source = dr["Source"].ToString();
                requirementList.Add(r);
            }
            return requirementList;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a requirement object
        /// </summary>
        public Requirement GetRequirement(int reqID)
        {
            DataSet dsResult = new DataSet();
            // reqID is an int, so the condition is a plain number comparison.
            string sql = "SELECT Requirements.* FROM Requirements WHERE RequirementID = " + reqID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"requirements");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            Requirement r = null;
            r = new Requirement();
            // Reads Tables["Requirements"] although the fill used "requirements". When no name
            // matches exactly, DataTableCollection falls back to a single case-insensitive match,
            // so this finds the filled table.
            DataTable dataTable = dsResult.Tables["Requirements"];
            // The filter is rebuilt from the int argument and the first match is used, so the
            // requirement is expected to exist.
            DataRow[] dataRows = dataTable.Select("RequirementID =" + reqID);
            if (!dataRows[0].IsNull("DomainName")) r.DomainName = dataRows[0]["DomainName"].ToString();
            // Numeric columns are guarded by IsNull before conversion, so a NULL UseCaseID or
            // ScenarioID leaves the default of a new Requirement instead of throwing.
            if (!dataRows[0].IsNull("UseCaseID")) r.UseCaseID = System.Convert.ToInt32(dataRows[0]["UseCaseID"]);
            if (!dataRows[0].IsNull("ScenarioID")) r.ScenarioID = System.Convert.ToInt32(dataRows[0]["ScenarioID"]);
            if (!dataRows[0].IsNull("RType")) r.RType = dataRows[0]["RType"].ToString();
            if (!dataRows[0].IsNull("TypeID")) r.TypeID = System.Convert.ToInt32(dataRows[0]["TypeID"]);
            if (!dataRows[0].IsNull("Description")) r.Description = dataRows[0]["Description"].ToString();
            if (!dataRows[0].IsNull("Owner")) r.Owner = dataRows[0]["Owner"].ToString();
            if (!dataRows[0].IsNull("Source")) r.Source = dataRows[0]["Source"].ToString();
            if (!dataRows[0].IsNull("Rational")) r.Rational = dataRows[0]["Rational"].ToString();
            if (!dataRows[0].IsNull("Stability")) r.Stability = dataRows[0]["Stability"].ToString();
            if (!dataRows[0].IsNull("Satisfaction")) r.Satisfaction = dataRows[0]["Satisfaction"].ToString();
            if (!dataRows[0].IsNull("Dissatisfaction")) r.Dissatisfaction = dataRows[0]["Dissatisfaction"].ToString();
            if (!dataRows[0].IsNull("SupportMaterial")) r.SupportMaterial = dataRows[0]["SupportMaterial"].ToString();
            // DateCreated goes through Convert.ToDateTime; if the provider hands back text it is
            // parsed with the current culture, and a DateTime value passes through unchanged.
            if (!dataRows[0].IsNull("DateCreated")) r.DateCreated = System.Convert.ToDateTime(dataRows[0]["DateCreated"]);
            return r;
        }

        /// <summary>
        /// This method queries the requirement types table in the database
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllRequirementTypesDS()
        {
            DataSet dsResult = new DataSet();
            // Selects only the code and display-name columns; GetOneRequirementType and
            // GetOneRequirementTypeCode each look up one side of this pairing given the other.
            string sql = "SELECT RequirementCode, RequirementType FROM RequirementTypes";
            try
            {
                dsResult = objData.SelectSqlData(sql,"RequirementTypes");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data reader of all requirement types
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRequirementTypesDR()
        {
            OdbcDataReader dataReader;
            // Returns every column of every requirement type, unlike GetAllRequirementTypesDS,
            // which returns just the code and the name.
            string sql = "SELECT *FROM RequirementTypes";
            // The caller owns the returned reader and must close it. The command is not given
            // CommandBehavior.CloseConnection, so closing the reader leaves the connection in
            // whatever state OpenDataSource set up.
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            // There is no try/catch here: unlike the DataSet methods, a failing query or
            // connection raises its exception to the caller.
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data reader with the code of the given requirement type
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetRequirementTypeDR(string reqType)
        {
            OdbcDataReader dataReader;
            // Yields one RequirementCode per row whose RequirementType equals the given name, so
            // the caller reads as many rows as the table holds for that name.
            string sql = "SELECT RequirementCode FROM RequirementTypes WHERE RequirementType = " + SQLStringVar(reqType);
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a string that represents REQ Type
        /// </summary>
        public string GetOneRequirementType(string reqTypeCode)
        {
            DataSet dsResult = new DataSet();
            // Translates a type code into its display name, the reverse of
            // GetOneRequirementTypeCode.
            string sql = "select requirementtypes.RequirementType from requirementtypes where RequirementCode = " + SQLStringVar(reqTypeCode);
            try
            {
                dsResult = objData.SelectSqlData(sql, "requirementtypes");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            Requirement r = null;
            r = new Requirement();
            // A null DataSet skips the loop and returns the RType of a fresh Requirement.
            if (dsResult != null)
            {
            // On a failed query the empty DataSet has no "requirementtypes" table, so this lookup
            // gives null and the loop below reads from it.
            DataTable dataTable = dsResult.Tables["requirementtypes"];
            // Each row overwrites RType, so when several rows share the code the last one read
            // wins; with no rows RType keeps its starting value.
            foreach (DataRow dr in dataTable.Rows)
            {
                r.RType = dr["RequirementType"].ToString();
            }
            }
            // The scratch Requirement is only a holder; its RType field carries the type name out.
            return r.RType;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a string that represents REQ Type
        /// </summary>
        public string GetOneRequirementTypeCode(string reqType)
        {
            DataSet dsResult = new DataSet();
            // Translates a display name into its code, the reverse of GetOneRequirementType.
            string sql = "select requirementtypes.RequirementCode from requirementtypes where RequirementType = " + SQLStringVar(reqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"requirementtypes");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            Requirement r = null;
            r = new Requirement();
            if (dsResult != null)
            {
            DataTable dataTable = dsResult.Tables["requirementtypes"];
            foreach (DataRow dr in dataTable.Rows)
            {
                // RType is reused to hold the RequirementCode value here, so the returned string
                // is a code, not a type name; the last matching row wins.
                r.RType = dr["RequirementCode"].ToString();
            }
            }
            return r.RType;
        }

        /// <summary>
        /// This method queries the requirement tables in the database
        /// Query returns the maximum TypeID of the given requirement type within a system
        /// </summary>
        public int GetMaxReqTypeID(int sysID, String type)
        {
            DataSet dsResult = new DataSet();
            // Scoped to one system and one type: if the system's 'FR' requirements have TypeIDs 1,
            // 2 and 5, the method returns 5, and with none MAX yields NULL and the method returns
            // 0.
            string sql = "select max(TypeID) from requirements where SystemReq = " + sysID + " and RType = " + SQLStringVar(type);
            try
            {
                dsResult = objData.SelectSqlData(sql,"requirements");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int eachReqType = 0;
            UseCase u = null;
            u = new UseCase();
            // Tables[0] and Tables["requirements"] name the same single table filled above.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["requirements"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                eachReqType = u.UseCaseID;
            }
            return eachReqType;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetSelectedNFRequirementsForServiceRequestDS(int serviceRequestID)
        {
            DataSet dsResult = new DataSet();
            // Links requirements to a service request through servicerequestwithreq and drops
            // RType 'FR', the non-functional counterpart of
            // GetSelectedRequirementsForServiceRequestDS.
            string sql = "SELECT requirements.* from requirements,servicerequestwithreq WHERE servicerequestwithreq.ServiceRequestID = " + serviceRequestID +
                " and requirements.RequirementID = servicerequestwithreq.RequirementID and requirements.RType <> 'FR'";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries requirement tables in the database
        /// Query returns the maximum RequirementID in the table
        /// </summary>
        public int GetMaxReqID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum, not scoped to a system or use case; an empty requirements table
            // gives 0.
            string sql = "select max(RequirementID) from requirements";
            try
            {
                dsResult = objData.SelectSqlData(sql,"requirements");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int reqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["requirements"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                reqID = u.UseCaseID;
            }
            return reqID;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a list of the selected requirement IDs
        /// </summary>
        public System.Collections.ArrayList GetAllSelectedNFRequirements(int serviceRequestID)
        {
            DataSet dsResult = new DataSet();
            System.Collections.ArrayList selectedReqIDs = new System.Collections.ArrayList();
            // Reuses the DataSet query above and reduces each row to its RequirementID.
            dsResult = GetSelectedNFRequirementsForServiceRequestDS(serviceRequestID);
            DataTable dataTable = dsResult.Tables[0];
            foreach (DataRow dr in dataTable.Rows)
            {
                // The IDs are stored boxed in an ArrayList, so callers must cast each element back
                // to int; the order follows the rows returned.
                selectedReqIDs.Add(System.Convert.ToInt32(dr["RequirementID"]));
            }
            return selectedReqIDs;
        }

        /// <summary>
        /// Lists the Characteristic of each fit criterion attached to a requirement, in row order.
        /// The query has no DISTINCT, so a characteristic used by several criteria appears once per
        /// criterion.
        /// </summary>
        public System.Collections.ArrayList GetReqCharName(int ReqID)
        {
            DataSet dsResult = new DataSet();
            System.Collections.ArrayList charNames = new System.Collections.ArrayList();
            dsResult = GetCharNameFromMFCwithSelectedReqs(ReqID);
            // Guards only against a null DataSet; a failed query returns an empty DataSet, whose
            // Tables[0] lookup then fails.
            if (dsResult != null)
            {
                DataTable dataTable = dsResult.Tables[0];
                foreach (DataRow dr in dataTable.Rows)
                {
                    // ToString() turns a NULL characteristic into an empty string in the list.
                    charNames.Add(dr["Characteristic"].ToString());
                }
            }
            return charNames;
        }

        /// <summary>
        /// Lists the dimensions recorded for one characteristic of a requirement, again one entry
        /// per fit-criterion row with duplicates kept.
        /// </summary>
        public System.Collections.ArrayList GetReqDimension(int ReqID, string charName)
        {
            DataSet dsResult = new DataSet();
            System.Collections.ArrayList dimensions = new System.Collections.ArrayList();
            dsResult = GetDimensionFromMFCwithSelectedReqs(ReqID, charName);
            if (dsResult != null)
            {
                DataTable dataTable = dsResult.Tables[0];
                foreach (DataRow dr in dataTable.Rows)
                {
                    dimensions.Add(dr["Dimension"].ToString());
                }
            }
            return dimensions;
        }

        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllDomainNamesDR()
        {
            OdbcDataReader dataReader;
            // Yields only the DomName column; GetAllDomainsDR returns the whole domain row.
            string sql = "SELECT domain.DomName FROM domain";
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            // The caller must close the reader; closing it does not close the connection.
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllDomainsDR()
        {
            OdbcDataReader dataReader;
            string sql = "SELECT domain.* FROM domain";
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data set
        /// </summary>
        public System.Data.DataSet GetAllDomainsDS()
        {
            DataSet dsResult = new DataSet();
            // Every domain row, filled under an empty table name and so read back by position.
            string sql = "SELECT domain.* from domain";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }


        /// <summary>
        /// This method queries the domain table in the database 
         /// </summary>
        public System.Data.DataSet GetAllDomainsForProjectManagerDS(object projectManagerID)
        {
            DataSet dsResult = new DataSet();
            // The manager ID arrives as object and is converted with ToString() into a quoted
            // literal, so it must not be null and the comparison is made against text. Values
            // containing a backslash have it doubled by SQLStringVar.
            string sql = "SELECT userindomain.* from userindomain where UserID = " + SQLStringVar(projectManagerID.ToString());
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllSystemNamesDR(int domID)
        {
            OdbcDataReader dataReader;
            // domID is concatenated as a number; only the SysName column is returned.
            string sql = "SELECT system.SysName FROM system WHERE DomID =" + domID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllSystemsDR(int domID)
        {
            OdbcDataReader dataReader;
            // Same filter as GetAllSystemNamesDR but returns every column of the system row.
            string sql = "SELECT system.* FROM system WHERE DomID =" + domID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data set
        /// </summary>
        public System.Data.DataSet GetAllSystemsDS(int domID)
        {
            DataSet dsResult = new DataSet();
            // DataSet form of GetAllSystemsDR; the fill uses an empty table name.
            string sql = "SELECT system.* from system WHERE DomID =" + domID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the system table in the database 
         /// </summary>
        public System.Data.DataSet GetAllSystemsForProjectManagerDS(object projectManagerID, int domID)
        {
            DataSet dsResult = new DataSet();
            // Reads the user-to-system link rows for one manager within one domain; the manager ID
            // is quoted text and domID a number.
            string sql = "SELECT userinsystem.* from userinsystem where UserID = " + SQLStringVar(projectManagerID.ToString()) + " and DomID = " + domID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the usecase table in the database 
         /// </summary>
        public System.Data.DataSet GetAllUsecasesForProjectManagerDS(object projectManagerID, int sysID)
        {
            DataSet dsResult = new DataSet();
            // Same pattern as GetAllSystemsForProjectManagerDS, one level down: user-to-use-case
            // link rows within one system.
            string sql = "SELECT userinusecase.* from userinusecase where UserID = " + SQLStringVar(projectManagerID.ToString()) + " and SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns the domain ID for the given domain name
        /// </summary>
        public int GetDomainID(string domName)
        {
            DataSet dsResult = new DataSet();
            // Resolves a domain name to its DomID through a quoted literal.
            string sql = "select DomID from domain where DomName = " + SQLStringVar(domName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"domain");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int domainID = 0;
            UseCase u = null;
            u = new UseCase();
            // The row count is checked before reading the first row, so an unknown domain name
            // returns 0 rather than reading an empty table.
            if (dsResult.Tables[0].Rows.Count > 0)
            {
                if (!dsResult.Tables[0].Rows[0].IsNull(0))
                {
                    DataTable dataTable = dsResult.Tables["domain"];
                    DataRow[] dataRows = dataTable.Select();
                    u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                    domainID = u.UseCaseID;
                }
            }
            return domainID;
        }


        /// <summary>
        /// Query returns the domain ID of the given system
        /// </summary>
        public int GetDomainID(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Overload that finds the domain through the system table: the DomID column of the
            // system with the given SysID.
            string sql = "select DomID from system where SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"system");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int domainID = 0;
            UseCase u = null;
            u = new UseCase();
            // Both the row-count test and the NULL test lead to 0, so 0 means either no such
            // system or a system with no domain.
            if (dsResult.Tables[0].Rows.Count > 0)
            {
                if (!dsResult.Tables[0].Rows[0].IsNull(0))
                {
                    DataTable dataTable = dsResult.Tables["system"];
                    DataRow[] dataRows = dataTable.Select();
                    u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                    domainID = u.UseCaseID;
                }
            }
            return domainID;
        }

        /// <summary>
        /// Gets the domain name based on the domain ID
        /// </summary>
        public string GetDomainName(int domID)
        {
            DataSet dsResult = new DataSet();
            // Reverse of GetDomainID(string): DomID to DomName.
            string sql = "select DomName from domain where DomID = " + domID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"domain");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            string domName = "";
            UseCase u = null;
            u = new UseCase();
            // A NULL DomName returns the empty string set just above.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["domain"];
                DataRow[] dataRows = dataTable.Select();
                // The name is staged in the UseCaseName field of the scratch UseCase object before
                // being returned.
                u.UseCaseName = dataRows[0][0].ToString();
                domName = u.UseCaseName;
            }
            return domName;
        }

        /// <summary>
        /// Query returns the system ID for the given system name
        /// </summary>
        public int GetSystemID(string sysName)
        {
            DataSet dsResult = new DataSet();
            // Looks up SysID by name; if several systems share the name, the first row read is
            // used.
            string sql = "select SysID from system where SysName = " + SQLStringVar(sysName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"system");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int sysID = 0;
            UseCase u = null;
            u = new UseCase();
            // A NULL SysID gives 0.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["system"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                sysID = u.UseCaseID;
            }
            return sysID;
        }

        /// <summary>
        /// Query returns the system ID of the given use case
        /// </summary>
        public int GetSystemID(int ucid)
        {
            DataSet dsResult = new DataSet();
            // Finds the system that owns a use case, given the use case's table-wide UCID key.
            string sql = "select SysID from usecase where UCID = " + ucid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int sysID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                sysID = u.UseCaseID;
            }
            return sysID;
        }

        /// <summary>
        /// Query returns the system ID of the given service request
        /// </summary>
        public int GetSystemIDFromServiceRequest(int serviceRequestID)
        {
            DataSet dsResult = new DataSet();
            // Finds the system recorded on a service request; a NULL SysID column gives 0.
            string sql = "select SysID from servicerequest where ServiceRequestID = " + serviceRequestID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"servicerequest");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int sysID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["servicerequest"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                sysID = u.UseCaseID;
            }
            return sysID;
        }

        /// <summary>
        /// Gets the system name based on the system ID
        /// </summary>
        public string GetSystemName(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Reverse of GetSystemID(string): SysID to SysName, with "" for a NULL name.
            string sql = "select SysName from system where SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"system");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            string sysName = "";
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["system"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseName = dataRows[0][0].ToString();
                sysName = u.UseCaseName;
            }
            return sysName;
        }
        /// <summary>
        /// Get the system info given a domain ID
        /// Info will be used in ComboBox
        /// </summary>
        public System.Collections.Generic.List<SystemComp> GetSystems(int domID)
        {
            // Builds id-and-name pairs for the systems of a domain. The outcome depends on how the
            // call ends: a normal fill gives one SystemComp per row, a null DataSet gives null,
            // and an exception keeps whatever was added before it.
            System.Collections.Generic.List<SystemComp> systemList = new System.Collections.Generic.List<SystemComp>();
            
            DataSet dsResult = new DataSet();
            // Cleared so that dsResult is non-null only when SelectSqlData has actually returned a
            // DataSet.
            dsResult = null;
            string sql = "SELECT system.* from system WHERE DomID =" + domID;
            try
            {
                // Here the fill and the row mapping share the try block, so an exception in either
                // is caught and printed.
                dsResult = objData.SelectSqlData(sql, "system");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["system"];
                    // Re-applies the SQL condition to the filled table in memory; the rows kept
                    // are the same as those the query returned.
                    DataRow[] dataRows = dataTable.Select("DomID =" + domID);
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        SystemComp s = new SystemComp();
                        // SysID goes through Convert.ToInt32 and must be non-NULL in every row.
                        s.SystemID = System.Convert.ToInt32(dataRows[i]["SysID"]);
                        s.SystemName = dataRows[i]["SysName"].ToString();
                        systemList.Add(s);
                    }
                }
                else systemList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // For a domain with systems 4 and 7 the list holds two entries, SystemID 4 and 7, each
            // with its SysName.
            return systemList;            
        }


        /// <summary>
        /// Gets the use case name based on the UCID
        /// </summary>
        public string GetUseCaseName(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Reads one use case's name by its UCID key.
            string sql = "select UseCaseName from usecase where UCID = " + ucID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            string ucName = "";
            UseCase u = null;
            u = new UseCase();
            // A NULL name gives the empty string set above.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseName = dataRows[0][0].ToString();
                ucName = u.UseCaseName;
            }
            return ucName;
        }

        /// <summary>
        /// This method queries the User Case tables in the database
        ///
        /// Query returns a int
        /// </summary>
        public int GetUCPrimaryKeyID(int sysID, int useCaseID)
        {
            DataSet dsResult = new DataSet();
            // Translates the per-system UseCaseID numbering into the table-wide UCID key; for
            // example SysID 3 with UseCaseID 2 returns the UCID of that single usecase row.
            string sql = "select UCID from usecase where SysID = " + sysID + " and UseCaseID = " + useCaseID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int ucid = 0;
            UseCase u = null;
            u = new UseCase();
            // A NULL UCID gives 0.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                ucid = u.UseCaseID;
            }
            return ucid;
        }

        /// <summary>
        /// This method queries the User Case tables in the database
        ///
        /// Query returns a int
        /// </summary>
        public int GetUCPrimaryKeyID(int serviceRequestID)
        {
            DataSet dsResult = new DataSet();
            // Overload that reads the UCID stored on a service request instead of searching the
            // usecase table.
            string sql = "select UCID from servicerequest where ServiceRequestID = " + serviceRequestID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"servicerequest");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int ucid = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["servicerequest"];
                DataRow[] dataRows = dataTable.Select();
                // A value whose text form is exactly "(NULL)" is treated like a missing use case
                // and gives 0; any other non-NULL value must convert to an int.
                if (dataRows[0][0].ToString().Equals("(NULL)")) ucid = 0;
                else ucid = Convert.ToInt32(dataRows[0][0]);
            }
            return ucid;
        }

        /// <summary>
        /// Query returns a data set that contains all usecase infos defined in the system with the given system ID, include
        /// UCID, domain name, system name and usecase name
        /// </summary>
        public System.Data.DataSet GetAllUseCasesDS(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Implicit join of system and usecase on SysID, so every use case of the system
            // appears once with the system name beside it.
            string sql = "SELECT system.SysName, usecase.UCID, usecase.DomainName, usecase.UseCaseID, usecase.UseCaseName, usecase.Author FROM system,usecase WHERE system.SysID = " + sysID +
                " and system.SysID = usecase.SysID";
            try
            {
                // Filled under the name "usecase" even though the columns come from two tables;
                // the table is read back under that name.
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }  

        /// <summary>
        /// Query returns a use case object contains all usecase infos defined in the system with the given system ID, include
        /// use case ID, domain name, use case name and author
        /// </summary>
        public UseCase GetAllUseCases(int sysID)
        {
            DataSet dsResult = new DataSet();
            dsResult = GetAllUseCasesDS(sysID);
            UseCase u = null;
            u = new UseCase();
            // "Usecase" differs in case from the fill name "usecase"; DataTableCollection falls
            // back to a single case-insensitive match, so the filled table is found.
            DataTable dataTable = dsResult.Tables["Usecase"];           
            // Each row overwrites the same UseCase, so the fields describe the last row read; with
            // no rows the new UseCase is returned as constructed.
            foreach (DataRow dr in dataTable.Rows)
            {
                // UseCaseID here is the per-system number from the row, not the UCID key.
                u.UseCaseID = System.Convert.ToInt32(dr["UseCaseID"]);
                u.DomainName = dr["DomainName"].ToString();
                u.UseCaseName = dr["UseCaseName"].ToString();
                u.Author = dr["Author"].ToString();
            }            
            return u;

        }

        /// <summary>
        /// This method queries the use case tables in the database
        /// Query returns a list of use cases of the given system
        /// </summary>
        public System.Collections.Generic.List<UseCaseComp> GetUseCases(int sysID)
        {
            System.Collections.Generic.List<UseCaseComp> useCaseList = new System.Collections.Generic.List<UseCaseComp>();
            DataSet dsResult = new DataSet();
            dsResult = null;
            // Selects every column of each use case in the system; the list below keeps only two
            // of them.
            string sql = "SELECT usecase.* FROM usecase WHERE usecase.SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "usecase");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["usecase"];
                    // Re-applies the SysID condition in memory; the rows match those the query
                    // returned.
                    DataRow[] dataRows = dataTable.Select("SysID =" + sysID);
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        UseCaseComp useCase = new UseCaseComp();
                        // UseCaseComp.UseCaseID receives the table-wide UCID key, not the
                        // per-system UseCaseID column.
                        useCase.UseCaseID = System.Convert.ToInt32(dataRows[i]["UCID"]);
                        useCase.UseCaseName = dataRows[i]["UseCaseName"].ToString();
                        useCaseList.Add(useCase);
                    }
                }
                else useCaseList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return useCaseList;
        }

        /// <summary>
        /// This method queries the user case tables in the database
        /// Query returns a UseCase object
        /// </summary>
        public UseCase GetUseCase(int ucID)
        {
            DataSet dsResult = new DataSet();
            // UCID is the table-wide key, so at most one use case row is expected.
            string sql = "select usecase.* from usecase where UCID = " + ucID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            UseCase u = null;
            u = new UseCase();
            // The table is taken by position and the first row read, so the UCID is expected to
            // exist.
            DataTable dataTable = dsResult.Tables[0];
            DataRow[] dataRows = dataTable.Select();
            // Unlike the name-based overloads, this one also copies UCID, SysID and DateCreated.
            if (!dataRows[0].IsNull("UCID")) u.UCID = System.Convert.ToInt32(dataRows[0]["UCID"]);
            if (!dataRows[0].IsNull("DomainName")) u.DomainName = dataRows[0]["DomainName"].ToString();
            if (!dataRows[0].IsNull("UseCaseID")) u.UseCaseID = System.Convert.ToInt32(dataRows[0]["UseCaseID"]);
            if (!dataRows[0].IsNull("UseCaseName")) u.UseCaseName = dataRows[0]["UseCaseName"].ToString();
            if (!dataRows[0].IsNull("Author")) u.Author = dataRows[0]["Author"].ToString();
            if (!dataRows[0].IsNull("Source")) u.Source = dataRows[0]["Source"].ToString();
            if (!dataRows[0].IsNull("ProblemStmt")) u.ProblemStmt = dataRows[0]["ProblemStmt"].ToString();
            if (!dataRows[0].IsNull("Precis")) u.Precis = dataRows[0]["Precis"].ToString();
            if (!dataRows[0].IsNull("AddedValue")) u.AddedValue = dataRows[0]["AddedValue"].ToString();
            if (!dataRows[0].IsNull("Justification")) u.Justification = dataRows[0]["Justification"].ToString();
            if (!dataRows[0].IsNull("Preconditions")) u.Preconditions = dataRows[0]["Preconditions"].ToString();
            if (!dataRows[0].IsNull("Assumptions")) u.Assumptions = dataRows[0]["Assumptions"].ToString();
            if (!dataRows[0].IsNull("SuccessEnd")) u.SuccessEnd = dataRows[0]["SuccessEnd"].ToString();
            if (!dataRows[0].IsNull("FailedEnd")) u.FailedEnd = dataRows[0]["FailedEnd"].ToString();
            if (!dataRows[0].IsNull("Trigger")) u.Trigger = dataRows[0]["Trigger"].ToString();
            if (!dataRows[0].IsNull("SysID")) u.SysID = System.Convert.ToInt32(dataRows[0]["SysID"]);
            // DateCreated is converted only when it is not NULL, so a missing date leaves the
            // property at its default.
            if (!dataRows[0].IsNull("DateCreated")) u.DateCreated = System.Convert.ToDateTime(dataRows[0]["DateCreated"]);
            return u;
        }

        /// <summary>
        /// This method queries the user case tables in the database
        /// Query returns a dataset
        /// </summary>
        public System.Data.DataSet GetUseCaseDS(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Returns the raw rows for the UCID, sorted by UseCaseName.
            string sql = "select usecase.* from usecase where UCID = " + ucID + " ORDER BY UseCaseName";
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return dsResult;
        }

        /// <summary>
        /// This method queries the Usecase tables in the database
        /// Query returns a Usecase object based on UseCaseName
        /// </summary>
        public UseCase GetUseCase(String ucName, string domName)
        {
            DataSet dsResult = new DataSet();
            // Finds a use case by name within a domain, both given as quoted literals; if several
            // rows match, the first one read supplies the values.
            string sql = "select usecase.* from usecase where UseCaseName = " + SQLStringVar(ucName) + " and DomainName = " + SQLStringVar(domName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            UseCase u = null;
            u = new UseCase();
            DataTable dataTable = dsResult.Tables["usecase"];
            DataRow[] dataRows = dataTable.Select();
            // UCID, SysID and DateCreated are not copied by this overload; callers that need them
            // should use GetUseCase(int).
            if (!dataRows[0].IsNull("DomainName")) u.DomainName = dataRows[0]["DomainName"].ToString();
            if (!dataRows[0].IsNull("UseCaseID")) u.UseCaseID = System.Convert.ToInt32(dataRows[0]["UseCaseID"]);
            if (!dataRows[0].IsNull("UseCaseName")) u.UseCaseName = dataRows[0]["UseCaseName"].ToString();
            if (!dataRows[0].IsNull("Author")) u.Author = dataRows[0]["Author"].ToString();
            if (!dataRows[0].IsNull("Source")) u.Source = dataRows[0]["Source"].ToString();
            if (!dataRows[0].IsNull("ProblemStmt")) u.ProblemStmt = dataRows[0]["ProblemStmt"].ToString();
            if (!dataRows[0].IsNull("Precis")) u.Precis = dataRows[0]["Precis"].ToString();
            if (!dataRows[0].IsNull("AddedValue")) u.AddedValue = dataRows[0]["AddedValue"].ToString();
            if (!dataRows[0].IsNull("Justification")) u.Justification = dataRows[0]["Justification"].ToString();
            if (!dataRows[0].IsNull("Preconditions")) u.Preconditions = dataRows[0]["Preconditions"].ToString();
            if (!dataRows[0].IsNull("Assumptions")) u.Assumptions = dataRows[0]["Assumptions"].ToString();
            if (!dataRows[0].IsNull("SuccessEnd")) u.SuccessEnd = dataRows[0]["SuccessEnd"].ToString();
            if (!dataRows[0].IsNull("FailedEnd")) u.FailedEnd = dataRows[0]["FailedEnd"].ToString();
            if (!dataRows[0].IsNull("Trigger")) u.Trigger = dataRows[0]["Trigger"].ToString();
            return u;
        }

        /// <summary>
        /// This method queries the Usecase tables in the database
        /// Query returns the UCID based on use case ID and domain name
        /// </summary>
        public int GetUseCase(int ucID, string domName)
        {
            DataSet dsResult = new DataSet();
            // The ucID argument is compared with the per-domain UseCaseID column, and the value
            // returned is the UCID key; for example UseCaseID 2 in a domain returns that row's
            // UCID. ORDER BY puts the lowest UseCaseID first if several rows match.
            string sql = "select usecase.UCID from usecase where UseCaseID = " + ucID + " and DomainName = " + SQLStringVar(domName) + " ORDER BY UseCaseID";
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int userID = 0;
            UseCase u = null;
            u = new UseCase();
            // A NULL UCID gives 0.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                userID = u.UseCaseID;
            }
            return userID;
        }

        /// <summary>
        /// This method queries the use case tables in the database
        /// Query returns the maximum UseCaseID within a domain
        /// </summary>
        public int GetMaxUseCaseID(String domainName)
        {
            DataSet dsResult = new DataSet();
            // Numbering within a domain: with UseCaseIDs 1, 2 and 3 in the domain, the method
            // returns 3, and a domain with no use cases returns 0.
            string sql = "select max(UseCaseID) from usecase where DomainName = " + SQLStringVar(domainName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int useCaseID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                useCaseID = u.UseCaseID;
            }
            return useCaseID;
        }

        /// <summary>
        /// This method queries the Usecase tables in the database
        /// Query returns a Usecase object based on UseCaseName
        /// </summary>
        public UseCase GetUseCase(String ucName, int sysID)
        {
            DataSet dsResult = new DataSet();
            // Same field mapping as the domain overload, but the use case is found by name within
            // a system.
            string sql = "select usecase.* from usecase where UseCaseName = " + SQLStringVar(ucName) + " and SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            UseCase u = null;
            u = new UseCase();
            DataTable dataTable = dsResult.Tables["usecase"];
            DataRow[] dataRows = dataTable.Select();
            // As in the domain overload, UCID, SysID and DateCreated are left unset.
            if (!dataRows[0].IsNull("DomainName")) u.DomainName = dataRows[0]["DomainName"].ToString();
            if (!dataRows[0].IsNull("UseCaseID")) u.UseCaseID = System.Convert.ToInt32(dataRows[0]["UseCaseID"]);
            if (!dataRows[0].IsNull("UseCaseName")) u.UseCaseName = dataRows[0]["UseCaseName"].ToString();
            if (!dataRows[0].IsNull("Author")) u.Author = dataRows[0]["Author"].ToString();
            if (!dataRows[0].IsNull("Source")) u.Source = dataRows[0]["Source"].ToString();
            if (!dataRows[0].IsNull("ProblemStmt")) u.ProblemStmt = dataRows[0]["ProblemStmt"].ToString();
            if (!dataRows[0].IsNull("Precis")) u.Precis = dataRows[0]["Precis"].ToString();
            if (!dataRows[0].IsNull("AddedValue")) u.AddedValue = dataRows[0]["AddedValue"].ToString();
            if (!dataRows[0].IsNull("Justification")) u.Justification = dataRows[0]["Justification"].ToString();
            if (!dataRows[0].IsNull("Preconditions")) u.Preconditions = dataRows[0]["Preconditions"].ToString();
            if (!dataRows[0].IsNull("Assumptions")) u.Assumptions = dataRows[0]["Assumptions"].ToString();
            if (!dataRows[0].IsNull("SuccessEnd")) u.SuccessEnd = dataRows[0]["SuccessEnd"].ToString();
            if (!dataRows[0].IsNull("FailedEnd")) u.FailedEnd = dataRows[0]["FailedEnd"].ToString();
            if (!dataRows[0].IsNull("Trigger")) u.Trigger = dataRows[0]["Trigger"].ToString();
            return u;
        }

        /// <summary>
        /// This method queries the Usecase tables in the database
        /// Query returns the UCID based on use case ID and system ID
        /// </summary>
        public int GetUseCase(int ucID, int sysID)
        {
            DataSet dsResult = new DataSet();
            // Per-system counterpart of GetUseCase(int, string): UseCaseID and SysID in, UCID out,
            // or 0 when the value is NULL.
            string sql = "select usecase.UCID from usecase where UseCaseID = " + ucID + " and SysID = " + sysID + " ORDER BY UseCaseID";
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int userID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                userID = u.UseCaseID;
            }
            return userID;
        }
        /// <summary>
        /// This method queries the use case tables in the database
        /// Query returns the maximum UseCaseID within a system
        /// </summary>
        public int GetMaxUseCaseID(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Numbering within a system: the largest UseCaseID there, or 0 when the system has no
            // use cases.
            string sql = "select max(UseCaseID) from usecase where SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int useCaseID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                useCaseID = u.UseCaseID;
            }
            return useCaseID;
        }

        /// <summary>
        /// This method queries the actor tables in the database
        /// Query returns an Actor object
        /// </summary>
        public Actor GetActor(String ucName, string domName)
        {
            DataSet dsResult = new DataSet();
            // Actor rows are matched on the use case name and domain name columns stored in the
            // actor table itself, not through the link table used by GetAllActorsWithinUC.
            string sql = "select actor.* from actor where UseCaseName = " + SQLStringVar(ucName) + " and DomainName = " + SQLStringVar(domName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"actor");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            Actor a = null;
            a = new Actor();
            DataTable dataTable = dsResult.Tables["actor"];
            DataRow[] dataRows = dataTable.Select();
            // Only the first matching actor is returned; ActorName and ActorType are read without
            // IsNull checks, so NULL values become empty strings.
            a.ActorName = dataRows[0]["ActorName"].ToString();
            a.ActorType = dataRows[0]["ActorType"].ToString();
            return a;
        }

        /// <summary>
        /// Query returns a data set of all actors that belongs to  usecase
        /// </summary>
        public System.Data.DataSet GetAllActorsWithinUC(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Joins actors to a use case through the usecaseconsistsofactors link table; an actor
            // linked twice appears twice.
            string sql = "SELECT actor.* from actor,usecaseconsistsofactors WHERE usecaseconsistsofactors.UCID = " + ucID +
                " and actor.ActorID = usecaseconsistsofactors.ActorID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a list of all actors that belongs to  usecase
        /// </summary>
        public System.Collections.Generic.List<Actor> GetAllActorsWithinUC_List(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Reuses the link-table query, so the list has the same rows in the same order.
            dsResult = GetAllActorsWithinUC(ucID);
            System.Collections.Generic.List<Actor> actorList = new System.Collections.Generic.List<Actor>();
            DataTable dataTable = dsResult.Tables[0];
            foreach (DataRow dr in dataTable.Rows)
            {
                Actor a = new Actor();
                // Only ActorName is copied; ActorType and other columns stay at their defaults.
                a.ActorName = dr["ActorName"].ToString();
                actorList.Add(a); 
            }            
            return actorList;
        }

        /// <summary>
        /// This method queries the actor tables in the database
        /// Query returns the maximum ActorID in the table
        /// </summary>
        public int GetMaxActorID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum ActorID, or 0 for an empty actor table.
            string sql = "select max(ActorID) from actor";
            try
            {
                dsResult = objData.SelectSqlData(sql,"actor");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int eachActorID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["actor"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                eachActorID = u.UseCaseID;
            }
            return eachActorID;
        }

        /// <summary>
        /// This method queries the glossary tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetGlossaryForDomDS(int domID)
        {
            DataSet dsResult = new DataSet();
            // Returns each term of the domain's glossaries together with its glossary's GlossType.
            // The DomID column is not qualified with a table name.
            string sql = "SELECT term.*,glossary.GlossType from glossary,term WHERE DomID = " + domID + " and glossary.GlossID = term.GlossID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the glossary tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetGlossaryForSysDS(int sysID)
        {
            DataSet dsResult = new DataSet();
            // System-level counterpart of GetGlossaryForDomDS, filtered on SysID.
            string sql = "SELECT term.*,glossary.GlossType from glossary,term WHERE SysID = " + sysID + " and glossary.GlossID = term.GlossID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the glossary tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetGlossaryForSysDSTemp(int sysID, int domID)
        {
            DataSet dsResult = new DataSet();
            // Combines the system's terms and the domain's terms in one result. UNION drops rows
            // that are identical in every column, so a term reached through both branches is
            // listed once; unlike the other glossary queries, GlossType is not added.
            string sql = "(SELECT term.* from glossary,term WHERE SysID = " + sysID + " and glossary.GlossID = term.GlossID) " +
                "UNION " +
                "(SELECT term.* from glossary,term WHERE DomID = " + domID + " and glossary.GlossID = term.GlossID)";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        //returns terms in glossary at the use case level
        public System.Data.DataSet GetGlossaryForUCDS(int ucID)
        {
            DataSet dsResult = new DataSet();
            // Use-case-level counterpart of the domain and system glossary queries, filtered on
            // UCID.
            string sql = "SELECT term.*,glossary.GlossType from glossary,term WHERE UCID = " + ucID + " and glossary.GlossID = term.GlossID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }
        /// <summary>
        /// This method queries the glossary tables in the database based on the given foreign key
        /// Query returns the glossary ID of the domain
        /// </summary>
        public int GetGlossaryIDForDom(int domID)
        {
            DataSet dsResult = new DataSet();
            // Returns the GlossID of the first glossary row for the domain, or 0 when that value
            // is NULL.
            string sql = "select GlossID from glossary  where DomID = " + domID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"glossary");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int glossaryID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["glossary"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                glossaryID = u.UseCaseID;
            }
            return glossaryID;
        }
        /// <summary>
        /// This method queries the glossary tables in the database based on the given foreign key
        /// Query returns the glossary ID of the system
        /// </summary>
        public int GetGlossaryIDForSys(int sysID)
        {
            DataSet dsResult = new DataSet();
            // Same lookup keyed on SysID.
            string sql = "select GlossID from glossary  where SysID = " + sysID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"glossary");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int glossaryID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["glossary"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                glossaryID = u.UseCaseID;
            }
            return glossaryID;
        }

        /// <summary>
        /// Same lookup keyed on UCID; the three methods together find the glossary at each of the
        /// three levels.
        /// </summary>
        public int GetGlossaryIDForUC(int ucID)
        {
            DataSet dsResult = new DataSet();
            // The query text contains a double space before where; SQL ignores it.
            string sql = "select GlossID from glossary  where UCID = " + ucID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"glossary");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int glossaryID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["glossary"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                glossaryID = u.UseCaseID;
            }
            return glossaryID;
        }

        /// <summary>
        /// Query returns a data set of all terms that belong to one glossary
        /// </summary>
        public System.Data.DataSet GetAllTermsWithinGlossaryDS(int domID)
        {
            DataSet dsResult = new DataSet();
            // Only terms whose glossary belongs to the domain; the other overload widens this to
            // system and use case glossaries.
            string sql = "SELECT term.* FROM term,glossary WHERE term.GlossID = glossary.GlossID and glossary.DomID = " + domID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"term");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data set of all terms that belong to one glossary
        /// </summary>
        public System.Data.DataSet GetAllTermsWithinGlossaryDS(int domID, int sysID, int ucID)
        {
            DataSet dsResult = new DataSet();
            // The OR conditions take terms from any of the three scopes, so domID 1, sysID 2 and
            // ucID 3 return the terms of all three glossaries together. A scope with no glossary
            // simply contributes no rows.
            string sql = "SELECT term.* FROM term,glossary WHERE term.GlossID = glossary.GlossID and (glossary.DomID = " + domID + " or glossary.SysID = " + sysID + " or glossary.UCID = " + ucID + ")";
            try
            {
                dsResult = objData.SelectSqlData(sql,"term");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data reader of all terms under a domain
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllTermNamesWithinGlossaryDR(int domID)
        {
            OdbcDataReader dataReader;
            // Reader form of the domain-level term query, returning just TermValue.
            string sql = "SELECT term.TermValue FROM term,glossary WHERE term.GlossID = glossary.GlossID and glossary.DomID = " + domID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }


        /// <summary>
        /// Returns the NatLang text of one action, identified by its use case and its ActionID
        /// within that use case.
        /// </summary>
        public String GetSelectAction(int ucid, int acID)
        {
            DataSet dsResult = new DataSet();
            string sql = "select NatLang from action where UCID=" + ucid + " and ActionID=" + acID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"action");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // A null DataSet gives the empty string; otherwise the first row is read, so the
            // action is expected to exist.
            if (dsResult == null) return "";
            else
            {
                ClassComponents.Action act = null;
                act = new ClassComponents.Action();
                DataTable dataTable = dsResult.Tables["action"];
                DataRow[] dataRows = dataTable.Select();
                // Convert.ToString on DBNull returns an empty string, so a NULL NatLang comes back
                // as "".
                act.NatLang = System.Convert.ToString(dataRows[0][0]);
                return act.NatLang;
            }
        }


        /// <summary>
        /// This method queries the requirement and action tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetSelectedActionReqDS(int srid, string des)
        {
            DataSet dsResult = new DataSet();
            // Starts from the requirements chosen for a service request and keeps those that
            // reqwithinaction links to the action text des. Because action is joined only on UCID,
            // each requirement repeats once per action in that use case; DISTINCT collapses the
            // repeats.
            string sql = "SELECT DISTINCT requirements.RequirementID, requirements.RType, requirements.TypeID, requirements.Description, requirements.Source " +
                " from servicerequestwithreq, requirements, reqwithinaction, action " +
                "WHERE servicerequestwithreq.ServiceRequestID = " + srid + " and servicerequestwithreq.RequirementID = requirements.requirementID " +
                " and requirements.requirementID = reqwithinaction.requirementID " +
                " and reqwithinaction.UCID= action.UCID " +
                " and reqwithinaction.NatLang= " + SQLStringVar(des);
           try
            {
                dsResult = objData.SelectSqlData(sql,"requirements");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data set of all actions selected by the service requester
        /// </summary>
        public System.Data.DataSet GetAllSelectedActionDS(int srid)
        {
            DataSet dsResult = new DataSet();
            // Actions selected for a service request, joined through servicerequestwithaction on
            // the AID key and sorted by ActionID.
            string sql = "SELECT action.AID, action.DomainName, action.ActionID, action.NatLang FROM action, servicerequestwithaction WHERE servicerequestwithaction.ServiceRequestID = " +  srid +
                " and servicerequestwithaction.AID = action.AID " + " Order by ActionID" ;
            try
            {
                dsResult = objData.SelectSqlData(sql,"action");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        public System.Data.DataSet GetAllActionDS(int ucid)
        {
            DataSet dsResult = new DataSet();
            // Every action of a use case, sorted by ActionID, so callers see the steps in order.
            string sql = "SELECT AID, DomainName, ActionID, NatLang, UseCaseName, UCID FROM action WHERE UCID = " + ucid + " Order by ActionID";
            try
            {
                dsResult = objData.SelectSqlData(sql,"action");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Turns the actions of a use case into ActionComp entries in ActionID order.
        /// </summary>
        public System.Collections.Generic.List<ActionComp> GetAllActionList(int ucid)
        {
            DataSet dsResult = new DataSet();
            dsResult = GetAllActionDS(ucid);
            System.Collections.Generic.List<ActionComp> actionList = new System.Collections.Generic.List<ActionComp>();
            // "Action" differs in case from the fill name "action"; DataTableCollection falls back
            // to a single case-insensitive match, so the filled table is found.
            DataTable dataTable = dsResult.Tables["Action"];
            foreach (DataRow dr in dataTable.Rows)
            {
                ActionComp a = new ActionComp();
                // ActionComp.ActionID gets the AID key, and ActionInNormalCourseID gets the
                // ActionID step number.
                a.ActionID = System.Convert.ToInt32(dr["AID"]);
                a.ActionInNormalCourseID = System.Convert.ToInt32(dr["ActionID"]);
                a.NatLang = dr["NatLang"].ToString();
                actionList.Add(a);
            }            
            return actionList;
        }

        /// <summary>
        /// Builds one Action object from all the actions of a use case. Each row overwrites the
        /// same object and the rows come sorted by ActionID, so the result describes the action
        /// with the largest ActionID; with no rows it is a new Action as constructed.
        /// </summary>
        public ClassComponents.Action GetAllAction(int ucid)
        {
            DataSet dsResult = new DataSet();
            dsResult = GetAllActionDS(ucid);
            ClassComponents.Action a = null;
            a = new ClassComponents.Action();
            DataTable dataTable = dsResult.Tables["Action"];            
            foreach (DataRow dr in dataTable.Rows)
            {
                a.ActionID = System.Convert.ToInt32(dr["ActionID"]);
                a.DomainName = dr["DomainName"].ToString();
                a.UseCaseName = dr["UseCaseName"].ToString();
                a.NatLang = dr["NatLang"].ToString();
                a.UCID = System.Convert.ToInt32(dr["UCID"]);
            }            
            return a;

        }

        /// <summary>
        /// This method queries the action tables in the database based on the given foreign key
        /// Query returns a action object for building a use case scenario sentence
        /// </summary>
        public ClassComponents.Action GetAction(int id, int ucid)
        {
            DataSet dsResult = new DataSet();
            // id is the ActionID step number and ucid the use case key; together they pick one
            // action.
            string sql = "select * from action where ActionID = " + id + " and UCID=" + ucid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"action");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            ClassComponents.Action a = null;
            a = new ClassComponents.Action();
            DataTable dataTable = dsResult.Tables["action"];
            // If several rows match, the last one read wins; with no rows the new Action is
            // returned unchanged.
            foreach (DataRow dr in dataTable.Rows)
            {
                a.NatLang = dr["NatLang"].ToString();
                a.Actor1 = dr["Actor1"].ToString();
                a.Actor2 = dr["Actor2"].ToString();
                a.ActionName = dr["ActionName"].ToString();
                a.ActionType = dr["ActionType"].ToString();
                a.ObjectName = dr["ObjectName"].ToString();
                a.UseCaseName = dr["UseCaseName"].ToString();
                // UCID goes through Convert.ToInt32 and so must be non-NULL; the other columns
                // become "" when NULL.
                a.UCID = System.Convert.ToInt32(dr["UCID"]);
            }
            
            return a;

        }

        /// <summary>
        /// This method queries the action tables in the database
        /// Query returns the maximum ActionID within a use case
        /// </summary>
        public int GetMaxActionID(int ucid)
        {
            DataSet dsResult = new DataSet();
            // Highest step number in one use case: with actions 1 to 6 it returns 6, and a use
            // case with no actions returns 0.
            string sql = "select max(ActionID) from action where UCID = " + ucid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"action");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int actionID = 0;
            ClassComponents.Action a = null;
            a = new ClassComponents.Action();
            // Unlike the UseCase staging used elsewhere, the value is staged in an Action object's
            // ActionID field.
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["action"];
                DataRow[] dataRows = dataTable.Select();
                a.ActionID = System.Convert.ToInt32(dataRows[0][0]);
                actionID = a.ActionID;
            }
            return actionID;
        }

        /// <summary>
        /// This method queries the requirement associated with the action given a domain name and action ID
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetActionReqDS(String domainName, int acID)
        {
            DataSet dsResult = new DataSet();
            // Requirements reached from one action, found by its domain name and ActionID, through
            // the reqwithinaction link on AID.
            string sql = "SELECT requirements.RType, requirements.TypeID, requirements.Description " +
                " from requirements, reqwithinaction, action " +
                "WHERE requirements.requirementID=reqwithinaction.requirementID and " +
                "reqwithinaction.AID=action.AID and " +
                "action.DomainName=" + SQLStringVar(domainName) + " and action.ActionID=" + acID;
            try
            {
                // Uses the one-argument SelectSqlData, so no table name is passed here.
                dsResult = objData.SelectSqlData(sql);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        //Retrieve the requirements of an action based on the description of the action
        public System.Data.DataSet GetActionReqDS(string des)
        {
            DataSet dsResult = new DataSet();
            // Finds requirements by the action text stored in reqwithinaction.NatLang rather than
            // by action ID; DISTINCT removes the repeats caused by joining action on UCID alone.
            string sql = "SELECT DISTINCT requirements.RequirementID, requirements.RType, requirements.TypeID, requirements.Description, requirements.Source " +
                " from requirements, reqwithinaction, action " +
                "WHERE requirements.requirementID=reqwithinaction.requirementID " +
                " and reqwithinaction.UCID= action.UCID " + " and reqwithinaction.NatLang= " + SQLStringVar(des);
            try
            {
                dsResult = objData.SelectSqlData(sql);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        //Retrieve the requirements of an action based on the description of the action
        public System.Collections.Generic.List<Requirement> GetActionReqList(string des, bool functionalReq)
        {
            // Gets every requirement linked to the action text, then splits the rows by RType in
            // memory instead of in SQL.
            DataSet dsResult = new DataSet();
            dsResult = GetActionReqDS(des);
            System.Collections.Generic.List<Requirement> reqList = new System.Collections.Generic.List<Requirement>();
            DataTable dataTable = dsResult.Tables[0];
            foreach (DataRow dr in dataTable.Rows)
            {
                // A Requirement is created for every row, but it is added to the list only if it
                // passes the RType test below.
                Requirement r = new Requirement();
                if (functionalReq == true)
                {
                    // With functionalReq true only rows whose RType is exactly "FR" are kept.
                    if (dr["RType"].ToString().Equals("FR"))
                    {
                        r.ReqID = System.Convert.ToInt32(dr["RequirementID"]);
                        r.RType = dr["RType"].ToString();
                        r.TypeID = System.Convert.ToInt32(dr["TypeID"]);
                        r.Description = dr["Description"].ToString();
                        r.Source = dr["Source"].ToString();
                        reqList.Add(r);
                    }
                }
                else
                {
                    // The non-functional branch keeps every other RType, including the "" that a
                    // NULL RType becomes after ToString.
                    if (!dr["RType"].ToString().Equals("FR"))
                    {
                        r.ReqID = System.Convert.ToInt32(dr["RequirementID"]);
                        r.RType = dr["RType"].ToString();
                        r.TypeID = System.Convert.ToInt32(dr["TypeID"]);
                        r.Description = dr["Description"].ToString();
                        r.Source = dr["Source"].ToString();
                        reqList.Add(r);
                    }
                }
            }
            return reqList;
        }

        /// <summary>
        /// Same result as GetUseCaseName but with a null check in place of the NULL-value check; a
        /// NULL name comes back as "" through Convert.ToString.
        /// </summary>
        public String GetucName(int ucid)
        {
            DataSet dsResult = new DataSet();
            string sql = "select UseCaseName from usecase where UCID=" + ucid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                ClassComponents.Action act = null;
                act = new ClassComponents.Action();
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                act.UseCaseName = System.Convert.ToString(dataRows[0][0]);
                return act.UseCaseName;
            }
            
        }

        /// <summary>
        /// Gets all measurements given requirement type (for wizard page)
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllMeasureNamesDR(String rtype)
        {
            OdbcDataReader dataReader;
            // Distinct characteristics defined in the mfclookup table for one requirement type.
            string sql = "SELECT DISTINCT Characteristic FROM mfclookup where ReqType=" + SQLStringVar(rtype);
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Gets all dimensions given requirement type and measurement (for wizard page)
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllDimensionNamesDR(String rtype, string measure)
        {
            OdbcDataReader dataReader;
            // Distinct dimensions for a requirement type and characteristic pair, both passed as
            // quoted literals.
            string sql = "SELECT DISTINCT Dimension FROM mfclookup WHERE ReqType= " + SQLStringVar(rtype) + " and Characteristic =" + SQLStringVar(measure);
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Returns the characteristic of a stored fit criterion, identified by its unit and
        /// requirement. The result has three cases: "" when the DataSet is null, null when no row
        /// matches, otherwise the first row's value.
        /// </summary>
        public string GetCharName(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Reads Unit and RequirementID from the argument, so mfc must not be null.
            string sql = "SELECT DISTINCT Characteristic FROM mfitcriteria WHERE Unit=" + SQLStringVar(mfc.Unit) + " and RequirementID=" + mfc.RequirementID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                // Returning null here, rather than "", lets callers tell "no matching criterion"
                // apart from "no DataSet".
                if (dataRows.Length < 1) m.Characteristic = null;
                else m.Characteristic = System.Convert.ToString(dataRows[0][0]);
                return m.Characteristic;
            }

        }

        public String GetCharSpec(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Looks up the CharSpecification of a criterion by requirement and characteristic; the
            // first matching row is used.
            string sql = "SELECT CharSpecification FROM mfitcriteria WHERE RequirementID=" + mfc.RequirementID +
                " and Characteristic=" + SQLStringVar(mfc.Characteristic);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                // No matching row gives null, while a null DataSet gives "".
                if (dataRows.Length < 1) m.CharSpecification = null;
                else m.CharSpecification = System.Convert.ToString(dataRows[0][0]);
                return m.CharSpecification;
            }
        }

        public string GetTheDimension(mFitCriteria mfc)
        {
              DataSet dsResult = new DataSet();
            // Same keys as GetCharSpec, returning the Dimension column instead.
            string sql = "SELECT Dimension FROM mfitcriteria WHERE Characteristic=" +SQLStringVar(mfc.Characteristic) +" and RequirementID=" +mfc.RequirementID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                // No matching row gives null.
                if (dataRows.Length < 1) m.Dimension = null;   
                else m.Dimension = System.Convert.ToString(dataRows[0][0]);
                return m.Dimension;
            }
        }

        public string GetUnit(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Reads the mfclookup definition for a characteristic, dimension and requirement type,
            // so mfc needs all three set. An unset field goes through SQLStringVar like any other
            // value.
            string sql = "SELECT Unit FROM mfclookup WHERE Characteristic =" + SQLStringVar(mfc.Characteristic) + " and Dimension=" +SQLStringVar(mfc.Dimension)+ " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                // No matching lookup row gives null; otherwise the first row's unit.
                if (dataRows.Length < 1) m.Unit = null;
                else m.Unit = System.Convert.ToString(dataRows[0][0]);
                return m.Unit;
            }
        }

        public String GetMaxValue(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // MaxValue is wrapped in backticks so MySQL reads it as a column name, not as the
            // keyword MAXVALUE.
            string sql = "SELECT `MaxValue`  FROM mfclookup WHERE Characteristic =" + SQLStringVar(mfc.Characteristic) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                // The value stays text; no numeric conversion is applied.
                if (dataRows.Length < 1) m.MaxValue = null;
                else m.MaxValue = System.Convert.ToString(dataRows[0][0]);
                return m.MaxValue;
            }
        }

        public String GetMinValue(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Same lookup keys as GetMaxValue, reading MinValue, which is used here without
            // backticks.
            string sql = "SELECT MinValue  FROM mfclookup WHERE Characteristic =" + SQLStringVar(mfc.Characteristic) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                if (dataRows.Length < 1) m.MinValue = null;
                else m.MinValue = System.Convert.ToString(dataRows[0][0]);
                return m.MinValue;
            }
        }

        public String GetPeriodOfTime(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Same lookup keys, reading PeriodOfTime as text.
            string sql = "SELECT PeriodOfTime  FROM mfclookup WHERE Characteristic =" + SQLStringVar(mfc.Characteristic) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                if (dataRows.Length < 1) m.PeriodOfTime = null;
                else m.PeriodOfTime = System.Convert.ToString(dataRows[0][0]);
                return m.PeriodOfTime;
            }
        }

        /// <summary>
        /// Same lookup keys with DISTINCT on Description, so repeated definitions collapse to one
        /// row per distinct text.
        /// </summary>
        public String GetTheDes(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            string sql = "SELECT DISTINCT Description  FROM mfclookup WHERE Characteristic =" + SQLStringVar(mfc.Characteristic) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                // The first row is read without a length check, so a matching lookup row is
                // expected.
                m.Description = System.Convert.ToString(dataRows[0][0]);
                return m.Description;
            }
        }

        /// <summary>
        /// This method queries the action Mfcs in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetTheAllMFDS(int rID)
        {
            DataSet dsResult = new DataSet();
            // Lists every fit criterion of a requirement with characteristic, dimension and
            // criteria columns; GetAllMFDS lists the same rows by measure, dimension and level.
            string sql = "SELECT FitCrID, Characteristic, Dimension, Criteria FROM mfitcriteria WHERE RequirementID =" + rID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a mFitCriteria object for the given fit criterion ID
        /// We need mFitCriteria object to create a sentence based on rtype to match
        /// the type of the Mfcs
        /// </summary>
        public ClassComponents.mFitCriteria GetTheMFC(int mfid)
        {
            // Fills a complete mFitCriteria from one stored row, including PUnit, which
            // GetMFCWithSelectedReq does not copy.
            DataSet dsResult = new DataSet();
            string sql = "SELECT mfitcriteria.* FROM mfitcriteria WHERE FitCrID = " + mfid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            mFitCriteria m = null;
            m = new mFitCriteria();
            DataTable dataTable = dsResult.Tables["mfitcriteria"];
            // The FitCrID filter repeats the query condition in memory and the first match is
            // used.
            DataRow[] dataRows = dataTable.Select("FitCrID =" + mfid);
            if (!dataRows[0].IsNull("FitCrID")) m.FitCrID = System.Convert.ToInt32(dataRows[0]["FitCrID"]);
            if (!dataRows[0].IsNull("Characteristic")) m.Characteristic = dataRows[0]["Characteristic"].ToString();
            if (!dataRows[0].IsNull("CharSpecification")) m.CharSpecification = dataRows[0]["CharSpecification"].ToString();
            if (!dataRows[0].IsNull("Dimension")) m.Dimension = dataRows[0]["Dimension"].ToString();
            if (!dataRows[0].IsNull("Description")) m.Description = dataRows[0]["Description"].ToString();
            if (!dataRows[0].IsNull("PeriodOfTime")) m.PeriodOfTime = dataRows[0]["PeriodOfTime"].ToString();
            if (!dataRows[0].IsNull("Unit")) m.Unit = dataRows[0]["Unit"].ToString();
            if (!dataRows[0].IsNull("PUnit")) m.PUnit = dataRows[0]["PUnit"].ToString();
            if (!dataRows[0].IsNull("MaxValue")) m.MaxValue = dataRows[0]["MaxValue"].ToString();
            if (!dataRows[0].IsNull("MinValue")) m.MinValue = dataRows[0]["MinValue"].ToString();
            if (!dataRows[0].IsNull("Test")) m.Test = dataRows[0]["Test"].ToString();
            if (!dataRows[0].IsNull("Context")) m.Context = dataRows[0]["Context"].ToString();
            // RequirementID is guarded by IsNull, so a criterion without a requirement leaves the
            // field at its default.
            if (!dataRows[0].IsNull("RequirementID")) m.RequirementID = System.Convert.ToInt32(dataRows[0]["RequirementID"]);
            return m;
        }

        //Returns a mFitCriteria object for the given requirement
        //We need mFitCriteria object to create a sentence based on rtype to match
        //the type of the Mfcs
        public ClassComponents.mFitCriteria GetMFCWithSelectedReq(int Reqid)
        {
            // Returns the first fit criterion found for a requirement, not all of them;
            // GetTheAllMFDS returns the full set.
            DataSet dsResult = new DataSet();
            string sql = "SELECT mfitcriteria.* FROM mfitcriteria WHERE RequirementID = " + Reqid;
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            mFitCriteria m = null;
            m = new mFitCriteria();
            DataTable dataTable = dsResult.Tables["mfitcriteria"];
            // The in-memory RequirementID filter returns the same rows as the query; the first of
            // them fills the object.
            DataRow[] dataRows = dataTable.Select("RequirementID =" + Reqid);
            if (!dataRows[0].IsNull("FitCrID")) m.FitCrID = System.Convert.ToInt32(dataRows[0]["FitCrID"]);
            if (!dataRows[0].IsNull("Characteristic")) m.Characteristic = dataRows[0]["Characteristic"].ToString();
            if (!dataRows[0].IsNull("CharSpecification")) m.CharSpecification = dataRows[0]["CharSpecification"].ToString();
            if (!dataRows[0].IsNull("Dimension")) m.Dimension = dataRows[0]["Dimension"].ToString();
            if (!dataRows[0].IsNull("Description")) m.Description = dataRows[0]["Description"].ToString();
            if (!dataRows[0].IsNull("PeriodOfTime")) m.PeriodOfTime = dataRows[0]["PeriodOfTime"].ToString();
            if (!dataRows[0].IsNull("Unit")) m.Unit = dataRows[0]["Unit"].ToString();
            if (!dataRows[0].IsNull("MaxValue")) m.MaxValue = dataRows[0]["MaxValue"].ToString();
            if (!dataRows[0].IsNull("MinValue")) m.MinValue = dataRows[0]["MinValue"].ToString();
            if (!dataRows[0].IsNull("Test")) m.Test = dataRows[0]["Test"].ToString();
            if (!dataRows[0].IsNull("Context")) m.Context = dataRows[0]["Context"].ToString();
            if (!dataRows[0].IsNull("RequirementID")) m.RequirementID = System.Convert.ToInt32(dataRows[0]["RequirementID"]);
            return m;
        }

        public System.Data.DataSet GetCharNameFromMFCwithSelectedReqs(int reqID)
        {
            DataSet dsResult = new DataSet();
            // Feeds GetReqCharName; no DISTINCT, so repeats are kept.
            string sql = "SELECT Characteristic from mfitcriteria WHERE RequirementID = " + reqID;
            try 
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        public System.Data.DataSet GetDimensionFromMFCwithSelectedReqs(int reqID, string charName)
        {
            DataSet dsResult = new DataSet();
            // Feeds GetReqDimension, narrowing the criteria of a requirement to one
            // characteristic.
            string sql = "SELECT Dimension from mfitcriteria WHERE RequirementID = " + reqID + 
                " and Characteristic= " + SQLStringVar(charName);
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Picks the criterion of a requirement that has a given characteristic and dimension.
        /// </summary>
        public ClassComponents.mFitCriteria GetMFCWithSelectedReq(int ReqID, string charName, string dimension)
        {
            DataSet dsResult = new DataSet();
            string sql = "SELECT mfitcriteria.* FROM mfitcriteria WHERE Characteristic= " + SQLStringVar(charName) + " and Dimension= " + SQLStringVar(dimension) + " and RequirementID = " + ReqID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            mFitCriteria m = null;
            m = new mFitCriteria();
            DataTable dataTable = dsResult.Tables["mfitcriteria"];
            // Filtering on RequirementID alone is enough here because the SQL already restricted
            // the rows to the characteristic and dimension.
            DataRow[] dataRows = dataTable.Select("RequirementID =" + ReqID);
            if (!dataRows[0].IsNull("FitCrID")) m.FitCrID = System.Convert.ToInt32(dataRows[0]["FitCrID"]);
            if (!dataRows[0].IsNull("Characteristic")) m.Characteristic = dataRows[0]["Characteristic"].ToString();
            if (!dataRows[0].IsNull("CharSpecification")) m.CharSpecification = dataRows[0]["CharSpecification"].ToString();
            if (!dataRows[0].IsNull("Dimension")) m.Dimension = dataRows[0]["Dimension"].ToString();
            if (!dataRows[0].IsNull("Description")) m.Description = dataRows[0]["Description"].ToString();
            if (!dataRows[0].IsNull("PeriodOfTime")) m.PeriodOfTime = dataRows[0]["PeriodOfTime"].ToString();
            if (!dataRows[0].IsNull("Unit")) m.Unit = dataRows[0]["Unit"].ToString();
            if (!dataRows[0].IsNull("MaxValue")) m.MaxValue = dataRows[0]["MaxValue"].ToString();
            if (!dataRows[0].IsNull("MinValue")) m.MinValue = dataRows[0]["MinValue"].ToString();
            if (!dataRows[0].IsNull("Test")) m.Test = dataRows[0]["Test"].ToString();
            if (!dataRows[0].IsNull("Context")) m.Context = dataRows[0]["Context"].ToString();
            if (!dataRows[0].IsNull("RequirementID")) m.RequirementID = System.Convert.ToInt32(dataRows[0]["RequirementID"]);
            return m;
        }

        /// <summary>
        /// This method queries mFitCriteria lookup table given ReqType as a foreign key
        /// Query returns a DataSet for wizard page
        /// </summary>
        public System.Data.DataSet GetMeasure(String rType)
        {
            DataSet dsResult = new DataSet();
            // Distinct Measure values of the lookup table for one requirement type; the
            // characteristic-based methods above read other columns of the same table.
            string sql = "SELECT DISTINCT Measure FROM mfclookup WHERE ReqType=" + SQLStringVar(rType);
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a measurement parameter
        /// </summary>
        public String GetMeasure(int fcID)
        {
            // Returns the Measure of one stored criterion by its FitCrID; the first row is read
            // directly.
            DataSet dsResult = new DataSet();
            string sql = "SELECT Measure FROM mfitcriteria WHERE FitCrID=" + fcID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                // Convert.ToString gives "" for a NULL measure.
                m.Measure = System.Convert.ToString(dataRows[0][0]);
                return m.Measure;
            }
        }

        //Select dimension parameter for a mFitCriteria object
        /// <summary>
        /// Query returns a dimension parameter
        /// </summary>
        public String GetDimension(int fcID, string measure)
        {
            DataSet dsResult = new DataSet();
            // Repeats the measure as a condition next to the FitCrID key, so a mismatched measure
            // finds no row.
            string sql = "SELECT Dimension FROM mfitcriteria WHERE Measure=" + SQLStringVar(measure) + " and FitCrID=" + fcID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                m.Dimension = System.Convert.ToString(dataRows[0][0]);
                return m.Dimension;
            }
        }

        //Select level parameter for a mFitCriteria object
        /// <summary>
        /// Query returns a level parameter
        /// </summary>
        public String GetLevel(int fcID, string measure, string dimension)
        {
            DataSet dsResult = new DataSet();
            // Reads the Level column for a criterion checked against its measure and dimension.
            string sql = "SELECT Level FROM mfitcriteria WHERE Measure=" + SQLStringVar(measure) + " and Dimension=" + SQLStringVar(dimension) + " and FitCrID=" + fcID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                m.Level = System.Convert.ToString(dataRows[0][0]);
                return m.Level;
            }
        }

        
        //Retrieve out the values of dimension depends on 
        //the request type and it measurement
        /// <summary>
        /// This method queries mFitCriteria lookup table given ReqType as a foreign key
        /// Query returns a DataSet for wizard page
        /// </summary>
        public System.Data.DataSet GetDimension(String rtype, String measure)
        {
            DataSet dsResult = new DataSet();
            // Distinct dimensions defined for a requirement type and measure.
            string sql = "SELECT DISTINCT Dimension FROM mfclookup WHERE ReqType=" + SQLStringVar(rtype) + " and Measure=" + SQLStringVar(measure);
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        //Retrieve out the values of level depends on 
        //the request type, it measurement and its dimension
        /// <summary>
        /// This method queries mFitCriteria lookup table given ReqType, Measure and Dimension
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetLevel(String rtype, String measure, String dimension)
        {
            DataSet dsResult = new DataSet();
            // Levels defined for a requirement type, measure and dimension; no DISTINCT, so
            // repeated definitions appear more than once.
            string sql = "SELECT Level FROM mfclookup WHERE ReqType=" + SQLStringVar(rtype) + " and Measure= " + SQLStringVar(measure) + " and Dimension=" + SQLStringVar(dimension);
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a operator parameter
        /// </summary>
        public String GetOperator(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Lookup keyed on the four fields Measure, Dimension, Level and ReqType of mfc, so all
            // four must be set for a match.
            string sql = "SELECT Operator  FROM mfclookup WHERE Measure =" + SQLStringVar(mfc.Measure) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and Level=" + SQLStringVar(mfc.Level) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                m.Operator = System.Convert.ToString(dataRows[0][0]);
                return m.Operator;
            }
        }

        /// <summary>
        /// Query returns a threshold parameter
        /// </summary>
        public int GetThreshold(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Same four-field lookup for ComplThreshold.
            string sql = "SELECT ComplThreshold  FROM mfclookup WHERE Measure =" + SQLStringVar(mfc.Measure) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and Level=" + SQLStringVar(mfc.Level) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // A null DataSet gives 0 here, where the text lookups give "".
            if (dsResult == null) return 0;
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                // Converted with Convert.ToInt16, so the stored threshold must be between -32768
                // and 32767 and non-NULL; the short is widened to int on return.
                m.ComplThreshold = System.Convert.ToInt16(dataRows[0][0]);
                return m.ComplThreshold;
            }
        }

        /// <summary>
        /// Query returns a scale parameter
        /// </summary>
        public String GetScale(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Same four-field lookup, reading Scale as text.
            string sql = "SELECT Scale  FROM mfclookup WHERE Measure =" + SQLStringVar(mfc.Measure) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and Level=" + SQLStringVar(mfc.Level) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                m.Scale = System.Convert.ToString(dataRows[0][0]);
                return m.Scale;
            }
        }

        /// <summary>
        /// Query returns a subdescription parameter
        /// </summary>
        public String GetDes(mFitCriteria mfc)
        {
            DataSet dsResult = new DataSet();
            // Same four-field lookup with DISTINCT on Description.
            string sql = "SELECT DISTINCT Description  FROM mfclookup WHERE Measure =" + SQLStringVar(mfc.Measure) + " and Dimension=" + SQLStringVar(mfc.Dimension) + " and Level=" + SQLStringVar(mfc.Level) + " and ReqType=" + SQLStringVar(mfc.ReqType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfclookup");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfclookup"];
                DataRow[] dataRows = dataTable.Select();
                m.Description = System.Convert.ToString(dataRows[0][0]);
                return m.Description;
            }
        }

        /// <summary>
        /// This method queries the actionMFC tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetAllMFDS(int rID)
        {
            DataSet dsResult = new DataSet();
            // Lists the criteria of a requirement by measure, dimension and level.
            string sql = "SELECT FitCrID, Measure, Dimension, Level, Criteria FROM mfitcriteria WHERE RequirementID =" + rID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns the maximum fit criterion ID
        /// </summary>
        public int GetMaxFitCrID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum FitCrID across all requirements.
            string sql = "select max(FitCrID) from mfitcriteria ";
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // Both a null DataSet and a NULL maximum give 0, so an empty criteria table reports 0.
            if (dsResult == null) return 0;
            else
            {
                mFitCriteria m = null;
                m = new mFitCriteria();
                DataTable dataTable = dsResult.Tables["mfitcriteria"];
                DataRow[] dataRows = dataTable.Select();
                if (dataRows[0].IsNull(0)) return 0;
                m.FitCrID = System.Convert.ToInt32(dataRows[0][0]);
                return m.FitCrID;
            }

        }

        //Returns a mFitCriteria object for the given fit criterion ID
        //We need mFitCriteria object to create a sentence based on rtype to match
        //the type of the Mfcs
        /// <summary>
        /// Query returns a mFitCriteria object
        /// </summary>
        public ClassComponents.mFitCriteria GetMFC(int mfid)
        {
            // Fills the measure-based fields of a criterion (Measure, Level, ComplThreshold,
            // Scale, Operator); GetTheMFC fills the characteristic-based ones instead.
            DataSet dsResult = new DataSet();
            string sql = "SELECT mfitcriteria.* FROM mfitcriteria WHERE FitCrID = " + mfid;
            try
            {
                dsResult = objData.SelectSqlData(sql,"mfitcriteria");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            mFitCriteria m = null;
            m = new mFitCriteria();
            DataTable dataTable = dsResult.Tables["mfitcriteria"];
            // First row matching the FitCrID; the criterion is expected to exist.
            DataRow[] dataRows = dataTable.Select("FitCrID =" + mfid);
            if (!dataRows[0].IsNull("FitCrID")) m.FitCrID = System.Convert.ToInt32(dataRows[0]["FitCrID"]);
            if (!dataRows[0].IsNull("Measure")) m.Measure = dataRows[0]["Measure"].ToString();
            if (!dataRows[0].IsNull("Dimension")) m.Dimension = dataRows[0]["Dimension"].ToString();
            if (!dataRows[0].IsNull("Level")) m.Level = dataRows[0]["Level"].ToString();
            if (!dataRows[0].IsNull("Description")) m.Description = dataRows[0]["Description"].ToString();
            // ComplThreshold is converted only when not NULL and must fit in a short.
            if (!dataRows[0].IsNull("ComplThreshold")) m.ComplThreshold = System.Convert.ToInt16(dataRows[0]["ComplThreshold"]);
            if (!dataRows[0].IsNull("Scale")) m.Scale = dataRows[0]["Scale"].ToString();
            if (!dataRows[0].IsNull("Operator")) m.Operator = dataRows[0]["Operator"].ToString();
            if (!dataRows[0].IsNull("Test")) m.Test = dataRows[0]["Test"].ToString();
            if (!dataRows[0].IsNull("Context")) m.Context = dataRows[0]["Context"].ToString();
            if (!dataRows[0].IsNull("RequirementID")) m.RequirementID = System.Convert.ToInt32(dataRows[0]["RequirementID"]);
            return m;
        }

        /// <summary>
        /// Query returns a data reader of levels
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllLevelNamesDR(string rtype, string measure, string dimension)
        {
            OdbcDataReader dataReader;
            // Reader form of GetLevel(string, string, string); the caller must close it.
            string sql = "SELECT Level FROM mfclookup WHERE ReqType= " + SQLStringVar(rtype) + " and Measure =" + SQLStringVar(measure) + " and Dimension=" + SQLStringVar(dimension);
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the service request links in the database based on the given foreign keys
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetNFReqsWithSelectedService(long serviceID, int serReqID)
        {
            DataSet dsResult = new DataSet();
            // Reads the link rows for one service and one service request; serviceID is a long,
            // concatenated as a number.
            string sql = "SELECT RTypeID, Characteristic, Metric, charValue, QoSValue, Satisfaction from servicereqlink WHERE ServiceID = " + serviceID + " and ServiceRequestID= " + serReqID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the requirements tables in the database based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetSelectedRequirementsForServiceRequestDS(int serviceRequestID)
        {
            DataSet dsResult = new DataSet();
            // All requirements selected for a service request, whatever their RType.
            string sql = "SELECT requirements.* from requirements,servicerequestwithreq WHERE servicerequestwithreq.ServiceRequestID = " + serviceRequestID +
                " and requirements.RequirementID = servicerequestwithreq.RequirementID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the service request table in the database
        /// Query returns the maximum ServiceRequestID in the table
        /// </summary>
        public int GetMaxServiceRequestID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum ServiceRequestID, or 0 when there are no service requests.
            string sql = "select max(ServiceRequestID) from servicerequest";
            try
            {
                dsResult = objData.SelectSqlData(sql,"servicerequest");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int ucID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["servicerequest"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                ucID = u.UseCaseID;
            }
            return ucID;
        }

        /// <summary>
        /// Query returns the file reference of the service request
        /// </summary>
        public string GetFileRefFromServiceRequest(int servRequestID)
        {
            DataSet dsResult = new DataSet();
            // Reads the FileRef text of a service request; a NULL FileRef gives "".
            string sql = "select FileRef from servicerequest where ServiceRequestID = " + servRequestID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"servicerequest");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            string fileRef = "";
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["servicerequest"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseName = dataRows[0][0].ToString();
                fileRef = u.UseCaseName;
            }
            return fileRef;
        }

        /// <summary>
        /// This method queries the requirements of a service request
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRequirementWithinServiceRequest(int serviceRequestID)
        {
            OdbcDataReader dataReader;
            // Raw link rows between one service request and its requirements; the caller owns and
            // closes the reader.
            string sql = "SELECT * FROM servicerequestwithreq where ServiceRequestID =" + serviceRequestID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the actions of a service request
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllActionsWithinServiceRequest(int serviceRequestID)
        {
            OdbcDataReader dataReader;
            // Raw link rows between one service request and its selected actions.
            string sql = "SELECT * FROM servicerequestwithaction where ServiceRequestID =" + serviceRequestID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the query table in the database
        /// Query returns the maximum QueryID in the table
        /// </summary>
        public int GetMaxQueryID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum QueryID, or 0 for an empty query table.
            string sql = "select max(QueryID) from query";
            try
            {
                dsResult = objData.SelectSqlData(sql,"query");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int queryID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["query"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                queryID = u.UseCaseID;
            }
            return queryID;
        }

        /// <summary>
        /// This method queries the requirements of a query
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRequirementWithinQuery(int queryID)
        {
            OdbcDataReader dataReader;
            // Raw link rows between one query and its requirements.
            string sql = "SELECT * FROM querywithreq where QueryID =" + queryID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the use case of a query in the database
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetPreUnstructuredQuery(int ucID, int queryID)
        {
            DataSet dsResult = new DataSet();
            // Returns the use case's name, precis, problem statement and assumptions only when the
            // query with queryID points at that same UCID; otherwise the join yields no rows.
            string sql = "SELECT usecase.UseCaseName, usecase.Precis, usecase.ProblemStmt, usecase.Assumptions" +
                " from query, usecase " +
                "WHERE usecase.UCID = " + ucID + " and usecase.UCID = query.UCID and query.QueryID = " + queryID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the Query tables in the database
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetQueries(string owner, DateTime startDate, DateTime endDate)
        {
            DataSet dsResult = new DataSet();
            // Both date bounds are inclusive and are compared as yyyy-MM-dd HH:mm:ss literals
            // built by DateTimeToMySQLDateTime. AND binds tighter than OR, so a query row matches
            // either the use case of its service request or, when the request's SysID is not '',
            // the usecase row with UCID 0. Newest queries come first.
            string sql = "SELECT query.*, usecase.UseCaseName from query, servicerequest, usecase WHERE query.Owner = " + SQLStringVar(owner) +
                " and query.Date >= " + SQLStringVar(DateTimeToMySQLDateTime(startDate)) +
                " and query.Date <= " + SQLStringVar(DateTimeToMySQLDateTime(endDate)) +
                " and query.ServiceRequestID = servicerequest.ServiceRequestID and (servicerequest.UCID = usecase.UCID or (servicerequest.SysID <> '') and usecase.UCID = 0) order by query.Date DESC";
            try
            {
                dsResult = objData.SelectSqlData(sql,"query");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the unstructured query component table in the database
        /// Query returns the maximum UnstructQID in the table
        /// </summary>
        public int GetMaxUnstructQueryID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum UnstructQID, or 0 when the table is empty.
            string sql = "select max(UnstructQID) from unstructquerycomponent";
            try
            {
                dsResult = objData.SelectSqlData(sql,"unstructquerycomponent");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int uqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["unstructquerycomponent"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                uqID = u.UseCaseID;
            }
            return uqID;
        }

        /// <summary>
        /// Query returns the service request ID of the query
        /// </summary>
        public int GetServiceRequestIDForQuery(int queryID)
        {
            DataSet dsResult = new DataSet();
            // Reads the ServiceRequestID stored on a query; a NULL value gives 0.
            string sql = "select ServiceRequestID from query where QueryID = " + queryID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"query");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int uqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["query"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                uqID = u.UseCaseID;
            }
            return uqID;
        }

        /// <summary>
        /// This method queries the functional component table in the database
        /// Query returns the maximum FCID in the table
        /// </summary>
        public int GetMaxFunctionalQueryID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum FCID in functionalcomponent, or 0 when it is empty.
            string sql = "select max(FCID) from functionalcomponent";
            try
            {
                dsResult = objData.SelectSqlData(sql,"functionalcomponent");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int uqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["functionalcomponent"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                uqID = u.UseCaseID;
            }
            return uqID;
        }
        
        /// <summary>
        /// This method queries the QoS constraint table in the database
        /// Query returns the maximum QoSID in the table
        /// </summary>
        public int GetMaxNonFunctionalQueryID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum QoSID in qosconstraint, or 0 when it is empty.
            string sql = "select max(QoSID) from qosconstraint";
            try
            {
                dsResult = objData.SelectSqlData(sql,"qosconstraint");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int uqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["qosconstraint"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                uqID = u.UseCaseID;
            }
            return uqID;
        }

        /// <summary>
        /// This method queries the requirements of a service request
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetReqTypeFromServiceRequestWithReq(int serviceRequestID)
        {
            OdbcDataReader dataReader;
            // Full requirement rows for the requirements selected by a service request, read
            // through the servicerequestwithreq link; the caller closes the reader.
            string sql = "select requirements.* from requirements, servicerequestwithreq where servicerequestwithreq.ServiceRequestID = " + serviceRequestID +
                " and servicerequestwithreq.RequirementID = requirements.RequirementID";
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the service spec table in the database
        /// Query returns the maximum ServiceSpecID in the table
        /// </summary>
        public int GetMaxServiceSpecID()
        {
            DataSet dsResult = new DataSet();
            // Table-wide maximum ServiceSpecID, or 0 when servicespec is empty.
            string sql = "select max(ServiceSpecID) from servicespec";
            try
            {
                dsResult = objData.SelectSqlData(sql,"servicespec");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int uqID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["servicespec"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                uqID = u.UseCaseID;
            }
            return uqID;
        }

        /// <summary>
        /// Query returns the UCID of the use case
        /// </summary>
        public int GetServiceSpecID(string domainName, int useCaseID)
        {
            DataSet dsResult = new DataSet();
            // Returns the UCID of the use case whose domain name and per-domain UseCaseID match;
            // it reads only the usecase table.
            string sql = "select UCID from usecase where DomainName = " + SQLStringVar(domainName) +
                " and UseCaseID = " + useCaseID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"usecase");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int ucid = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["usecase"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                ucid = u.UseCaseID;
            }
            return ucid;
        }
        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRegistryTypesDR()
        {
            OdbcDataReader dataReader;
            // Only the RegistryType column of every registry row.
            string sql = "SELECT registry.RegistryType FROM registry";
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a data reader
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRegPropertyNamesDR(int regID)
        {
            OdbcDataReader dataReader;
            // Property names of one registry, selected by RegistryID.
            string sql = "SELECT registryproperty.PropertyName FROM registryproperty WHERE RegistryID =" + regID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// Query returns a table of data based on the regPropID
        /// </summary>
        public System.Data.Odbc.OdbcDataReader GetAllRegPropertyValuesDR(int regPropertyID)
        {
            OdbcDataReader dataReader;
            // Property values for one PropertyID.
            string sql = "SELECT registryproperty.PropertyValue FROM registryproperty WHERE PropertyID =" + regPropertyID;
            OdbcCommand dataCommand = new OdbcCommand(sql, objData.OpenDataSource());
            dataReader = dataCommand.ExecuteReader();
            return dataReader;
        }

        /// <summary>
        /// This method queries the registry table
        /// Query returns a DataSet with all registry types
        /// </summary>
        public System.Data.DataSet GetAllRegistriesDS()
        {
            DataSet dsResult = new DataSet();
            // Every registry row with all columns, filled under "registry".
            string sql = "SELECT * FROM registry";
            try
            {
                dsResult = objData.SelectSqlData(sql,"registry");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// This method queries the registry properties based on the given foreign key
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetRegPropertiesDS(int regID)
        {
            DataSet dsResult = new DataSet();
            // Cleared so that a failing fill returns null here, unlike most DataSet methods, which
            // return an empty DataSet.
            dsResult = null;
            string sql = "SELECT *  from registryproperty WHERE RegistryID =" + regID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "registryproperty");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Maps the properties of a registry into RegistryPropertyComp entries. The result is null
        /// when SelectSqlData returns null, and otherwise the entries added before any exception.
        /// </summary>
        public System.Collections.Generic.List<RegistryPropertyComp> GetRegProperties(int regID)
        {
            System.Collections.Generic.List<RegistryPropertyComp> regPropertyList = new System.Collections.Generic.List<RegistryPropertyComp>();
            
            DataSet dsResult = new DataSet();
            dsResult = null;
            string sql = "SELECT *  from registryproperty WHERE RegistryID =" + regID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "registryproperty");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["registryproperty"];
                    // Re-applies the RegistryID condition in memory; the rows are those returned
                    // by the query.
                    DataRow[] dataRows = dataTable.Select("RegistryID =" + regID);
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        RegistryPropertyComp r = new RegistryPropertyComp();
                        // PropertyID must be non-NULL for Convert.ToInt32; name and value become
                        // "" when NULL.
                        r.PropertyID = System.Convert.ToInt32(dataRows[i]["PropertyID"]);
                        r.PropertyName = dataRows[i]["PropertyName"].ToString();
                        r.PropertyValue = dataRows[i]["PropertyValue"].ToString();
                        regPropertyList.Add(r);
                    }
                }
                else regPropertyList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return regPropertyList;            
        }

        /// <summary>
        /// Query returns the registry ID for the given registry type
        /// </summary>
        public int GetRegistryID(string regType)
        {
            DataSet dsResult = new DataSet();
            // Resolves a registry type name to its RegistryID, or 0 when the value is NULL.
            string sql = "select RegistryID from registry where RegistryType = " + SQLStringVar(regType);
            try
            {
                dsResult = objData.SelectSqlData(sql,"registry");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int RegistryID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["registry"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                RegistryID = u.UseCaseID;
            }
            return RegistryID;
        }

        /// <summary>
        /// Reverse of GetRegistryID: the RegistryType text for a RegistryID, with "" for a null
        /// DataSet.
        /// </summary>
        public string GetRegistryType(int regID)
        {
            DataSet dsResult = new DataSet();
            string sql = "select RegistryType from registry where RegistryID =" + regID;
            try
            {
                dsResult = objData.SelectSqlData(sql,"registry");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            if (dsResult == null) return "";
            else
            {
                ClassComponents.Action act = null;
                act = new ClassComponents.Action();
                DataTable dataTable = dsResult.Tables["registry"];
                DataRow[] dataRows = dataTable.Select();
                // The type name is staged in the NatLang field of a scratch Action object.
                act.NatLang = System.Convert.ToString(dataRows[0][0]);
                return act.NatLang;
            }
        }

        /// <summary>
        /// Looks up a property by name alone, not scoped to a registry, so when several registries
        /// share a property name the first row read decides the ID.
        /// </summary>
        public int GetRegPropertyID(string regPropertyName)
        {
            DataSet dsResult = new DataSet();
            string sql = "select PropertyID from registryproperty where PropertyName = " + SQLStringVar(regPropertyName);
            try
            {
                dsResult = objData.SelectSqlData(sql,"registryproperty");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            int regPropID = 0;
            UseCase u = null;
            u = new UseCase();
            if (!dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["registryproperty"];
                DataRow[] dataRows = dataTable.Select();
                u.UseCaseID = System.Convert.ToInt32(dataRows[0][0]);
                regPropID = u.UseCaseID;
            }
            return regPropID;
        }

        /// <summary>
        /// This method queries the service request links in the database based on the given foreign keys
        /// Query returns a DataSet
        /// </summary>
        public System.Data.DataSet GetServicesWithSelectedNFR(int reqID, int serReqID)
        {
            DataSet dsResult = new DataSet();
            // Reverse view of GetNFReqsWithSelectedService: for one requirement and service
            // request, the services linked to it with their QoS figures.
            string sql = "SELECT ServiceID, ServiceName, Characteristic, Metric, charValue, QoSValue, Satisfaction from servicereqlink WHERE RequirementID = " + reqID + " and ServiceRequestID= " + serReqID;
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }

        /// <summary>
        /// Query returns a data set of all services match with a query
        /// </summary>
        public System.Data.DataSet GetAllServicesMatchWithQuery(int queryID)
        {
            DataSet dsResult = new DataSet();
            // Service specifications matched to a query through the querymatchwithss link table.
            string sql = "SELECT servicespec.* from servicespec,querymatchwithss WHERE querymatchwithss.QueryID = " + queryID +
                " and servicespec.ServiceSpecID = querymatchwithss.ServiceSpecID";
            try
            {
                dsResult = objData.SelectSqlData(sql, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return dsResult;
        }



        /// <summary>
        /// Function returns domain info given a userID.
        /// </summary>
        public System.Collections.Generic.List<DomainComp> GetDomainsLinkedToUser(string userID)
        {
            // Maps the user's domain links into DomainComp entries; null when SelectSqlData
            // returns null, and the entries added so far if an exception occurs.
            System.Collections.Generic.List<DomainComp> domainList = new System.Collections.Generic.List<DomainComp>();

            DataSet dsResult = new DataSet();
            dsResult = null;
            // The user ID is passed as text, quoted by SQLStringVar.
            string sql = "SELECT userindomain.* from userindomain WHERE UserID =" + SQLStringVar(userID);
            try
            {
                dsResult = objData.SelectSqlData(sql, "userindomain");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["userindomain"];
                    // The in-memory filter quotes the ID with FilterStringVar, which skips
                    // backslash doubling because DataTable.Select does not go through the SQL
                    // parser.
                    DataRow[] dataRows = dataTable.Select("UserID =" + FilterStringVar(userID));
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        DomainComp r = new DomainComp();
                        // DomID must be non-NULL; DomName is read from the link row itself, so the
                        // link table must carry that column.
                        r.DomainID = System.Convert.ToInt32(dataRows[i]["DomID"]);
                        r.DomainName = dataRows[i]["DomName"].ToString();
                        domainList.Add(r);
                    }
                }
                else domainList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return domainList;
        }

        /// <summary>
        /// Function returns system info given a userID and domID.
        /// </summary>
        public System.Collections.Generic.List<SystemComp> GetSystemsLinkedToUser(string userID, int domID)
        {
            System.Collections.Generic.List<SystemComp> systemList = new System.Collections.Generic.List<SystemComp>();

            DataSet dsResult = new DataSet();
            dsResult = null;
            // Both conditions run once in SQL and again in memory, with the domain as a number and
            // the user as quoted text.
            string sql = "SELECT userinsystem.* from userinsystem WHERE DomID =" + domID + " and UserID =" + SQLStringVar(userID);
            try
            {
                dsResult = objData.SelectSqlData(sql, "userinsystem");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["userinsystem"];
                    DataRow[] dataRows = dataTable.Select("DomID =" + domID + " and UserID =" + FilterStringVar(userID));
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        SystemComp s = new SystemComp();
                        // SystemID and SystemName come from the userinsystem link row, not from
                        // the system table.
                        s.SystemID = System.Convert.ToInt32(dataRows[i]["SysID"]);
                        s.SystemName = dataRows[i]["SysName"].ToString();
                        systemList.Add(s);
                    }
                }
                else systemList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return systemList;
        }

        /// <summary>
        /// Function returns usecase info given a userID and sysID.
        /// </summary>
        public System.Collections.Generic.List<UseCaseComp> GetUsecasesLinkedToUser(string userID, int sysID)
        {
            System.Collections.Generic.List<UseCaseComp> useCaseList = new System.Collections.Generic.List<UseCaseComp>();

            DataSet dsResult = new DataSet();
            dsResult = null;
            // Same pattern for use cases: link rows for one user within one system.
            string sql = "SELECT userinusecase.* from userinusecase WHERE SysID =" + sysID + " and UserID =" + SQLStringVar(userID);
            try
            {
                dsResult = objData.SelectSqlData(sql, "userinusecase");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["userinusecase"];
                    DataRow[] dataRows = dataTable.Select("SysID =" + sysID + " and UserID =" + FilterStringVar(userID));
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        UseCaseComp u = new UseCaseComp();
                        // UseCaseID receives the table-wide UCID from the link row.
                        u.UseCaseID = System.Convert.ToInt32(dataRows[i]["UCID"]);
                        u.UseCaseName = dataRows[i]["UseCaseName"].ToString();
                        useCaseList.Add(u);
                    }
                }
                else useCaseList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return useCaseList;
        }


        /// <summary>
        /// Function returns the user IDs linked to a project manager.
        /// </summary>
        public System.Collections.Generic.List<object> GetUsersLinkedToProjectManager(object projectManagerID)
        {
            // Collects the raw UserID values linked to a manager; each is boxed as the provider
            // returned it, with no conversion.
            System.Collections.Generic.List<object> userList = new System.Collections.Generic.List<object>();

            DataSet dsResult = new DataSet();
            dsResult = null;
            string sql = "SELECT userlinkedtoprojectmanager.* from userlinkedtoprojectmanager WHERE ProjectManagerID =" + SQLStringVar(projectManagerID.ToString());
            try
            {
                dsResult = objData.SelectSqlData(sql, "userlinkedtoprojectmanager");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["userlinkedtoprojectmanager"];
                    // The in-memory filter uses the manager ID's ToString() text, quoted for
                    // DataTable.Select.
                    DataRow[] dataRows = dataTable.Select("ProjectManagerID =" + FilterStringVar(projectManagerID.ToString()));
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        object u;
                        u = dataRows[i]["UserID"];
                        userList.Add(u);
                    }
                }
                else userList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return userList;
        }
        
        /// <summary>
        /// Function returns the project manager IDs linked to a user.
        /// </summary>
        public System.Collections.Generic.List<object> GetProjectManagersLinkedToUser(object userID)
        {
            // Reverse direction of GetUsersLinkedToProjectManager: the ProjectManagerID values
            // linked to one user.
            System.Collections.Generic.List<object> projectManagerList = new System.Collections.Generic.List<object>();

            DataSet dsResult = new DataSet();
            dsResult = null;
            string sql = "SELECT userlinkedtoprojectmanager.* from userlinkedtoprojectmanager WHERE UserID =" + SQLStringVar(userID.ToString());
            try
            {
                dsResult = objData.SelectSqlData(sql, "userlinkedtoprojectmanager");
                if (dsResult != null)
                {
                    DataTable dataTable = dsResult.Tables["userlinkedtoprojectmanager"];
                    DataRow[] dataRows = dataTable.Select("UserID =" + FilterStringVar(userID.ToString()));
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        object u;
                        u = dataRows[i]["ProjectManagerID"];
                        projectManagerList.Add(u);
                    }
                }
                else projectManagerList = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return projectManagerList;
        }

        /// <summary>
        /// Function returns user ID given a userName.
        /// </summary>
        public object GetUserID(string userName)
        {
            // Queries the users table, keyed by a PKID column, which is a different table from the
            // user table read by GetUser.
            DataSet dsResult = new DataSet();
            string sql = "SELECT users.* from users WHERE Username = " + SQLStringVar(userName);
            try
            {
                dsResult = objData.SelectSqlData(sql, "users");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // Stays null when no user has the given name, so null means "not found".
            object id = null;
            // Count is tested before the row is read, and the first column must be non-NULL for
            // the ID to be read.
            if (dsResult.Tables[0].Rows.Count > 0 && !dsResult.Tables[0].Rows[0].IsNull(0))
            {
                DataTable dataTable = dsResult.Tables["users"];
                // Rows are filtered again in memory on Username, using the FilterStringVar
                // quoting, and the first match supplies the ID.
                DataRow[] dataRows = dataTable.Select("Username = " + FilterStringVar(userName));
                // The PKID value is returned as the provider's boxed object; callers convert it to
                // the type they need.
                id = dataRows[0]["PKID"];
            }
            return id;
        }

    }

}
