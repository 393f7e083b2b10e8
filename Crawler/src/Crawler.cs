using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Threading;
using Crawler;
using ClassComponents;
using LocalQueryService_;

namespace Crawler
{
    /// <summary>
    /// Crawler Thread
    /// </summary>
    public class Crawler
    {
        /// <summary>
        /// Held in static fields, so every Crawler instance and thread shares this cache; index i
        /// of the rule arrays belongs to Classes[i].
        /// </summary>
        private static TaxonomyClassCollection Classes;
        private static RulesCollection[]       PositiveRulesPerClass;
        private static RulesCollection[]       NegativeRulesPerClass;
        private static ServiceCollection       Services;

        /// <summary>
        /// While true the cached data is reused; setting it false makes the next InitializeElements
        /// reload and rescore.
        /// </summary>
        public static bool NoNewRules;
        public static bool NoNewClasses;
        private static bool NoNewServices;

        /// <summary>
        /// Read by CRAWL at each loop pass; clearing it ends crawling after the current pass and
        /// its sleep.
        /// </summary>
        public static bool Run;

        private static System.Threading.Thread mainThread, crawlingThread, renewServicesThread;

        /// <summary>
        /// If the parent thread stops for any reason then the Run parameter must be set to false.
        /// </summary>
        public Crawler()
        {
            mainThread = Thread.CurrentThread;
        }

        #region Private subroutines


        /// <summary>
        /// Initializes the taxonomy classes, the positive and the negative rules of all classes
        /// and the services from the Registry. Also deletes all the existing records in the
        /// Weightings table.
        /// </summary>
        /// <returns>True if something has been renewed.</returns>
        private bool InitializeElements()
        {
            bool ret = false;

            #region 1st Part: Fill in the Taxonomy Classes
            // Taxonomy ranges are recalculated before the classes are read, so MinScore and
            // MaxScore are current.
            if (!NoNewClasses || Classes == null)
            {
                DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                CalculateGranularity.CalculateTaxonomyRanges();
                Classes = dbSelect.GetAllClassesIDAndRanges();
                NoNewClasses = true;
                ret = true;
            }
            #endregion

            #region 2nd Part: Fill in the Rules
            // The rules are rebuilt whenever classes were reloaded too, because the rule arrays
            // are sized by Classes.Count and indexed in step with it.
            if (!NoNewRules || ret || PositiveRulesPerClass == null || NegativeRulesPerClass == null)
            {
                CalculateGranularity.CalculateTaxonomyRanges();
                DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                // The classes are read again, so the pass normalises with the ranges just calculated.
                Classes = dbSelect.GetAllClassesIDAndRanges();
                PositiveRulesPerClass = new RulesCollection[Classes.Count];
                NegativeRulesPerClass = new RulesCollection[Classes.Count];

                for (int i = 0; i < Classes.Count; i++)
                {
                    PositiveRulesPerClass[i] = dbSelect.GetAllActiveRulesPositivelyAssociatedWithAClass(Classes[i].ClassID);
                    NegativeRulesPerClass[i] = dbSelect.GetAllActiveRulesNegativelyAssociatedWithAClass(Classes[i].ClassID);
                }

                NoNewRules = true;
                ret = true;
            }
            #endregion

            #region 3rd Part: Renew Services
            // RetrieveAllServices rewrites the Services table and files first; only then is the
            // list read back from the database.
            if (!NoNewServices || Services == null)
            {
                DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                RetrieveAllServices(SettingsTool.GetSetting("Registry"));
                Services = dbSelect.GetAllServices();
                NoNewServices = true;
                ret = true;
            }
            #endregion

            // A true result tells CRAWL to wipe and recompute all weightings; false means it
            // sleeps without rescoring.
            return ret;
        }

        /// <summary>
        /// Initiates the Crawling process in a separate thread
        /// </summary>
        public void Start()
        {
            Run = true;
            crawlingThread = new Thread(new ThreadStart(CRAWL));
            // Each loop runs only while its thread is the current one, so a thread left over from
            // an earlier Start ends after its sleep instead of running beside the new one.
            renewServicesThread = new Thread(new ThreadStart(RenewServices));

            crawlingThread.Start();
            renewServicesThread.Start();
        }

        /// <summary>
        /// Stops the Crawling process
        /// </summary>
        public void Stop()
        {
            Run = false;

            // Only the references are dropped; each thread ends when it next finds it is no
            // longer the current one.
            crawlingThread = null;
            renewServicesThread = null;
        }

        /// <summary>
        /// Sets the NoNewServices variable to false in a defined interval in minutes. This
        /// will force the Crawler to renew its service list in order to renew the contents
        /// of the Weightings table.
        /// </summary>
        private void RenewServices()
        {
            while (Thread.CurrentThread == renewServicesThread)
            {
                // This forces a service reload, and with it a full rescore, at most once per
                // Interval minutes, since CRAWL checks only every 60 seconds.
                NoNewServices = false;
                Thread.Sleep(Convert.ToInt32(SettingsTool.GetSetting("Interval")) * 60 * 1000 /* minutes in miliseconds */);
            }
        }

        /// <summary>
        /// Retrieves all services from the Registry in order to update the local Services folder
        /// </summary>
        private static void RetrieveAllServices(string registry)
        {
            XQueryHandler xqh = new XQueryHandler(registry);
            // The connection is closed only on the success path below; an exception leaves it
            // open.
            xqh.DBConnect("admin", "");

            string xQueryText;
            string path = SettingsTool.GetSetting("Path") + @"xquery_allservices.txt";

            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);

            xQueryText = sr.ReadToEnd();
            sr.Close();

            byte[] xQuery = XQueryHandler.ConvertStringToByteArray(xQueryText);

            QueryResponse response = xqh.xquery(xQuery);

            int hits = response.hits;
            DBDelete_.DBDelete dbDelete = new DBDelete_.DBDelete();

            // Existing weightings point at the old services, so they are cleared together; if the
            // service delete fails nothing is inserted.
            if (dbDelete.DeleteAllServices())
            {
                dbDelete.DeleteAllWeightings();

                if (hits > 0)
                {
                    DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
                    string[] results = xqh.RetrieveResults(hits);

                    // Results come in pairs: a service name followed by its XML, so the index
                    // steps by two.
                    for (int i = 0; i < results.Length; i += 2)
                    {
                        string srvName = results[i];
                        string xml = results[i + 1];

                        Service aService = new Service();
                        // The name is split at the last underscore; for "Booking_42" Name is
                        // "Booking" and ID is "42". A name without an underscore makes Substring
                        // throw.
                        aService.Name = srvName.Substring(0, srvName.LastIndexOf('_'));
                        aService.ID = srvName.Substring(srvName.LastIndexOf('_') + 1);
                        aService.FileName = srvName + ".xml";

                        string servicesDir = System.IO.Path.GetFullPath(SettingsTool.GetSetting("Path") + "Services\\");
                        string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(servicesDir, aService.FileName));
                        // A file name that would resolve outside the Services folder is skipped,
                        // and so is its database row.
                        if (!filePath.StartsWith(servicesDir, StringComparison.OrdinalIgnoreCase))
                            continue;

                        // The value i + 2 gives 2, 4, 6 and so on for the first, second and third
                        // pair.
                        dbInsert.InsertService(i + 2, aService);

                        System.IO.FileStream srvFS = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        System.IO.StreamWriter srvSW = new System.IO.StreamWriter(srvFS);

                        srvSW.Write(xml);
                        srvSW.Flush();

                        srvSW.Close();
                        srvFS.Close();
                    }
                }
                xqh.DBDisconnect();
            }
            else throw new Exception("The Services were not deleted from the Database. Possible incosistency.");
        }

        /// <summary>
        /// Normalizes a value
        /// </summary>
        /// <param name="min">Minimum value in the given range</param>
        /// <param name="max">Maximum value in the given range</param>
        /// <param name="weight">Value to be normalized</param>
        /// <returns>Normalized value less than or equal to 1</returns>
        private static double NormalizeScore(double min, double max, double weight)
        {
            // A class whose min and max scores are equal scores 0 instead of dividing by zero.
            if ((max - min) == 0.0) return 0.0;

            // Example: min -3, max 5, weight 1 gives 4 / 8 = 0.5.
            return (weight - min) / (max - min);
        }

        /// <summary>
        /// Checkes a rule against an XML Document
        /// </summary>
        /// <param name="rule">Rule to be checked</param>
        /// <param name="srv">Service to be checked</param>
        /// <returns>-1 if the rule is false, 0 if does not apply and 1 if the rule is true</returns>
        private int CheckSingleRule(Rule rule, Service srv)
        {
            XPathNodeIterator xni;

            // A rule with no path tests only whether the facet is present, with Value1 "Yes" or
            // "No" saying which outcome passes.
            if (rule.Path.Trim() != "")
            {
                // A missing facet makes a path rule not apply (0) instead of failing.
                if (Checkers.FacetExists(srv, rule.Facet))
                {
                    xni = Checkers.SelectNode(srv, rule.Facet, rule.Path);

                    switch ((TypeOfRule)rule.TypeOfRule)
                    {
                        case TypeOfRule.Cardinality: //Apply cardinality on xnode
                            if (Checkers.CheckCardinality(xni, rule)) return 1; else return -1;

                        case TypeOfRule.Existence: //Apply existence on xnode
                            if (Checkers.CheckExistence(xni, rule)) return 1; else return -1;

                        case TypeOfRule.Keyword: //Apply keyword on xnode
                            if (Checkers.CheckKeyword(xni, rule)) return 1; else return -1;

                        case TypeOfRule.Range: //Apply range on xnode
                            if (Checkers.CheckRange(xni, rule)) return 1; else return -1;

                        case TypeOfRule.SpecificValue: //Apply specific value on xnode
                            if (Checkers.CheckSpecificValue(xni, rule)) return 1; else return -1;

                        // An unknown rule type counts as not applying and leaves the score
                        // unchanged.
                        default:
                            return 0;
                    }
                }
                else

                    return 0;
            }
            else
            {
                bool result = Checkers.FacetExists(srv, rule.Facet);
                if ((result && rule.Value1 == "Yes") || (!result && rule.Value1 == "No"))
                    return 1;
                return -1;
            }
        }

        /// <summary>
        /// Checkes a rule against an XML Document regardless of whether it has multiple
        /// atomic rules attached.
        /// </summary>
        /// <param name="rule">Rule to be checked</param>
        /// <param name="srv">Service to be checked</param>
        /// <returns>-1 if the rule is false, 0 if does not apply and 1 if the rule is true</returns>
        private int CheckOneRule(Rule rule, Service srv)
        {
            // A composite rule passes only if no atomic part fails; a part that does not apply (0)
            // does not stop it from passing.
            if (rule.Multiple)
            {
                int[] results = new int[rule.Count];
                for (int i = 0; i < rule.Count; i++)
                {
                    results[i] = CheckSingleRule(rule[i], srv);
                    if (results[i] == -1) return -1;
                }
                return 1;
            }
            else
            {
                return CheckSingleRule(rule, srv);
            }
        }
        #endregion

        /// <summary>
        /// Performs a crawling session which consists of:
        /// 1. Delete all Weightings. This can be done concurrently so -as far as possible-
        ///    there's no interruption of the data provision to the user side.
        /// 2. Renew the contents of Taxonomy, the Rules, the Rules/Positive and Rules/Negative.
        /// 3. Apply rules on services and perform a ranking based on matched rules.
        /// 4. Repeat the process periodically.
        /// </summary>
        private void CRAWL()
        {
            DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
            while (Run && Thread.CurrentThread == crawlingThread)
            {
                // An error of a pass (the registry out of reach, the site unloading during a call)
                // is logged: thrown on, it would end the host process; the next pass tries again.
                try {
                if (InitializeElements())
                {
                    DBDelete_.DBDelete dbDelete = new DBDelete_.DBDelete();
                    dbDelete.DeleteAllWeightings();
                    dbDelete = null;
                
                    for (int sId = 0; sId < Services.Count; sId++)
                    {
                        for (int cId = 0; cId < Classes.Count; cId++)
                        {
                            double weight = 0.0;
                            string finalScore = "";

                            for (int j = 0; j < PositiveRulesPerClass[cId].Count; j++)
                            {
                                // A positive rule adds its weight on success and subtracts it on
                                // failure; a rule that does not apply adds nothing.
                                int aW = CheckOneRule(PositiveRulesPerClass[cId][j], Services[sId]);
                                if (aW == 1)
                                {
                                    weight += PositiveRulesPerClass[cId][j].Weight;
                                    finalScore += PositiveRulesPerClass[cId][j].Name + "{true +" + PositiveRulesPerClass[cId][j].Weight + "}, ";
                                }
                                else if (aW == -1)
                                {

                                    weight -= PositiveRulesPerClass[cId][j].Weight;
                                    finalScore += PositiveRulesPerClass[cId][j].Name + "{false -" + PositiveRulesPerClass[cId][j].Weight + "}, ";
                                }
                            }

                            for (int k = 0; k < NegativeRulesPerClass[cId].Count; k++)
                            {
                                // A negative rule works the other way: a match subtracts its
                                // weight and a miss adds it.
                                int nW = CheckOneRule(NegativeRulesPerClass[cId][k], Services[sId]);
                                if (nW == 1)
                                {
                                    weight -= NegativeRulesPerClass[cId][k].Weight;
                                    finalScore += NegativeRulesPerClass[cId][k].Name + "{true -" + NegativeRulesPerClass[cId][k].Weight + "}, ";
                                }
                                else if (nW == -1)
                                {
                                    weight += NegativeRulesPerClass[cId][k].Weight;
                                    finalScore += NegativeRulesPerClass[cId][k].Name + "{false +" + NegativeRulesPerClass[cId][k].Weight + "}, ";
                                }
                            }
                            // The trailing ", " is removed before " = total" is appended. Example:
                            // rules A (+2) true and B (-1) false give "A{true +2}, B{false -1} =
                            // 1".
                            dbInsert.InsertWeighting(Classes[cId].ClassID, Services[sId].ServiceID, NormalizeScore(Classes[cId].MinScore, Classes[cId].MaxScore, weight), finalScore.Substring(0, finalScore.Length < 2 ? finalScore.Length : finalScore.Length - 2) + " = " + weight);
                        }
                    }
                }
                } catch (Exception e) { Console.WriteLine(e.ToString()); }
                // The loop checks for reloads once a minute, and Run is read only after this
                // sleep.
                Thread.Sleep(60000); //60 seconds
            }
        }
    }
}
