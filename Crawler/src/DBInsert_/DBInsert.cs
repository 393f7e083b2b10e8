using System;
using Crawler.DataService_;

namespace Crawler.DBInsert_
{
	/// <summary>
	/// Writes the crawler's rules, class mappings, classes, services and weightings.
	/// </summary>
	public class DBInsert
	{
		// Runs one statement with its values as ? parameters; returns "" or the error text.
		internal static string Run(string sql, params object[] values)
		{
			try
			{
				new CDataService().InsertSqlData(sql, values, true);
				return "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				return e.ToString();
			}
		}

		public string InsertService(int ServiceID, Service s)
		{
			return Run("INSERT INTO crawler_services (ServiceID, Name, ID, Filename, Dateupdated) VALUES (?, ?, ?, ?, ?)",
				ServiceID, s.Name, s.ID, s.FileName, DateTime.Now.ToString("s"));
		}

		public string InsertWeighting(int ClassID, int ServiceID, double WeightNormalized, string Formula)
		{
			return Run("INSERT INTO crawler_weighting (ClassID, ServiceID, WeightNormalized, Formula) VALUES (?, ?, ?, ?)",
				ClassID, ServiceID, WeightNormalized, Formula);
		}

		/// <summary>
		/// Inserts the rule (its RuleID is given by the database) and then its ClassMapping.
		/// </summary>
		public string InsertRule(Rule rule)
		{
			string s = Run("INSERT INTO crawler_rules (Name, Facet, Path, TypeOfRule, Operator, Value1, Value2, Multiple, MultiIdentifier, Active, Weight) " +
				"VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", rule.Name, rule.Facet, rule.Path, rule.TypeOfRule, rule.Operator,
				rule.Value1, rule.Value2, rule.Multiple ? 1 : 0, rule.MultiIdentifier, rule.Active ? 1 : 0, rule.Weight);
			if(s == "" && rule.ClassMapping != null)
				s = InsertMapping(rule.ClassMapping, new DBSelect_.DBSelect().GetLastID());
			Crawler.NoNewRules = false;
			return s;
		}

		public string InsertMapping(int[,] Mapping, int RuleID)
		{
			string s = "";
			for(int i = 0; i < Mapping.GetLength(0); i++)
				s += Run("INSERT INTO crawler_mapping (RuleID, ClassID, HowItAffects) VALUES (?, ?, ?)", RuleID, Mapping[i, 0], Mapping[i, 1]);
			return s;
		}

		// Taxonomy.aspx's FormView1 reads the classes through ObjectDataSource2 before it inserts one.
		public System.Data.DataSet GetAllClassesDS()
		{
			return new DBSelect_.DBSelect().GetAllClassesDS();
		}

		// Taxonomy.aspx adds a class through this (its ClassID is given by the database).
		public string InsertClass(string Class, string Notes)
		{
			Crawler.NoNewClasses = false;
			return Run("INSERT INTO crawler_taxonomy (Class, Notes) VALUES (?, ?)", Class, Notes ?? "");
		}
	}
}
