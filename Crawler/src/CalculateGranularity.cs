using ClassComponents;

namespace Crawler
{
    /// <summary>
    /// Sets each taxonomy class's score range from its active rules.
    /// </summary>
    public class CalculateGranularity
    {
        /// <summary>
        /// A rule adds or subtracts its weight, so a class with rules of total weight w scores
        /// between -w and w.
        /// </summary>
        public static void CalculateTaxonomyRanges()
        {
            DBSelect_.DBSelect dbs = new DBSelect_.DBSelect();
            DBUpdate_.DBUpdate dbu = new DBUpdate_.DBUpdate();
            TaxonomyClassCollection classes = dbs.GetAllClassesIDAndRanges();

            for (int i = 0; i < classes.Count; i++)
            {
                double w = 0;
                RulesCollection rules = dbs.GetAllActiveRulesAssociatedWithAClass(classes[i].ClassID);
                for (int j = 0; j < rules.Count; j++)
                    w += rules[j].Weight;
                dbu.UpdateClassRanges(classes[i].ClassID, -w, w);
            }
        }
    }
}
