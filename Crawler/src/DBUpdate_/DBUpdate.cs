/*
 * Writes rule, class and class-mapping changes to the database as SQL UPDATE statements built from
 * literal values and run through CDataService. Each public method returns an empty string on
 * success, and the exception text or a message on failure, instead of throwing. UpdateRule chains
 * into UpdateMapping, which replaces a rule's mappings by deleting them through DBDelete and then
 * inserting the new set through DBInsert.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using Crawler.DataService_;

namespace Crawler.DBUpdate_
{
	/// <summary>
	/// Summary description for DBUpdate.
	/// </summary>
	public class DBUpdate : System.ComponentModel.Component
	{
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public DBUpdate(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public DBUpdate()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion

		#region Private variables 
		#endregion

		#region Private methods 
		/// <summary>
		/// Turns a string into a quoted SQL literal by doubling single quotes and backslashes, so
		/// O'Neil becomes 'O''Neil'; null becomes the unquoted NULL keyword.
		/// </summary>
		private static string SQLString(string sql)
		{
			return sql != null ? "'" + sql.Replace("'","''").Replace("\\","\\\\") + "'" : "NULL";
		}
		#endregion

		#region Public methods 

		public string UpdateRule(Rule rule)
		{
			string sMessage = "";

			CDataService ws = new CDataService();

			// Weight is formatted with the invariant culture, so 0.5 is written as 0.5 and not as
			// 0,5 under a culture with a comma decimal separator, where the comma would split the
			// value inside the SQL.
			string sSQL = "UPDATE crawler_rules SET " +
				"Name = " + SQLString(rule.Name) +
				",Facet = " + SQLString(rule.Facet) + 
				",Path = " + SQLString(rule.Path) + 
				",Operator = " + SQLString(rule.Operator) + 
				",Value1 = " + SQLString(rule.Value1) + 
				",Value2 = " + SQLString(rule.Value2) +
				",Active = " + rule.Active +
				",TypeOfRule = " + rule.TypeOfRule + 
				",Weight = " + rule.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
				" where RuleID = " + rule.RuleID; 
		
			try
			{
				ws.UpdateSQLData(sSQL,true); 

				// Mappings are rewritten only when the rule carries them. A failing mapping update
				// returns early and skips the NoNewRules reset below.
				if(rule.ClassMapping!=null)
				{
					sMessage = UpdateMapping(rule.ClassMapping,rule.RuleID);
					if(sMessage != "")
						return sMessage;
				}

				/* Change the flag for rules creation */
				Crawler.NoNewRules = false;

				sMessage = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				sMessage = e.ToString();
			}
			return sMessage;
		
		}

		public string UpdateClass(string Class, string Notes, int ClassID)
		{
			string sMessage = "";

			CDataService ws = new CDataService();

			// ClassID is set to its own value, so in effect only Class and Notes change.
			string sSQL = "UPDATE crawler_taxonomy SET " +
				"Class= " + SQLString(Class) + 
				", Notes = " + SQLString(Notes) + 
				", ClassID = " + ClassID + " WHERE ClassID = " + ClassID;

			try
			{
				ws.UpdateSQLData(sSQL,true);
				sMessage = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				sMessage = e.ToString();
			}
			return sMessage;
		}

		public string UpdateClassRanges(int ClassID, double min, double max)
		{
			string sMessage = "";

			CDataService ws = new CDataService();

			string sSQL = "UPDATE crawler_taxonomy SET " +
				"MinScore= " + min.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
				", MaxScore = " + max.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
				" WHERE ClassID = " + ClassID;

			try
			{
				ws.UpdateSQLData(sSQL,true);
				sMessage = "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				sMessage = e.ToString();
			}
			return sMessage;
		}
		
		public string UpdateMapping(int[,] Mapping, int RuleID)
		{
			string sMessage = "";

			DBInsert_.DBInsert dbi = new DBInsert_.DBInsert();
			DBDelete_.DBDelete dbd = new DBDelete_.DBDelete();

			try
			{
				// The insert runs only after the old mappings are removed, so a failed delete
				// leaves the stored mappings untouched and returns a message instead.
				if(dbd.DeleteMappingByRuleID(RuleID))
					sMessage = dbi.InsertMapping(Mapping, RuleID);
				else
					sMessage = "The class mappings of rule " + RuleID + " could not be deleted.";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
				sMessage = e.ToString();
			}
			
			return sMessage;
		}

		#endregion

	}

}
