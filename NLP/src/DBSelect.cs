using System;
using System.Data;
using System.Data.OleDb;

namespace NLP
{

	/// <summary>
	/// Zusammenfassende Beschreibung för DBSelect.
	/// </summary>
	public class DBSelect : System.ComponentModel.Component
	{
		///<summary>
		/// Required designer variable.
		///</summary>
		private System.ComponentModel.Container components = null;

		public DBSelect(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
			InitializeComponent();
		}

		public DBSelect()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}	

		/// <summary>
		/// überprüft Strings auf ' und ersetzt diese notfalls mit '' , sonst liefert
		/// die Datenbank einen Fehler
		/// </summary>		
		private static string SQLString(string s)
		{
			// Wraps the text in quotes and doubles inner quotes: it's becomes 'it''s'.
			return "'"+s.Replace("'","''")+"'";
		}

		/// <summary>
		/// setzt einen String ohne weitere Prüfung in einfache Anführungszeichen
		/// </summary>		
		private static string SQLStringVar(string s)
		{
			return "'"+s+"'";
		}

		/// <summary>
		/// Gibt alle Terme der Glossare einer Domäne zurück.
		/// </summary>
		/// <returns> DataSet</returns>
		public DataSet GetAllTermsWithinGlossaryDS(int domID)
		{
			DataSet ds = new DataSet();
			CDataService casgService = new CDataService();
			string queryString = "SELECT term.* FROM term,glossary WHERE term.GlossID = glossary.GlossID and glossary.DomID = " 
				+ domID;
			try
			{
				// MustClose is true, so the connection is closed after each query.
				ds=casgService.SelectSqlData(queryString,"term",true);
			}
			catch(System.Exception e)
			{
				// On failure the error goes to the console, and the caller gets an empty DataSet
				// instead of an exception.
				Console.WriteLine(e.ToString());

			}
			
			
			return ds;
		}

		/// <summary>
		/// Gibt alle Terme der Glossare einer Domäne, eines Systems oder eines Use Cases zurück.
		/// </summary>
		/// <returns> DataSet</returns>
		public DataSet GetAllTermsWithinGlossaryDS(int domID, int sysID, int ucID)
		{
			DataSet ds = new DataSet();
			CDataService casgService = new CDataService();
			// A term is returned if its glossary matches any one of the three IDs.
			string queryString = "SELECT term.* FROM term,glossary WHERE term.GlossID = glossary.GlossID and (glossary.DomID = " 
				+ domID + " or glossary.SysID = " + sysID + " or glossary.UCID = " + ucID + ")";
			try
			{
				ds=casgService.SelectSqlData(queryString,"term",true);
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());

			}
			
			
			return ds;
		}
	}
}
