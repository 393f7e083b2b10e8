namespace QueryMatching
{
	using System;
	using System.ComponentModel;
	using System.Data;

	using ClassComponents;
	
	/// <summary>
	/// Summary description for DBSelect.
	/// </summary>
	public class DBSelect : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;
		public DBSelect(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();

		}

		public DBSelect() : base()
		{
			InitializeComponent();
			

			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Throws on a null argument.
		/// </summary>
		private static string SQLString(string s)
		{
			// Doubling each single quote keeps a name such as O'Neil inside one string literal: it
			// becomes 'O''Neil'.
			return "'" + s.Replace("'", "''") + "'";
		}
		private static string SQLStringVar(string s)
		{
			// With a null name this yields the literal two quotes, matching only rows whose name
			// is an empty string; a null column never equals it.
			return "'" + (s == null ? s : s.Replace("'", "''")) + "'";
		}
		public int GetDomainID(string domName)
		{
			DataSet SelectDataSet = new DataSet();
			CDataService cInput = new CDataService();

			string sSQL = "select DomID from domain where DomName = " + DBSelect.SQLStringVar(domName);

			try
			{
				// On failure the exception is only written to the console and the empty DataSet
				// stays, so the method returns 0 as for no match.
				SelectDataSet = cInput.SelectSqlData(sSQL, "domain", true);

			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.ToString());

			}
			int domainID = 0;
			UseCase useCase = null;	
			useCase = new UseCase();

			// run if we got some results back
			if(SelectDataSet.Tables.Count > 0 && SelectDataSet.Tables[0].Rows.Count > 0 && !SelectDataSet.Tables[0].Rows[0].IsNull(0) ) 
			{
				// Looked up by the table name passed to SelectSqlData; if that name did not match,
				// Table would be null here.
				DataTable Table = SelectDataSet.Tables["domain"];
				DataRow[] rows = Table.Select();
				useCase.UseCaseID= System.Convert.ToInt32(rows[0][0]);
				domainID = useCase.UseCaseID;
			}

			return domainID;
		}

		/// <summary>
		/// Gets the ID of the system
		/// </summary>
		/// <param name="sysName"></param>
		/// <returns></returns>
		public int GetSystemID(string sysName)
		{
			DataSet SelectDataSet = new DataSet();
			CDataService cInput = new CDataService();

			// The same quoting applies to the system name.
			string sSQL = "select SysID from system where SysName = " + DBSelect.SQLStringVar(sysName);

			try
			{
				SelectDataSet = cInput.SelectSqlData(sSQL, "system", true);

			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.ToString());

			}
			int domainID = 0;
			UseCase useCase = null;	
			useCase = new UseCase();

			// run if we got some results back
			if(SelectDataSet.Tables.Count > 0 && SelectDataSet.Tables[0].Rows.Count > 0 && !SelectDataSet.Tables[0].Rows[0].IsNull(0) ) 
			{
				DataTable Table = SelectDataSet.Tables["system"];
				DataRow[] rows = Table.Select();
				useCase.UseCaseID= System.Convert.ToInt32(rows[0][0]);
				domainID = useCase.UseCaseID;
			}

			return domainID;
		}
		#endregion
	}
}
