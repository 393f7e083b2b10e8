using System;
using System.ComponentModel;
using NLP;
using CDataService = DataService_.CDataService;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace WSD
{
	/// <summary>
	/// Summary description for DBInsert.
	/// </summary>
	public class DBInsert : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DBInsert(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public DBInsert()
		{
			///
			/// This call is required by the Designer.
			///
			InitializeComponent();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			///
			/// This call is required by the Component Designer.
			///
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Wraps a value in single quotes and doubles any embedded quote, e.g. O'Neil becomes
		/// 'O''Neil'.
		/// </summary>
		private static string SQLString(string s) 
		{
			return "'" + s.Replace("'","''") + "'";
		}

		private static string SQLStringVar(string s) 
		{
			StringProc strProc = new StringProc();
			string sqlEncodedString = strProc.ReplaceApostropheFromString(s);
			return "'" + sqlEncodedString + "'";
		}

		/// <summary>
		/// Adds quotes only; an embedded quote in s is passed through unchanged.
		/// </summary>
		private static string SQLStringVarLite(string s) 
		{
			return "'" + s + "'";
		}

		/// <summary>
		/// Inserts one term row and returns an empty string on success or the exception text on
		/// failure, so callers must test the result rather than catch.
		/// </summary>
		public string InsertTerm(string termValue, int wnSense, string termDef, int pos, int lexID) 
		{ 
			//declaring variables
			string status = "";
			DataSet ds = new DataSet();
			CDataService dataService = new CDataService();			
			// Values go in as positional ? parameters, so their order in the array must match the
			// column list exactly.
			string insertQuery = "insert into term (TermValue, WNSense, TermDef, PoS, LexID) values (?, ?, ?, ?, ?)";
			try
			{
				// MustClose is true, so every call opens and then closes its own connection.
				dataService.InsertSqlData(insertQuery, new object[] { termValue, wnSense, termDef, pos, lexID }, true);

				status="";
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
				status = ex.ToString();
			}
			return status;
		}
	}
}
