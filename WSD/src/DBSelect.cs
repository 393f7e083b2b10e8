using System;
using System.ComponentModel;
using NLP;
using CDataService = DataService_.CDataService;
using System.Data;
using System.Data.SqlClient;

namespace WSD
{
	/// <summary>
	/// Summary description for DBSelect.
	/// </summary>
	public class DBSelect : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DBSelect(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public DBSelect()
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

		//******Private methods******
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

		//Extracting terms for a domain lexicon
		public DataSet GetLexiconForDomDS(int domID)
		{
			DataSet ds = new DataSet();
			CDataService dataService = new CDataService();

			// domID is an int, so concatenating it cannot inject quote characters.
			string selectString = "SELECT term.* from lexicon,term WHERE DomID = " + domID + " and lexicon.LexID = term.LexID";
			try
			{
				// MustClose is true, so each lookup opens and closes its own connection.
				ds = dataService.SelectSqlData(selectString, "", true);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}

			return ds;
		}

		//Extracting terms for a system lexicon
		public DataSet GetLexiconForSysDS(int sysID)
		{
			DataSet ds = new DataSet();
			CDataService dataService = new CDataService();

			string selectString = "SELECT term.* from lexicon,term WHERE SysID = " + sysID + " and lexicon.LexID = term.LexID";
			try
			{
				ds = dataService.SelectSqlData(selectString, "", true);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}

			return ds;
		}

		//Extracting terms for a User Context
		public DataSet GetLexiconForUCDS(int ucID)
		{
			DataSet ds = new DataSet();
			CDataService dataService = new CDataService();

			string selectString = "SELECT term.* from lexicon,term WHERE UCID = " + ucID + " and lexicon.LexID = term.LexID";
			try
			{
				ds = dataService.SelectSqlData(selectString, "", true);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}

			return ds;
		}


	}
}
