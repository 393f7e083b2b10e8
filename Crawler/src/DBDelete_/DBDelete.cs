using System;

namespace Crawler.DBDelete_
{
	/// <summary>
	/// Deletes the crawler's rules, class mappings, classes, services and weightings.
	/// </summary>
	public class DBDelete
	{
		// Runs one statement with its values as ? parameters; false when it failed.
		private static bool Run(string sql, params object[] values)
		{
			return DBInsert_.DBInsert.Run(sql, values) == "";
		}

		public bool DeleteAllServices()
		{
			return Run("DELETE FROM crawler_services");
		}

		public bool DeleteAllWeightings()
		{
			return Run("DELETE FROM crawler_weighting");
		}

		/// <summary>
		/// Deletes the rule, the parts of a multi-rule and their class mappings.
		/// </summary>
		public bool DeleteRule(int RuleID)
		{
			Crawler.NoNewRules = false;
			return DeleteMappingByRuleID(RuleID) && Run("DELETE FROM crawler_rules WHERE RuleID = ? OR MultiIdentifier = ?", RuleID, RuleID);
		}

		public bool DeleteMappingByRuleID(int RuleID)
		{
			return Run("DELETE FROM crawler_mapping WHERE RuleID = ?", RuleID);
		}

		// Taxonomy.aspx's ObjectDataSource1 lists, edits and deletes classes through these three.
		public System.Data.DataSet GetAllClassesDS()
		{
			return new DBSelect_.DBSelect().GetAllClassesDS();
		}

		public string UpdateClass(string Class, string Notes, int ClassID)
		{
			return new DBUpdate_.DBUpdate().UpdateClass(Class, Notes, ClassID);
		}

		// Deletes the class with its mappings and weightings.
		public bool DeleteClass(int ClassID)
		{
			Crawler.NoNewClasses = false;
			return Run("DELETE FROM crawler_mapping WHERE ClassID = ?", ClassID) && Run("DELETE FROM crawler_weighting WHERE ClassID = ?", ClassID)
				&& Run("DELETE FROM crawler_taxonomy WHERE ClassID = ?", ClassID);
		}
	}
}
