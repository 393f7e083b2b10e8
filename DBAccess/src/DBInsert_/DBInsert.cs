/*
 * Writes rows into a relational database for requirements, use cases, actors, domains, systems,
 * glossaries, service requests, queries, match ratings and user links. Each public method builds
 * one INSERT statement and passes it to the CDataService that every constructor creates from a
 * connection name. Each method reports the outcome as a string: empty on success, or the
 * exception's full text on failure, which is also printed to the console. Most text values are
 * embedded through the two private quoting helpers. The user-link methods instead send ?
 * placeholders with a matching array of values. Methods share only the data service, so this class
 * imposes no order on their calls.
 */
using System;
using System.Data;
using System.ComponentModel;
using ClassComponents;
using DataService_;
using NLP;
using CDataService = DataService_.CDataService;
using System.Collections.Generic;
using System.Collections;


namespace DBInsert_ {
    /// <summary>
    /// Summary description for DBInsert.
    /// </summary>
    public class DBInsert : System.ComponentModel.Component {

        // Declare class variables
        private DataService_.CDataService objData;
        /// <summary>
        /// Connection name given to the constructor; it is only used there, to build objData, the
        /// data service through which every insert in this class runs.
        /// </summary>
        private string dbConnection;

        /// <summary>
        /// Child container created by InitializeComponent and disposed in Dispose; every
        /// constructor calls InitializeComponent, so it is set once construction finishes.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Public static, so a single value is shared by every DBInsert instance and by any code
        /// that assigns it; it starts as false.
        /// </summary>
        public static bool NoNewRules = false;
        /// <summary>
        /// Same sharing as NoNewRules: one value for the whole process, false until some caller
        /// assigns it.
        /// </summary>
        public static bool NoNewClasses = false;

        /// <summary>
        /// Creates an instance of DBInsert based on an existing container
        /// </summary>
        /// <param name="container">Component container</param>
        public DBInsert(System.ComponentModel.IContainer container, string dbConnection) {
            // Registering with the container ties this component's lifetime to it: disposing the
            // container disposes this instance along with its other components.
            container.Add(this);
            InitializeComponent();
            this.dbConnection = dbConnection;
            // Each instance owns its own CDataService built from the given name; all insert
            // methods call InsertSqlData on this object, so it must exist before any of them run,
            // which the constructor ensures.
            objData = new DataService_.CDataService(this.dbConnection);
        }

        /// <summary>
        /// Creates an instance of DBInsert by establishing a new database connection
        /// </summary>
        public DBInsert(string dbConnection) {
            // Standalone variant with the same setup but no container registration, so the caller
            // is responsible for disposing the instance.
            InitializeComponent();
            this.dbConnection = dbConnection;
            objData = new DataService_.CDataService(this.dbConnection);
        }

        /// <summary>
        /// Creates an instance of DBInsert
        /// </summary>
        public DBInsert() {
            InitializeComponent();
            // With no argument a fixed connection name is used, so every instance built this way
            // points the data service at the same configured target.
            dbConnection = "TelveVex";
            objData = new DataService_.CDataService(dbConnection);
        }

        /// <summary>
        /// Disposes of the component and its components.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // disposing is true when Dispose() is called directly; on the finalizer path it is
            // false and the managed container is left alone, since it may already have been
            // finalized.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The base Component cleanup runs in both cases, after the child container, and
            // removes this component from any container it was sited in.
            base.Dispose(disposing);
        }

        #region Private Functions
        /// <summary>
        /// Creates the empty child container; each constructor calls this before creating the data
        /// service.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        //Turns a string into an SQL string (needs to start and end with ').

        private static string SQLStringVar(string s) {
            // A new StringProc is created on every call, and whatever ReplaceApostropheFromString
            // returns is what ends up between the quotes. How apostrophes and null input are
            // treated therefore depends on that method, not on this one. Callers concatenate the
            // result directly without adding quotes of their own.
            StringProc NLProc = new StringProc();
            string newS = NLProc.ReplaceApostropheFromString(s);
            return "'" + newS + "'";
        }

        /// <summary>
        /// Self-contained quoting: null becomes an empty string and each single quote is doubled,
        /// the standard SQL escape. Example: it's gives 'it''s', and null gives ''.
        /// </summary>
        private static string SQLStringVarLite(string s) {
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }
        #endregion

        #region Functions for DB Insert with Objects
        /// <summary>
        /// Inserts a System Level Requirement that is associated with a particular system
        /// </summary>
        /// <param name="reqID">The ID of the requirement</param>
        /// <param name="req">The Requirement to be associated with the system</param>
        /// <param name="sysID">The ID of the system that this requirement belongs to</param>
        /// <returns>An empty string if successful, the error message if not</returns>
        public string InsertSystemRequirement(int reqID, Requirement req, int sysID) {
            // Starts empty and stays empty unless the database call throws, so the return value
            // doubles as the success flag for the caller.
            string error = "";

            //New insert sql with Requirement ID as passed
            string sql;

            // Values follow the column list one for one. Integers are appended unquoted as decimal
            // text, and each text field goes through SQLStringVar. The sysID argument fills
            // SystemReq, and NOW() lets the database stamp DateCreated. UseCaseID and ScenarioID
            // are not listed, so the row gets the table's value for unlisted columns. Example:
            // reqID 12, TypeID 3 and sysID 4 appear as 12, 3 and 4 in the first, fifth and
            // last-but-one values.
            sql = "insert into requirements (RequirementID, DomainName, RType, Owner, TypeID, Description, Source, " +
                "Rational, Stability, Satisfaction, Dissatisfaction, SupportMaterial, SystemReq, DateCreated) values (" +
                reqID + ", " + SQLStringVar(req.DomainName) + ", " + SQLStringVar(req.RType) + ", " + SQLStringVar(req.Owner) +
                ", " + req.TypeID + ", " + SQLStringVar(req.Description) + ", " + SQLStringVar(req.Source) + ", " + SQLStringVar(req.Rational) +
                ", " + SQLStringVar(req.Stability) + ", " + SQLStringVar(req.Satisfaction) + ", " + SQLStringVar(req.Dissatisfaction) +
                ", " + SQLStringVar(req.SupportMaterial) + ", " + sysID + ",  NOW() )";


            // Only the database call sits inside try; the statement is built before it. A null req
            // therefore raises NullReferenceException straight to the caller rather than coming
            // back as an error string. Every insert method in this class splits building and
            // sending the same way.
            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                // Any exception from the data service is caught here, written to the console and
                // turned into the return value. Nothing is rethrown, so callers must test the
                // string for emptiness to detect failure.
                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            // An empty string means the statement ran without an exception. Otherwise the text is
            // the exception's ToString output: type, message and stack trace.
            return error;

        }

        /// <summary>
        /// Inserts a requirement that is in a Use Case
        /// </summary>
        /// <param name="reqID">ID of the requirement</param>
        /// <param name="req">The Requirement to be associated with the Use Case</param>
        /// <returns></returns>
        public string InsertRequirementUseCase(int reqID, Requirement req) {
            string error = "";
            //New insert sql with Requirement ID as passed
            string sql;
            // Unlike InsertSystemRequirement, this also writes UseCaseID and ScenarioID from the
            // Requirement, and SystemReq comes from req.SystemID rather than a separate argument.
            // Example: a requirement with UseCaseID 5, ScenarioID 2 and SystemID 4 puts 5 and 2
            // right after the domain name and 4 just before NOW().
            sql = "insert into requirements (RequirementID, DomainName, UseCaseID, ScenarioID, RType, Owner, TypeID, Description, Source, " +
                "Rational, Stability, Satisfaction, Dissatisfaction, SupportMaterial, SystemReq, DateCreated) values (" +
                reqID + ", " + SQLStringVar(req.DomainName) + ", " + req.UseCaseID + ", " + req.ScenarioID + ", " + SQLStringVar(req.RType) +
                ", " + SQLStringVar(req.Owner) + ", " + req.TypeID + ", " + SQLStringVar(req.Description) + ", " + SQLStringVar(req.Source) +
                ", " + SQLStringVar(req.Rational) + ", " + SQLStringVar(req.Stability) + ", " + SQLStringVar(req.Satisfaction) +
                ", " + SQLStringVar(req.Dissatisfaction) + ", " + SQLStringVar(req.SupportMaterial) + ", " + req.SystemID + ",  NOW() )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";
            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the association between a Requirement and the Use Case associated with it (i.e.The Use Case that this
        /// requirement belongs to)
        /// </summary>
        /// <param name="reqID">The ID of the requirement</param>
        /// <param name="ucID">The ID of the Use Case that the requirement belongs to</param>
        /// <returns></returns>
        public string InsertReqWithinUseCase(int reqID, int ucID) {
            string error = "";

            string sql;
            // Link row pairing a requirement with its use case; both values are integers, so
            // nothing is quoted and no caller text reaches the statement.
            sql = "insert into reqwithinuc (RequirementID, UCID) values (" + reqID + ", " + ucID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the association between a requirement and the action that it belongs to
        /// </summary>
        /// <param name="reqID">The ID of the requirement</param>
        /// <param name="des">Description of the requirement</param>
        /// <param name="acID">The ID of the action that the requirement belongs to</param>
        /// <returns></returns>
        public string InsertReqWithinAction(int reqID, int ucID, string des, int acID) {
            string error = "";

            string sql;
            // The free-text description goes to the NatLang column through SQLStringVar, while the
            // requirement, use case and action IDs are appended as plain numbers.
            sql = "insert into reqwithinaction (RequirementID, UCID, NatLang, ActionID) values (" + reqID + ", " + ucID + ", " +
                SQLStringVar(des) + ", " + acID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the Use Case
        /// </summary>
        /// <param name="useCase">The Use Case</param>
        /// <returns></returns>
        public string InsertUseCase(UseCase useCase) {
            string error = "";

            string sql;
            // Full use case insert: every descriptive text field is quoted through SQLStringVar
            // and DateCreated is set by the database. SysID is not in the column list, so this row
            // gets the table's value for it.
            sql = "insert into usecase(UseCaseID, DomainName, UseCaseName, Author, Source, ProblemStmt, Precis, AddedValue, Justification, Assumptions, DateCreated) values(" +
                useCase.UseCaseID + ", " + SQLStringVar(useCase.DomainName) + ", " + SQLStringVar(useCase.UseCaseName) + ", " + SQLStringVar(useCase.Author) + ", " +
                SQLStringVar(useCase.Source) + ", " + SQLStringVar(useCase.ProblemStmt) + ", " + SQLStringVar(useCase.Precis) + ", " + SQLStringVar(useCase.AddedValue) + ", " +
                SQLStringVar(useCase.Justification) + ", " + SQLStringVar(useCase.Assumptions) + ",  NOW() )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the Use Case Management
        /// </summary>
        /// <param name="useCase">The Use Case</param>
        /// <returns></returns>
        public string InsertUseCaseMgmt(UseCase useCase) {
            string error = "";

            string sql;
            // Writes only the management fields plus SysID. This is an INSERT, not an UPDATE, so
            // calling it after InsertUseCaseBasics or InsertUseCaseNormalCourse for the same
            // UseCaseID attempts a second usecase row. Whether that succeeds depends on the
            // table's keys.
            sql = "insert into usecase(UseCaseID, DomainName, Author, Source, AddedValue, Justification, SysID, DateCreated) values(" +
                useCase.UseCaseID + ", " + SQLStringVar(useCase.DomainName) + ", " + SQLStringVar(useCase.Author) + ", " +
                SQLStringVar(useCase.Source) + ", " + SQLStringVar(useCase.AddedValue) + ", " + SQLStringVar(useCase.Justification) +
                ", " + useCase.SysID + ",  NOW() )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the Use Case Basic Flow
        /// </summary>
        /// <param name="useCase">The Use Case</param>
        /// <returns></returns>
        public string InsertUseCaseBasics(UseCase useCase) {
            string error = "";

            string sql;
            // Basic-flow subset: name, problem statement, precis and assumptions with SysID.
            // Columns left out here, such as Author or Trigger, are not written by this statement.
            sql = "insert into usecase(UseCaseID, DomainName, UseCaseName, ProblemStmt, Precis, Assumptions, SysID, DateCreated) values(" +
                useCase.UseCaseID + ", " + SQLStringVar(useCase.DomainName) + ", " + SQLStringVar(useCase.UseCaseName) + ", " +
                SQLStringVar(useCase.ProblemStmt) + ", " + SQLStringVar(useCase.Precis) + ", " + SQLStringVar(useCase.Assumptions) +
                ", " + useCase.SysID + ",  NOW() )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the Use Case Normal Course
        /// </summary>
        /// <param name="useCase">The Use Case</param>
        /// <returns></returns>
        public string InsertUseCaseNormalCourse(UseCase useCase) {
            string error = "";

            string sql;
            // Trigger is wrapped in backticks because TRIGGER is an SQL reserved word, and the
            // statement would not parse without the quoting. The remaining columns carry the
            // normal-course fields and SysID.
            sql = "insert into usecase(UseCaseID, DomainName, `Trigger`, Preconditions, SuccessEnd, FailedEnd, SysID, DateCreated) values(" +
                useCase.UseCaseID + ", " + SQLStringVar(useCase.DomainName) + ", " + SQLStringVar(useCase.Trigger) + ", " +
                SQLStringVar(useCase.Preconditions) + ", " + SQLStringVar(useCase.SuccessEnd) + ", " + SQLStringVar(useCase.FailedEnd) +
                ", " + useCase.SysID + ",  NOW() )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the ID of an Use Case 
        /// </summary>
        /// <param name="ucID">The ID of the Use Case</param>
        /// <returns></returns>
        public string InsertUseCaseID(int ucID) {
            string error = "";

            string sql;
            // Writes only a use case ID into UCTemp; the integer is appended directly, so the
            // statement contains no quoted text.
            sql = "insert into UCTemp(UCID) values(" + ucID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts an imported Use Case
        /// </summary>
        /// <param name="useCase">The Use Case</param>
        /// <returns></returns>
        public string InsertImportedUseCase(UseCase useCase) {
            string error = "";

            string sql;
            // No column list is given, so values are matched to the table's columns by position:
            // NULL first, then UseCaseID through Trigger, then NOW() and SysID last. Adding,
            // removing or reordering usecase columns changes where each value lands, so this list
            // must be kept in step with the table definition.
            sql = "insert into usecase values(NULL," +
                useCase.UseCaseID + ", " + SQLStringVar(useCase.DomainName) + ", " + SQLStringVar(useCase.UseCaseName) + ", " +
                SQLStringVar(useCase.Author) + ", " + SQLStringVar(useCase.Source) + ", " + SQLStringVar(useCase.ProblemStmt) + ", " +
                SQLStringVar(useCase.Precis) + ", " + SQLStringVar(useCase.AddedValue) + ", " + SQLStringVar(useCase.Justification) + ", " +
                SQLStringVar(useCase.Preconditions) + ", " + SQLStringVar(useCase.Assumptions) + ", " + SQLStringVar(useCase.SuccessEnd) + ", " +
                SQLStringVar(useCase.FailedEnd) + "," + SQLStringVar(useCase.Trigger) + ",  NOW(), " + useCase.SysID + " )";


            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts an actor
        /// </summary>
        /// <param name="actorID">The ID of the Actor</param>
        /// <param name="actorName">The name of the Actor</param>
        /// <returns></returns>
        public string InsertActors(int actorID, string actorName) {
            string error = "";

            string sql;
            // One actor row; the ID is supplied by the caller rather than generated here, and the
            // name is quoted through SQLStringVar.
            sql = "insert into actor(ActorID, ActorName) values(" + actorID + ", " + SQLStringVar(actorName) + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts the association between a Use Case and the Actor associated with it (i.e.The actor that this Use Case
        /// contains)
        /// </summary>
        /// <param name="ucID">The ID of the Use Case</param>
        /// <param name="actorID">The ID of the actor</param>
        /// <returns></returns>
        public string InsertActorsWithinUC(int ucID, int actorID) {
            string error = "";

            string sql;
            // Link row between a use case and an actor, built from two integers only.
            sql = "insert into usecaseconsistsofactors(UCID, ActorID) values(" + ucID + ", " + actorID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a domain into the DB
        /// </summary>
        /// <param name="domName">The name of the Domain</param>
        /// <returns></returns>
        public string InsertDomain(string domName) {
            string error = "";

            // Only the name is supplied; no ID column is written, so any key the domain row
            // receives comes from the database.
            string sql = "insert into domain (DomName) values (" + SQLStringVar(domName) + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a system into the DB
        /// </summary>
        /// <param name="sysName">The name of the system</param>
        /// <param name="domID">The ID of the Domain that the system belongs to</param>
        /// <returns></returns>
        public string InsertSystem(string sysName, int domID) {
            string error = "";

            string sql;
            // The system is attached to its domain through DomID; the name is quoted, the ID is
            // not, and no SysID column is written.
            sql = "insert into system (SysName, DomID) values (" + SQLStringVar(sysName) + ", " + domID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a Term into the database
        /// </summary>
        /// <param name="termValue">The word value of the term</param>
        /// <param name="wnSense">The sense in WordNet of the term</param>
        /// <param name="termDef">The definition of the term</param>
        /// <param name="pos">The Part of Speech that the term is</param>
        /// <param name="glossID">The glossary that the term belongs to</param>
        /// <returns></returns>
        public string InsertTerm(string termValue, int wnSense, string termDef, string pos, int glossID) {
            string error = "";

            string sql;
            // WNSense and GlossID are appended as integers, while the term text, definition and
            // part of speech are each quoted through SQLStringVar.
            sql = "insert into term (TermValue, WNSense, TermDef, PoS, GlossID) values (" + SQLStringVar(termValue) + ", " + wnSense +
                ", " + SQLStringVar(termDef) + ", " + SQLStringVar(pos) + ", " + glossID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a glossary for a Domain
        /// </summary>
        /// <param name="domID">The ID of the Domain</param>
        /// <returns></returns>
        public string InsertGlossaryForDom(int domID) {


            string error = "";

            // The three glossary methods differ only in this type tag and in which owner column
            // receives the ID. The other two owner columns and SpecialisationOfGloss are written
            // as SQL NULL.
            string glossType = "Domain";

            // Example: domID 9 ends the statement with , 9,null,null,null) after the quoted tag.
            // DomID then holds 9, and SysID, UCID and SpecialisationOfGloss hold NULL.
            string sql = "insert into glossary (GlossType,DomID,SysID,UCID,SpecialisationOfGloss) values (" + SQLStringVar(glossType) +
                ", " + domID + ",null,null,null)";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a glossary for a System
        /// </summary>
        /// <param name="sysID">The ID of the system</param>
        /// <returns></returns>
        public string InsertGlossaryForSys(int sysID) {

            string error = "";

            // Tag for a system-level glossary; in this variant only SysID receives an ID.
            string glossType = "System";

            // sysID lands in the third value, after the tag and a NULL DomID; with sysID 4 the
            // tail reads ,null, 4,null,null).
            string sql = "insert into glossary (GlossType,DomID,SysID,UCID,SpecialisationOfGloss) values (" + SQLStringVar(glossType) +
                ",null, " + sysID + ",null,null)";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a glossary for a Use Case
        /// </summary>
        /// <param name="ucID">The ID of the Use Case</param>
        /// <returns></returns>
        public string InsertGlossaryForUC(int ucID) {

            string error = "";

            // Tag for a use-case glossary; in this variant only UCID is set.
            string glossType = "UseCase";

            // ucID fills the fourth value; with ucID 6 the tail reads ,null,null, 6,null).
            string sql = "insert into glossary (GlossType,DomID,SysID,UCID,SpecialisationOfGloss) values (" + SQLStringVar(glossType) +
                ",null,null, " + ucID + ",null)";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts a query with terms from the glossary
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns></returns>
        public string InsertGlossTerms(Query query) {

            string error = "";

            string sql;
            // Builds a query row from the Query's Author, stored as Owner, and its MatchRating.
            // RefinementOfQuery, QParamID and UCID are always written as the literal 1, whatever
            // the Query object holds.
            sql = "insert into query (Owner, MatchRating, RefinementOfQuery, QParamID, UCID) values (" + SQLStringVar(query.Author) + ", "
                + query.MatchRating + ", 1, 1, 1)";


            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        #endregion

        #region Functions for 2011

        /// <summary>
        /// Inserts an action onto the database
        /// </summary>
        /// <param name="action">The action</param>
        /// <returns></returns>
        public string InsertAction(ClassComponents.Action action) {
            string error = "";

            string sql;
            // Action row with its caller-supplied ActionID and owning UCID as integers; the domain
            // name, use case name and natural-language text are quoted.
            sql = "insert into action(ActionID, DomainName, UseCaseName, NatLang, UCID) values(" + action.ActionID + ", " + SQLStringVar(action.DomainName) + ", " +
                SQLStringVar(action.UseCaseName) + ", " + SQLStringVar(action.NatLang) + ", " + action.UCID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Writes one fit-criteria row for a requirement. Characteristic goes through SQLStringVar,
        /// and every other text field goes through SQLStringVarLite. A null in any of those later
        /// fields therefore becomes an empty string literal rather than an error. MaxValue and
        /// MinValue are stored as quoted text, not numbers.
        /// </summary>
        public string insertMFC(mFitCriteria mf) {
            string error = "";

            string sql;
            // MaxValue is backtick-quoted because MAXVALUE is a reserved word in MySQL-style SQL.
            // RequirementID, the only unquoted value, links the row to its requirement.
            sql = "insert into mfitcriteria(Characteristic, CharSpecification, Dimension, Description, `MaxValue`, MinValue, PeriodOfTime, Unit, PUnit, Criteria, Test, Context, RequirementID)" +
                " values(" + SQLStringVar(mf.Characteristic) + ", " + SQLStringVarLite(mf.CharSpecification) + ", " + SQLStringVarLite(mf.Dimension)
                + ", " + SQLStringVarLite(mf.Description) + ", " + SQLStringVarLite(mf.MaxValue) + ", " + SQLStringVarLite(mf.MinValue) + ", " +
                SQLStringVarLite(mf.PeriodOfTime) + ",  " + SQLStringVarLite(mf.Unit) + ", " + SQLStringVarLite(mf.PUnit) + ", " +
                SQLStringVarLite(mf.Criteria) + ", " + SQLStringVarLite(mf.Test) + ", " + SQLStringVarLite(mf.Context)
                + ", " + mf.RequirementID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Links one user to many domains in a single multi-row insert. Each domain adds a row of
        /// the form (?, DomainID, ?), and the values list receives userID then DomainName for it,
        /// which keeps placeholders and values paired in order. Example: domains 3 and 7 give
        /// values (?, 3, ?), (?, 7, ?); with parameters userID, name of 3, userID, name of 7.
        /// </summary>
        public string InsertDomainsLinkedToUser(string userID, List<DomainComp> domains) {
            string error = "";

            string sql;
            sql = "insert into userindomain (UserID, DomID, DomName) values ";
            // Holds the values for the ? marks, two per row, in the order the marks appear in the
            // text.
            List<object> values = new List<object>();

            // A null list throws here, outside the try, so that case reaches the caller as an
            // exception rather than an error string. The list should hold at least one domain,
            // since the trim below assumes a trailing separator was appended.
            foreach (DomainComp domain in domains) {
                // DomainID is an integer and goes into the text directly; only the user ID and the
                // domain name travel as parameters.
                sql += "(?, " + domain.DomainID + ", ?), ";
                values.Add(userID);
                values.Add(domain.DomainName);
            }

            // remove the last two chars
            sql = sql.Remove(sql.Length - 2);
            // The loop leaves a comma and space after the last row; dropping those two characters
            // and adding the semicolon closes the statement. Example: ...(?, 7, ?), becomes ...(?,
            // 7, ?);
            sql += ";";

            try {

                // This overload sends the statement together with the parameter array, unlike the
                // text-only calls in the methods above.
                objData.InsertSqlData(sql, values.ToArray(), true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Single-row form of InsertDomainsLinkedToUser: the domain ID is embedded as a number, and
        /// userID and domName are passed as the two parameters in that order.
        /// </summary>
        public string InsertDomainLinkedToUser(string userID, int domID, string domName) {
            string error = "";

            string sql;
            sql = "insert into userindomain (UserID, DomID, DomName) values ";

            sql += "(?, " + domID + ", ?);";

            try {

                objData.InsertSqlData(sql, new object[] { userID, domName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Same statement as the overload above, with the ID and name read from a DomainComp.
        /// </summary>
        public string InsertDomainLinkedToUser(string userID, DomainComp domain) {
            string error = "";

            string sql;
            sql = "insert into userindomain (UserID, DomID, DomName) values ";

            sql += "(?, " + domain.DomainID + ", ?);";

            try {

                objData.InsertSqlData(sql, new object[] { userID, domain.DomainName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Links a user to several systems of one domain in one statement. Each system adds (?,
        /// SystemID, ?, domID) and pushes userID then SystemName, so the shared domID is repeated
        /// as a literal in every row. Example: systems 11 and 12 in domain 3 give (?, 11, ?, 3),
        /// (?, 12, ?, 3);
        /// </summary>
        public string InsertSystemsLinkedToUser(string userID, List<SystemComp> systems, int domID) {
            string error = "";

            string sql;
            sql = "insert into userinsystem (UserID, SysID, SysName, DomID) values ";
            List<object> values = new List<object>();

            // A null list throws here, before the try. The trim below assumes at least one system
            // was appended.
            foreach (SystemComp system in systems) {
                sql += "(?, " + system.SystemID + ", ?, " + domID + "), ";
                values.Add(userID);
                values.Add(system.SystemName);
            }

            // remove the last two chars
            sql = sql.Remove(sql.Length - 2);
            sql += ";";

            try {

                objData.InsertSqlData(sql, values.ToArray(), true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Single-row system link; userID and sysName, in that order, bind to the two ? marks in
        /// the first and third columns.
        /// </summary>
        public string InsertSystemLinkedToUser(string userID, int sysID, string sysName, int domID) {
            string error = "";

            string sql;
            sql = "insert into userinsystem (UserID, SysID, SysName, DomID) values ";

            sql += "(?, " + sysID + ", ?, " + domID + ");";

            try {

                objData.InsertSqlData(sql, new object[] { userID, sysName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// SystemComp overload of the statement above; domID still comes from the argument, not
        /// from the system object.
        /// </summary>
        public string InsertSystemLinkedToUser(string userID, SystemComp system, int domID) {
            string error = "";

            string sql;
            sql = "insert into userinsystem (UserID, SysID, SysName, DomID) values ";

            sql += "(?, " + system.SystemID + ", ?, " + domID + ");";

            try {

                objData.InsertSqlData(sql, new object[] { userID, system.SystemName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }


        /// <summary>
        /// Links a user to several use cases of one system. Rows have the form (?, UseCaseID, ?,
        /// sysID), with userID and UseCaseName pushed for each. The final separator is trimmed as
        /// in the domain and system versions. Example: use cases 20 and 21 in system 4 give (?, 20,
        /// ?, 4), (?, 21, ?, 4);
        /// </summary>
        public string InsertUsecasesLinkedToUser(string userID, List<UseCaseComp> usecases, int sysID) {
            string error = "";

            string sql;
            sql = "insert into userinusecase (UserID, UCID, UseCaseName, SysID) values ";
            List<object> values = new List<object>();

            // Same preconditions as the other multi-row methods: a null list throws before the
            // try, and the trim assumes at least one use case.
            foreach (UseCaseComp usecase in usecases) {
                sql += "(?, " + usecase.UseCaseID + ", ?, " + sysID + "), ";
                values.Add(userID);
                values.Add(usecase.UseCaseName);
            }

            // remove the last two chars
            sql = sql.Remove(sql.Length - 2);
            sql += ";";

            try {

                objData.InsertSqlData(sql, values.ToArray(), true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Single use-case link; ucID and sysID are embedded as numbers, and userID and ucName are
        /// bound to the two placeholders.
        /// </summary>
        public string InsertUsecaseLinkedToUser(string userID, int ucID, string ucName, int sysID) {
            string error = "";

            string sql;
            sql = "insert into userinusecase (UserID, UCID, UseCaseName, SysID) values ";

            sql += "(?, " + ucID + ", ?, " + sysID + ");";

            try {

                objData.InsertSqlData(sql, new object[] { userID, ucName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// UseCaseComp overload of the statement above, reading the ID and name from the object.
        /// </summary>
        public string InsertUsecaseLinkedToUser(string userID, UseCaseComp usecase, int sysID) {
            string error = "";

            string sql;
            sql = "insert into userinusecase (UserID, UCID, UseCaseName, SysID) values ";

            sql += "(?, " + usecase.UseCaseID + ", ?, " + sysID + ");";

            try {

                objData.InsertSqlData(sql, new object[] { userID, usecase.UseCaseName }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Links one user to a project manager. The column list starts with ProjectManagerID, so
        /// the parameter array puts projectManagerID first and userID second, the reverse of the
        /// method's argument order.
        /// </summary>
        public string InsertUserLinkedToProjectManager(string userID, string projectManagerID) {
            string error = "";

            string sql;
            sql = "insert into userlinkedtoprojectmanager (ProjectManagerID, UserID) values ";

            sql += "(?, ?);";

            try {

                objData.InsertSqlData(sql, new object[] { projectManagerID, userID }, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Links many users to one project manager. INSERT IGNORE makes the server skip rows that
        /// would break a unique key instead of failing the whole statement. Each ArrayList element
        /// is turned into text with ToString, so a null element throws before the try.
        /// </summary>
        public string InsertUsersLinkedToProjectManager(ArrayList userIDs, string projectManagerID) {
            string error = "";

            string sql;
            sql = "insert ignore into userlinkedtoprojectmanager (ProjectManagerID, UserID) values ";
            List<object> values = new List<object>();

            for (int i = 0; i < userIDs.Count; i++) {
                // Both values are parameters here: the manager ID is pushed first to match the
                // column list, then the user ID. Example: three users give (?, ?), (?, ?), (?, ?);
                // with six values.
                sql += "(?, ?), ";
                values.Add(projectManagerID);
                values.Add(userIDs[i].ToString());
            }

            // remove the last two chars
            sql = sql.Remove(sql.Length - 2);
            // Closes the statement as in the other multi-row inserts; an empty ArrayList appends
            // no row, so the trim assumes at least one user ID.
            sql += ";";

            try {

                objData.InsertSqlData(sql, values.ToArray(), true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Service request tied to a system: SysID receives sysID, while RefinementOfServiceRequest
        /// and UCID are NULL. Date is set by the server with now(), and owner and fileRef are
        /// quoted.
        /// </summary>
        public string InsertServiceRequestSys(int serviceRequestID, string owner, string fileRef, int sysID) {
            string error = "";

            string sql;
            sql = "insert into servicerequest (ServiceRequestID, Owner, Date, FileRef, RefinementOfServiceRequest, SysID, UCID) " +
                "values (" + serviceRequestID + ", " + SQLStringVar(owner) + ", now(), " + SQLStringVar(fileRef) + ", null, " + sysID +
                ", null)";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Use-case variant: SysID is NULL, ucID goes to UCID, and there is no parent request.
        /// </summary>
        public string InsertServiceRequestUC(int serviceRequestID, string owner, string fileRef, int ucID) {
            string error = "";

            string sql;
            sql = "insert into servicerequest (ServiceRequestID, Owner, Date, FileRef, RefinementOfServiceRequest, SysID, UCID) " +
                "values (" + serviceRequestID + ", " + SQLStringVar(owner) + ", now(), " + SQLStringVar(fileRef) + ", null, null, " + ucID +
                " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Builds the same statement as InsertServiceRequestUC: the ucID argument fills UCID and
        /// SysID stays NULL, so the resulting row has the same shape as one from that method.
        /// </summary>
        public string InsertServiceRequestAction(int serviceRequestID, string owner, string fileRef, int ucID) {
            string error = "";

            string sql;
            sql = "insert into servicerequest (ServiceRequestID, Owner, Date, FileRef, RefinementOfServiceRequest, SysID, UCID) " +
                "values (" + serviceRequestID + ", " + SQLStringVar(owner) + ", now(), " + SQLStringVar(fileRef) + ", null, null, " + ucID +
                " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Link row tying a service request to a requirement; both values are integers.
        /// </summary>
        public string InsertServiceRequestWithReq(int serviceRequestID, int reqID) {
            string error = "";

            string sql;
            sql = "insert into servicerequestwithreq (ServiceRequestID, RequirementID) values (" + serviceRequestID + ", " + reqID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Link row tying a service request to an action through the AID column.
        /// </summary>
        public string InsertServiceRequestWithAction(int serviceRequestID, int acID) {
            string error = "";

            string sql;
            sql = "insert into servicerequestwithaction (ServiceRequestID, AID) values (" + serviceRequestID + ", " + acID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Child request: same columns as a top-level use-case request, but
        /// RefinementOfServiceRequest holds the parent request's ID. Example: sub-request 31
        /// refining request 30 for use case 6 writes 31, the quoted owner, now(), the quoted file,
        /// 30, null, 6.
        /// </summary>
        public string InsertSubServiceRequestAction(int subServiceRequestID, string owner, string fileRef, int ucID, int refinementOfServiceRequest) {
            string error = "";

            string sql;
            sql = "insert into servicerequest (ServiceRequestID, Owner, Date, FileRef, RefinementOfServiceRequest, SysID, UCID) " +
                "values (" + subServiceRequestID + ", " + SQLStringVar(owner) + ", now(), " + SQLStringVar(fileRef) + ", " + refinementOfServiceRequest +
                ", null, " + ucID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Same statement as InsertServiceRequestWithAction; sub-requests share the
        /// servicerequestwithaction table with top-level requests.
        /// </summary>
        public string InsertSubServiceRequestWithAction(int subServiceRequestID, int acID) {
            string error = "";

            string sql;
            sql = "insert into servicerequestwithaction (ServiceRequestID, AID) values (" + subServiceRequestID + ", " + acID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Builds the same statement as InsertSubServiceRequestAction, with the parent ID in
        /// RefinementOfServiceRequest and ucID in UCID.
        /// </summary>
        public string InsertSubServiceRequestUC(int subServiceRequestID, string owner, string fileRef, int ucID, int refinementOfServiceRequest) {
            string error = "";

            string sql;
            sql = "insert into servicerequest (ServiceRequestID, Owner, Date, FileRef, RefinementOfServiceRequest, SysID, UCID) " +
                "values (" + subServiceRequestID + ", " + SQLStringVar(owner) + ", now(), " + SQLStringVar(fileRef) + ", " + refinementOfServiceRequest +
                ", null, " + ucID + " )";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Same link table and statement as InsertServiceRequestWithReq, here used for
        /// sub-requests.
        /// </summary>
        public string InsertSubServiceRequestWithReq(int subServiceRequestID, int reqID) {
            string error = "";

            string sql;
            sql = "insert into servicerequestwithreq (ServiceRequestID, RequirementID) values (" + subServiceRequestID + ", " + reqID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertGeneralQuery(int queryID, string owner, string type, string fileRef, int refineQueryID, int serviceRequestID) {
            string error = "";

            string sql;

            // Zero means the query refines no other query, so RefinementOfQuery is written as SQL
            // NULL instead of 0. Any other value, including a negative one, is stored as given.
            // Example: refineQueryID 0 with service request 12 ends with , null, 12);
            // refineQueryID 5 ends with , 5, 12).
            if (refineQueryID == 0) {
                sql = "insert into query (QueryID, Owner, Type, Date, FileRef, RefinementOfQuery, ServiceRequestID) values (" +
                queryID + ", " + SQLStringVar(owner) + ", " + SQLStringVar(type) + ", now(), " + SQLStringVar(fileRef) + ", null, " + serviceRequestID + ")";
            }

            else {
                sql = "insert into query (QueryID, Owner, Type, Date, FileRef, RefinementOfQuery, ServiceRequestID) values (" +
                queryID + ", " + SQLStringVar(owner) + ", " + SQLStringVar(type) + ", now(), " + SQLStringVar(fileRef) + ", " + refineQueryID + ", "
                + serviceRequestID + ")";
            }

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertUnstructComp(string queryTerms, int queryID) {
            string error = "";

            string sql;
            // Stores the raw query terms for an unstructured query under its QueryID; the
            // functional and non-functional variants below differ only in target table.
            sql = "insert into unstructquerycomponent (QueryTerms, QueryID) values (" + SQLStringVar(queryTerms) + ",  " + queryID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertFunctComp(string queryTerms, int queryID) {
            string error = "";

            string sql;
            // Functional component of a query, with the same shape as the unstructured one.
            sql = "insert into functionalcomponent (QueryTerms, QueryID) values (" + SQLStringVar(queryTerms) + ",  " + queryID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertNonFunctComp(string queryTerms, int queryID) {
            string error = "";

            string sql;
            // Non-functional parts go to qosconstraint, again keyed by QueryID.
            sql = "insert into qosconstraint (QueryTerms, QueryID) values (" + SQLStringVar(queryTerms) + ",  " + queryID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts MatchRating values for query with no FCID, QoSID, PPID and SCID
        /// </summary>
        /// <param name="unstructQueryID">The query id to insert into the UnstructQID field.</param>
        /// <param name="serviceID">The service id to insert into the ServiceSpecID field.</param>
        /// <param name="rating">The rating to insert into the Rating field.</param>
        /// <param name="explanation">The explanation to insert into the Explanation field.</param>
        /// <returns></returns>
        public string InsertMatchratingForUnstructQuery(int unstructQueryID, int serviceID, double rating, string explanation) {
            string error = "";

            string sql;
            // Exactly one query-component column gets an ID: UnstructQID here, with FCID, QoSID,
            // PPID and SCID all NULL. The double rating is appended through its default ToString
            // formatting, unquoted.
            sql = "insert into matchrating (Rating, Explanation, FCID, QoSID, UnstructQID, PPID, SCID, ServiceSpecID) values (" +
                rating + ", " + SQLStringVar(explanation) + ", null, null, " + unstructQueryID + ", null, null, " + serviceID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts MatchRating values for query with no QoSID, UnstructQID, PPID and SCID
        /// </summary>
        /// <param name="functionalQueryID">The query id to insert into the FCID field.</param>
        /// <param name="serviceID">The service id to insert into the ServiceSpecID field.</param>
        /// <param name="rating">The rating to insert into the Rating field.</param>
        /// <param name="explanation">The explanation to insert into the Explanation field.</param>
        /// <returns></returns>
        public string InsertMatchratingForFunctionalQuery(int functionalQueryID, int serviceID, double rating, string explanation) {
            string error = "";

            string sql;
            // Functional variant: FCID holds the query ID and the other four component columns are
            // NULL; rating and explanation are written as in the unstructured version.
            sql = "insert into matchrating (Rating, Explanation, FCID, QoSID, UnstructQID, PPID, SCID, ServiceSpecID) values (" +
                rating + ", " + SQLStringVar(explanation) + ", " + functionalQueryID + ", null, null, null, null, " + serviceID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        /// <summary>
        /// Inserts MatchRating values for query with no FCID, UnstructQID, PPID and SCID
        /// </summary>
        /// <param name="nonFunctionalQueryID">The query id to insert into the QoSID field.</param>
        /// <param name="serviceID">The service id to insert into the ServiceSpecID field.</param>
        /// <param name="rating">The rating to insert into the Rating field.</param>
        /// <param name="explanation">The explanation to insert into the Explanation field.</param>
        /// <returns></returns>
        public string InsertMatchratingForNonFunctionalQuery(int nonFunctionalQueryID, int serviceID, double rating, string explanation) {
            string error = "";

            string sql;
            // Non-functional variant: the ID goes to QoSID, the second component column, and the
            // rest stay NULL.
            sql = "insert into matchrating (Rating, Explanation, FCID, QoSID, UnstructQID, PPID, SCID, ServiceSpecID) values (" +
                rating + ", " + SQLStringVar(explanation) + ", null, " + nonFunctionalQueryID + ", null, null, null, " + serviceID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertMatchedService(int unstructQueryID, ServiceSpec serviceSpec) {
            string error = "";

            string sql;
            // Inserts the service specification's four text fields, each quoted through
            // SQLStringVar. No ID column is written, so the row's key comes from the database.
            sql = "insert into servicespec (ServiceName, Description, DetailedDescription, ExceptionSpec) values (" +
                SQLStringVar(serviceSpec.ServiceName) + ", " + SQLStringVar(serviceSpec.Description) + ", " +
                SQLStringVar(serviceSpec.DetailedDescription) + ", " + SQLStringVar(serviceSpec.ExceptionSpec) + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }


        public string InsertQueryMatchWithSS(int queryID, int serviceID) {
            string error = "";

            string sql;
            // Link row between a query and a matched service specification, built from two
            // integers.
            sql = "insert into querymatchwithss (QueryID, ServiceSpecID) values (" + queryID + ", " + serviceID + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }

        public string InsertIntoServiceReqLink(long serID, string serName, int reqID, string rtID, string charName, string meName, string cvalue, string qvalue, int serReqID, string satisfy) {
            string error = "";

            string sql;
            // serID is a long, and reqID and serReqID are ints, all appended unquoted. The seven
            // text values, including the type ID, charValue, QoSValue and Satisfaction, are quoted
            // as strings through SQLStringVar.
            sql = "insert into servicereqlink (ServiceID, ServiceName, RequirementID, RTypeID, Characteristic, Metric, charValue, QoSValue, ServiceRequestID, Satisfaction) values (" + serID +
                ", " + SQLStringVar(serName) + ", " + reqID + ", " + SQLStringVar(rtID) + ", " + SQLStringVar(charName) + ", " + SQLStringVar(meName) + ", "
                + SQLStringVar(cvalue) + ", " + SQLStringVar(qvalue) + ", " + serReqID + ", " + SQLStringVar(satisfy) + ")";

            try {

                objData.InsertSqlData(sql, true);
                error = "";

            }

            catch (Exception excep) {

                Console.WriteLine(excep.ToString());
                error = excep.ToString();

            }

            return error;

        }
        #endregion
    }
}
