/*
 * Reads the crawler's rules, services, taxonomy classes and class mappings from the database and
 * turns the rows into Rule, Service and TaxonomyClass objects or plain integer arrays. Each public
 * method builds its SQL text with the values written straight into it (integers as they are,
 * strings through SQLString) and runs it on a new Crawler.DataService_.CDataService instance. The
 * methods ending in DS return the DataSet as filled; the others map its named table row by row. A
 * failed query is caught and written to the console, and the method then works on the empty
 * DataSet it started with, so each method that maps rows throws at that point while the DS methods
 * return a DataSet with no tables. Multi rules get their parts through GetRulesFromDS, which calls
 * GetThePartsOfTheMultiRule and then calls itself once more for those rows.
 */
namespace Crawler.DBSelect_
{
    using System;
    using System.ComponentModel;
    using System.Data;
    // Inside namespace Crawler the name Crawler means the class Crawler.Crawler, and System.Data has a Rule too.
    using Crawler = global::Crawler;
    using Rule = global::Crawler.Rule;
    using ClassComponents;

    /// <summary>
    /// Builds rules, services, classes and mappings from SQL queries through CDataService.
    /// </summary>
    public class DBSelect : System.ComponentModel.Component
    {
        /// <summary>
        /// Designer container that holds any child components; it is created by InitializeComponent
        /// and disposed only when Dispose runs with disposing true.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registers this instance with the given container so the container disposes it along with
        /// its other components; a null container throws before InitializeComponent runs.
        /// </summary>
        public DBSelect(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Used when there is no container to join; the instance must then be disposed by its
        /// owner.
        /// </summary>
        public DBSelect()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        /// <summary>
        /// On the finalizer path disposing is false, so only the base cleanup runs and the child
        /// container is left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// A null s throws from Replace, so callers must pass a non-null name, ID or file name.
        /// </summary>
        private static string SQLString(string s)
        {
            // Doubling single quotes keeps a value inside one SQL string literal; "O'Neil" becomes
            // 'O''Neil'.
            return "'" + s.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Unlike SQLString, quotes inside s are kept as they are: "a'b" becomes 'a'b'.
        /// </summary>
        private static string SQLStringVar(string s)
        {
            return "'" + s + "'";
        }

        /// <summary>
        /// Expects a table named "crawler_rules"; recur is true for sub-rules so a part never loads
        /// parts of its own.
        /// </summary>
        private RulesCollection GetRulesFromDS(DataSet ds, bool recur)
        {

            // The rules are added in the order the table rows come, so an ORDER BY in the query
            // carries over into the collection.
            RulesCollection rc = new RulesCollection();

            // When the DataSet has no table of this name, dt is null and the Rows check below
            // throws.
            DataTable dt = ds.Tables["crawler_rules"];

            // An empty table yields an empty collection and no sub-rule lookups.
            if (dt.Rows.Count > 0)
            {
                // Each row becomes one Rule; no row is skipped, whatever its Active or
                // MultiIdentifier value.
                foreach (DataRow row in dt.Rows)
                {
                    // A fresh Rule per row, so parts added below belong to this row alone.
                    Rule newRule = new Rule();

                    // Columns that are NULL leave the Rule's own default values in place.
                    if (!row.IsNull("RuleID"))
                        newRule.RuleID = Convert.ToInt32(row["RuleID"]);

                    if (!row.IsNull("Name"))
                        newRule.Name = row["Name"].ToString();

                    if (!row.IsNull("Facet"))
                        newRule.Facet = row["Facet"].ToString();

                    if (!row.IsNull("Path"))
                        newRule.Path = row["Path"].ToString();

                    // Convert.ToInt32 throws when the column holds text that is not an integer.
                    if (!row.IsNull("TypeOfRule"))
                        newRule.TypeOfRule = Convert.ToInt32(row["TypeOfRule"]);

                    if (!row.IsNull("Operator"))
                        newRule.Operator = row["Operator"].ToString();

                    if (!row.IsNull("Value1"))
                        newRule.Value1 = row["Value1"].ToString();

                    if (!row.IsNull("Value2"))
                        newRule.Value2 = row["Value2"].ToString();

                    // For a numeric column Convert.ToBoolean gives false for 0 and true for any
                    // other number.
                    if (!row.IsNull("Multiple"))
                        newRule.Multiple = Convert.ToBoolean(row["Multiple"]);

                    // 0 marks a top-level rule; a part stores its parent's RuleID here, which is
                    // what GetThePartsOfTheMultiRule and DBDelete.DeleteRule search on.
                    if (!row.IsNull("MultiIdentifier"))
                        newRule.MultiIdentifier = Convert.ToInt32(row["MultiIdentifier"]);

                    if (!row.IsNull("Active"))
                        newRule.Active = Convert.ToBoolean(row["Active"]);

                    // CalculateGranularity adds up these weights to set each class's score range.
                    if (!row.IsNull("Weight"))
                        newRule.Weight = Convert.ToDouble(row["Weight"]);

                    // Only top-level multi rules get their parts, which are loaded one level deep.
                    if (newRule.Multiple && !recur)
                    {
                        // That query also returns the parent row itself, so the parent is added as
                        // one of its own parts.
                        DataSet dssubrules = GetThePartsOfTheMultiRule(newRule.RuleID);
                        // A failed parts query leaves a DataSet with no tables; this check then
                        // keeps the rule with no parts instead of throwing.
                        if (dssubrules.Tables.Count > 0)
                        {
                            // recur is true here, so a part that is itself marked Multiple does
                            // not load further parts. Example: rule 5 with parts 8 and 9 yields
                            // rows 5, 8 and 9 in weight order, and all three are added to rule 5,
                            // the copy of 5 being a separate Rule with no parts.
                            RulesCollection subRulesCollection = GetRulesFromDS(dssubrules, true);
                            // Parts are added in the order the parts query returned them.
                            for (int i = 0; i < subRulesCollection.Count; i++)
                                newRule.AddRule(subRulesCollection[i]);
                        }

                    }

                    // Only rows of the outer table are added here; parts live inside their parent
                    // rule.
                    rc.Add(newRule);
                }
            }

            return rc;
        }

        /// <summary>
        /// Looks the rule up by RuleID alone, so a part's own ID also returns it; with recur false,
        /// a returned rule marked Multiple loads its parts.
        /// </summary>
        public Rule GetRule(int ruleID)
        {
            DataSet theRule = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // ruleID is an int, so it goes into the text as digits; 42 gives WHERE RuleID = 42.
            string pSQL =
                  "SELECT crawler_rules.* FROM crawler_rules "
                + "WHERE RuleID = " + ruleID;


            try
            {
                // On a failed query the error is only written to the console and the empty DataSet
                // is used, so the next step throws.
                theRule = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                // After this, theRule is still the empty DataSet made above.
                System.Console.WriteLine(ex.ToString());
            }



            // The collection indexer gives null when no row matches, so a missing RuleID returns
            // null.
            return (GetRulesFromDS(theRule, false))[0];
        }

        /// <summary>
        /// The name is quoted and escaped by SQLString before it goes into the WHERE clause; a null
        /// name throws there, before any query runs.
        /// </summary>
        public Rule GetRule(string ruleName)
        {
            DataSet theRule = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL =
                  "SELECT crawler_rules.* FROM crawler_rules "
                + "WHERE Name = " + SQLString(ruleName);


            try
            {
                theRule = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            // Several rules sharing a name give back only the first row returned.
            return (GetRulesFromDS(theRule, false))[0];


        }

        /// <summary>
        /// Returns active top-level rules, heaviest first, each multi rule with its parts; the
        /// parts query does not filter on Active, so inactive parts come along too.
        /// </summary>
        public RulesCollection GetAllActiveRules()
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // MultiIdentifier 0 marks top-level rules; part rows carry their parent's RuleID there
            // and are reached through the parent.
            string pSQL =
                  "SELECT crawler_rules.* FROM crawler_rules "
                + "WHERE Active = 1 AND MultiIdentifier = 0 "
                + "ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            // Failed query: allRules has no crawler_rules table, so this call throws.
            RulesCollection rulesCollection = GetRulesFromDS(allRules, false);

            return rulesCollection;
        }

        /// <summary>
        /// Used by CalculateGranularity to sum each class's rule weights; every mapping row counts,
        /// whatever its HowItAffects value.
        /// </summary>
        public RulesCollection GetAllActiveRulesAssociatedWithAClass(int ClassID)
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // The join returns one row per mapping, so a rule linked twice to the class appears
            // twice.
            string pSQL =
                  "SELECT     crawler_rules.*  "
                + "FROM         crawler_rules, crawler_mapping  "
                + "WHERE     (Active = 1) AND (MultiIdentifier = 0) AND (crawler_mapping.RuleID = crawler_rules.RuleID) AND (ClassID = " + ClassID + ")  "
                + "ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            RulesCollection rulesCollection = GetRulesFromDS(allRules, false);

            return rulesCollection;
        }

        /// <summary>
        /// Same rows as GetAllActiveRulesAssociatedWithAClass, narrowed to mappings whose
        /// HowItAffects is 1; any other value is left out.
        /// </summary>
        public RulesCollection GetAllActiveRulesPositivelyAssociatedWithAClass(int ClassID)
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // HowItAffects 1 marks a mapping that counts for the class.
            string pSQL =
                  "SELECT     crawler_rules.*  "
                + "FROM         crawler_rules, crawler_mapping  "
                + "WHERE     (Active = 1) AND (MultiIdentifier = 0) AND (crawler_mapping.RuleID = crawler_rules.RuleID) AND (ClassID = " + ClassID + ")"
                + "  AND (crawler_mapping.HowItAffects = 1)  " // <<<<<<<========   THISI IS THE ONLY DIFFERENCE
                + "ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            RulesCollection rulesCollection = GetRulesFromDS(allRules, false);

            return rulesCollection;
        }

        /// <summary>
        /// Same as the positive query but keeps only HowItAffects 0, so a mapping with any value
        /// other than 0 or 1 appears in neither list.
        /// </summary>
        public RulesCollection GetAllActiveRulesNegativelyAssociatedWithAClass(int ClassID)
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // HowItAffects 0 marks a mapping that counts against the class.
            string pSQL =
                  "SELECT     crawler_rules.*  "
                + "FROM         crawler_rules, crawler_mapping  "
                + "WHERE     (Active = 1) AND (MultiIdentifier = 0) AND (crawler_mapping.RuleID = crawler_rules.RuleID) AND (ClassID = " + ClassID + ")"
                + "  AND (crawler_mapping.HowItAffects = 0)  " // <<<<<<<========   THISI IS THE ONLY DIFFERENCE
                + "ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            RulesCollection rulesCollection = GetRulesFromDS(allRules, false);

            return rulesCollection;
        }

        /// <summary>
        /// Like GetAllActiveRules but with no Active filter, so inactive top-level rules are
        /// included.
        /// </summary>
        public RulesCollection GetAllRules()
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL =
                  "SELECT crawler_rules.* FROM crawler_rules "
                + "WHERE MultiIdentifier = 0 "
                + "ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            RulesCollection rulesCollection = GetRulesFromDS(allRules, false);

            return rulesCollection;
        }

        /// <summary>
        /// Same query as GetAllRules, returned unmapped: part rows are not included, since
        /// MultiIdentifier 0 excludes them and no parts query runs.
        /// </summary>
        public DataSet GetAllRulesDS()
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_rules.* FROM crawler_rules WHERE MultiIdentifier = 0 ORDER BY Weight DESC";
            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }


            return allRules;
        }

        /// <summary>
        /// The DataSet form of GetAllActiveRules, again without part rows.
        /// </summary>
        public DataSet GetAllActiveRulesDS()
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_rules.* FROM crawler_rules WHERE Active = 1 AND MultiIdentifier = 0 ORDER BY Weight DESC";

            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }


            return allRules;
        }

        /// <summary>
        /// Returns the parent row plus every row whose MultiIdentifier is RuleID, in a table named
        /// crawler_rules, so GetRulesFromDS can read it.
        /// </summary>
        public DataSet GetThePartsOfTheMultiRule(int RuleID)
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // Rows come back ordered by weight, so the parent is not always first among its parts.
            string pSQL = "SELECT crawler_rules.* FROM crawler_rules WHERE RuleID = " + RuleID + " OR MultiIdentifier = " + RuleID +" ORDER BY Weight DESC";
            try
            {
                allRules = crawlerDataService.SelectSqlData(pSQL, "crawler_rules", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }


            return allRules;
        }

        /// <summary>
        /// DBInsert.InsertRule calls this right after inserting a rule and uses the result as that
        /// rule's RuleID when writing its class mappings.
        /// </summary>
        public int GetLastID()
        {
            DataSet allRules = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT MAX(RuleID) FROM crawler_rules";

            try
            {
                // With no table name the result is read by position; an empty rules table gives
                // DBNull, which is returned as 0.
                allRules = crawlerDataService.SelectSqlData(pSQL, "", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            // Example: RuleIDs 3, 7 and 12 give 12. A failed query leaves no tables, so Tables[0]
            // throws here.
            return (allRules.Tables[0].Rows[0].IsNull(0) ? 0 : Convert.ToInt32(allRules.Tables[0].Rows[0].ItemArray.GetValue(0)));
        }

        /// <summary>
        /// Maps every service row; the query has no ORDER BY, so the order is whatever the database
        /// returns.
        /// </summary>
        public ServiceCollection GetAllServices()
        {

            DataSet ds = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_services.* FROM crawler_services ";


            try
            {
                ds = crawlerDataService.SelectSqlData(pSQL, "crawler_services", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            // A failed query leaves no table of this name, so the loop below throws on null.
            DataTable dt = ds.Tables["crawler_services"];
            // A table with no rows gives an empty collection.
            ServiceCollection sc = new ServiceCollection();

            foreach (DataRow row in dt.Rows)
            {
                Service newService = new Service();

                if (!row.IsNull("ServiceID"))
                    newService.ServiceID = Convert.ToInt32(row["ServiceID"]);

                if (!row.IsNull("Name"))
                    newService.Name = row["Name"].ToString();

                if (!row.IsNull("ID"))
                    newService.ID = row["ID"].ToString();

                if (!row.IsNull("Filename"))
                    newService.FileName = row["Filename"].ToString();

                // Kept as text; DBInsert.InsertService writes it with DateTime's "s" sortable
                // format.
                if (!row.IsNull("Dateupdated"))
                    newService.Dateupdated = row["Dateupdated"].ToString();


                sc.Add(newService);
            }

            return sc;
        }

        public DataSet GetAllServicesDS()
        {
            DataSet allServices = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_services.* FROM crawler_services ";
            try
            {
                allServices = crawlerDataService.SelectSqlData(pSQL, "crawler_services", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }


            return allServices;
        }

        /// <summary>
        /// Fills one Service from the first row of the query; no matching row makes rows[0] throw.
        /// </summary>
        private Service GetService(string sSQL)
        {
            DataSet theService = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();



            try
            {
                theService = crawlerDataService.SelectSqlData(sSQL, "crawler_services", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }



            Service s = new Service();

            // dt is null after a failed query, so Select throws; Select with no filter returns all
            // rows, and when several match only rows[0] is read.
            DataTable dt = theService.Tables["crawler_services"];
            DataRow[] rows = dt.Select();

            if (!rows[0].IsNull("ServiceID"))
                s.ServiceID = Convert.ToInt32(rows[0]["ServiceID"]);

            if (!rows[0].IsNull("Name"))
                s.Name = rows[0]["Name"].ToString();

            if (!rows[0].IsNull("ID"))
                s.ID = rows[0]["ID"].ToString();

            if (!rows[0].IsNull("Filename"))
                s.FileName = rows[0]["Filename"].ToString();

            if (!rows[0].IsNull("Dateupdated"))
                s.Dateupdated = rows[0]["Dateupdated"].ToString();


            return s;
        }
        /// <summary>
        /// The name goes through SQLString, so a quote inside it stays part of the value.
        /// </summary>
        public Service GetServiceByName(string serviceName)
        {
            string pSQL =
                  "SELECT crawler_services.* FROM crawler_services "
                + "WHERE Name = " + SQLString(serviceName);

            return GetService(pSQL);
        }
        /// <summary>
        /// Matches on the text ID column, which is separate from the numeric ServiceID.
        /// </summary>
        public Service GetServiceByID(string ID)
        {
            string pSQL =
                  "SELECT crawler_services.* FROM crawler_services "
                + "WHERE ID = " + SQLString(ID);

            return GetService(pSQL);
        }
        /// <summary>
        /// Matches the stored Filename exactly as written by InsertService.
        /// </summary>
        public Service GetServiceByFilename(string Filename)
        {
            string pSQL =
                  "SELECT crawler_services.* FROM crawler_services "
                + "WHERE Filename = " + SQLString(Filename);

            return GetService(pSQL);
        }
        public Service GetServiceByServiceID(string ServiceID)
        {
            // ServiceID is sent as a quoted string, so the database has to convert it for the
            // compare.
            string pSQL =
                  "SELECT crawler_services.* FROM crawler_services "
                + "WHERE ServiceID = " + SQLString(ServiceID);

            return GetService(pSQL);
        }

        /// <summary>
        /// DBDelete and DBInsert pass this through to the Taxonomy page's data sources.
        /// </summary>
        public DataSet GetAllClassesDS()
        {
            DataSet allClasses = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_taxonomy.* FROM crawler_taxonomy ";

            try
            {
                allClasses = crawlerDataService.SelectSqlData(pSQL, "crawler_taxonomy", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }


            return allClasses;
        }

        public TaxonomyClassCollection GetAllClassesIDAndRanges()
        {
            DataSet allClasses = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_taxonomy.* FROM crawler_taxonomy ";

            try
            {
                allClasses = crawlerDataService.SelectSqlData(pSQL, "crawler_taxonomy", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            TaxonomyClassCollection tcc = new TaxonomyClassCollection();
            DataTable dt = allClasses.Tables["crawler_taxonomy"];

            foreach (DataRow row in dt.Rows)
            {
                TaxonomyClass tc = new TaxonomyClass();
                // The row order from the database is kept in the collection.
                tc.ClassID = Convert.ToInt32(row["ClassID"]);
                tc.MinScore = Convert.ToDouble(row["MinScore"]);
                tc.MaxScore = Convert.ToDouble(row["MaxScore"]);

                tcc.Add(tc);
            }

            return tcc;
        }

        /// <summary>
        /// A ClassID with no row makes rows[0] throw. Example: a class whose active rules weigh 2
        /// and 3 has been set to {-5, 5} by CalculateGranularity.
        /// </summary>
        public double[] GetClassRange(int ClassID)
        {
            DataSet theClass = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_taxonomy.MinScore, crawler_taxonomy.MaxScore FROM crawler_taxonomy WHERE ClassID = " + ClassID;

            try
            {
                theClass = crawlerDataService.SelectSqlData(pSQL, "crawler_taxonomy", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            DataTable dt = theClass.Tables["crawler_taxonomy"];
            DataRow[] rows = dt.Select();


            // Index 0 holds MinScore and index 1 MaxScore.
            double[] result = new double[2];

            result[0] = Convert.ToDouble(rows[0]["MinScore"]);
            result[1] = Convert.ToDouble(rows[0]["MaxScore"]);

            return result;
        }

        /// <summary>
        /// Example: rule 4 mapped with HowItAffects 1 and rule 9 with 0 give {{4, 1}, {9, 0}}; a
        /// rule linked twice gives two rows.
        /// </summary>
        public int[,] GetAllMappingsByClassID(int ClassID)
        {
            DataSet allMappings = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            // Only mappings of active rules are returned, with the rule table read from the
            // telvevex schema.
            string pSQL = "SELECT crawler_mapping.RuleID, crawler_mapping.HowItAffects "
                        + " FROM crawler_mapping, telvevex.crawler_rules "
                        + " WHERE crawler_mapping.RuleID = crawler_rules.RuleID AND "
                        + " (crawler_mapping.ClassID = " + ClassID + " ) AND "
                        + " (crawler_rules.Active = 1)";

            try
            {
                allMappings = crawlerDataService.SelectSqlData(pSQL, "crawler_mapping", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            DataTable dt = allMappings.Tables["crawler_mapping"];
            // Each row is [RuleID, HowItAffects]; no mappings gives a zero-length array.
            int[,] result = new int[dt.Rows.Count, 2];

            // Rows are read by position: column 0 is RuleID and column 1 is HowItAffects, as in
            // the SELECT list.
            for (int i = 0; i < result.GetLength(0); i++)
            {
                result[i, 0] = Convert.ToInt32(dt.Rows[i].ItemArray[0]);
                // Convert.ToInt16 throws OverflowException for a value outside the short range
                // before it is widened into the int array.
                result[i, 1] = Convert.ToInt16(dt.Rows[i].ItemArray[1]);
            }

            return result;
        }

        /// <summary>
        /// The reverse lookup of GetAllMappingsByClassID; an inactive rule gives a zero-length
        /// array even when it has mappings.
        /// </summary>
        public int[,] GetAllMappingsByRuleID(int RuleID)
        {
            DataSet allMappings = new DataSet();
            Crawler.DataService_.CDataService crawlerDataService = new Crawler.DataService_.CDataService();

            string pSQL = "SELECT crawler_mapping.ClassID, crawler_mapping.HowItAffects "
            + " FROM crawler_mapping, telvevex.crawler_rules "
            + " WHERE crawler_mapping.RuleID = crawler_rules.RuleID AND "
            + " (crawler_mapping.RuleID = " + RuleID + " ) AND "
            + " (crawler_rules.Active = 1)";

            try
            {
                allMappings = crawlerDataService.SelectSqlData(pSQL, "crawler_mapping", true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            // A failed query leaves no crawler_mapping table, so dt is null and the Rows access
            // below throws.
            DataTable dt = allMappings.Tables["crawler_mapping"];
            // Each row is [ClassID, HowItAffects].
            int[,] result = new int[dt.Rows.Count, 2];

            for (int i = 0; i < result.GetLength(0); i++)
            {
                // Column 0 here is ClassID, because the SELECT list names ClassID first.
                result[i, 0] = Convert.ToInt32(dt.Rows[i].ItemArray[0]);
                result[i, 1] = Convert.ToInt16(dt.Rows[i].ItemArray[1]);
            }

            return result;
        }

    }
}
