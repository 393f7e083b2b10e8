/*
 * Wraps one shared ODBC connection to a fixed data source name and runs SQL text through it.
 * OpenDataSource creates m_Connection on first use, or reopens it if it is closed, and returns it.
 * Every select, insert, delete and update method gets its connection that way, runs its statement,
 * and closes the connection only when MustClose is true. Overloads without MustClose pass false,
 * so the connection stays open across calls until CloseDataSource or Dispose runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;

namespace NLP
{
	/// <summary>
	/// Zusammenfassende Beschreibung för CDataService.
	/// </summary>
	public class CDataService : System.ComponentModel.Component
	{
		/// <summary>
		/// A DSN names an ODBC data source that is configured on the machine, so the driver takes
		/// the server and the login from that entry.
		/// </summary>
		private const string  m_ConnectionString = "DSN=TelveVex";
		/// <summary>
		/// Null means either no call has opened the connection yet or CloseDataSource has released
		/// it.
		/// </summary>
		private OdbcConnection m_Connection;
		private System.ComponentModel.Container components = null;

		public CDataService(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
			InitializeComponent();
		}

		public CDataService()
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
			// The connection is closed only on an explicit Dispose, not on the finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				CloseDataSource();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

///		<summary>
///		Öffnen einer Datenbankverbindung
///		</summary>
		public OdbcConnection OpenDataSource()
		{
			System.Exception exc;
            // The first call builds the connection object, and later calls reuse it.
            if (m_Connection == null)
            {
                try
                {
                    m_Connection = new OdbcConnection(m_ConnectionString);
                    m_Connection.Open();
                }
                catch (System.Exception e)
                {
                    // Abbruch bei ungültigem Connectionstring
                    exc = e;
                    throw exc;
                }
            }
            else
            {
                // An existing but closed connection is reopened in place. Its connection string
                // may only be reassigned while it is closed, which is why this happens inside the
                // state check.
                if (m_Connection.State != ConnectionState.Open)
                {
                    m_Connection.ConnectionString = m_ConnectionString;
                    try
                    {
                        m_Connection.Open();
                    }
                    catch (System.Exception e)
                    {
                        // Abbruch bei ungültigem Connectionstring
                        exc = e;
                        throw exc;
                    }
                }
            }
            return m_Connection;
        }


        private string ReadConnectionString(string FilePath)
        {
            string strReturn = null;

            try
            {
                // Verbindungszeichenfolge einlesen
               System.IO.StreamReader objReader = System.IO.File.OpenText(FilePath);
                strReturn = objReader.ReadToEnd(); // Funktionswert belegen
            }
            catch (System.Exception e)
            {
                throw (e);
            }

            return strReturn;
        }


		public void CloseDataSource()
        {
            if (m_Connection != null)
            {
                if (m_Connection.State == ConnectionState.Open) m_Connection.Close();
                // Nulling the field makes the next OpenDataSource build a fresh connection rather
                // than reopen this one.
                m_Connection = null;
            }
        }


		public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
        { 

            DataSet ds = new DataSet(); 
            OdbcDataAdapter adapter = new OdbcDataAdapter(); 

            try
            {
                // OpenDataSource has already opened the connection, so Fill leaves it open
                // afterwards, and closing it is left to the MustClose flag in finally.
                adapter.SelectCommand = new OdbcCommand(QueryString, OpenDataSource()); 
				// A TableName such as "term" fills ds.Tables["term"]. A blank or whitespace-only
				// name falls back to Fill's default table name. A null name throws inside the try,
				// and finally still runs.
				if (TableName.Trim().Length>0) 
					adapter.Fill(ds, TableName); 
				else 
					adapter.Fill(ds);
            }
            catch (System.Exception e) {
                // Fehler weitergeben
                throw (e);
            }
            finally
            {
                // Verbindung am Schluß immer schließen
                if (MustClose) CloseDataSource();
            }

            return ds;

		}

		public DataSet SelectSqlData(string QueryString, string TableName)
        { 
			// Passing false leaves the shared connection open for the next call.
			return SelectSqlData(QueryString, TableName, false);
		}


		public DataSet SelectSqlData(string QueryString)
        { 
			// Passing an empty table name lets Fill choose the table name.
			return SelectSqlData(QueryString, "", false);
		}


		public DataView SelectSqlData_DataView(string QueryString, string TableName, 
			int ColumnNumber, string SortColumn, bool MustClose)
        { 

			DataSet       ds = new DataSet(); 
            DataView      dv = new DataView(); 
            OdbcDataAdapter adapter = new OdbcDataAdapter(); 
            try
            { 
                adapter.SelectCommand = new OdbcCommand(QueryString, OpenDataSource()); 
				if (TableName.Trim().Length>0) 
					adapter.Fill(ds, TableName); 
				else 
					adapter.Fill(ds); 
                // ColumnNumber indexes ds.Tables. A single SELECT fills only table 0, so an index
                // of 1 throws IndexOutOfRangeException.
                dv = ds.Tables[ColumnNumber].DefaultView; 
                // SortColumn uses DataView.Sort syntax, for example "Name DESC". An empty string
                // leaves the rows in query order.
                dv.Sort = SortColumn; 
            }
            catch (System.Exception e) {
                // Fehler weitergeben
                throw (e);
            }
            finally
            {
                // Verbindung am Schluß immer schließen
                if (MustClose) CloseDataSource();
            }
            return dv; 

		}


		public DataView SelectSqlData_DataView(string QueryString, string TableName, 
			int ColumnNumber, string SortColumn)
        { 
            return SelectSqlData_DataView(QueryString, TableName, ColumnNumber, SortColumn, false);
		}


		public DataView SelectSqlData_DataView(string QueryString, int ColumnNumber, 
			string SortColumn, bool MustClose)
        { 
            // An empty table name sends Fill to its default naming, so ColumnNumber 0 picks that
            // table.
            return SelectSqlData_DataView(QueryString, "", ColumnNumber, SortColumn, MustClose);
		}


		public void InsertSqlData(string InsertString, bool MustClose)
        { 
            OdbcDataAdapter adapter = new OdbcDataAdapter();
            try
            {
                // The adapter only holds the command here. ExecuteNonQuery runs the text as given,
                // so the statement itself decides what is changed.
                adapter.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());
                adapter.InsertCommand.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                // Fehler weitergeben
                throw (e);
            }
            finally
            {
                // Verbindung am Schluß immer schließen
                if (MustClose) CloseDataSource();
            }

		}


		public void InsertSqlData(string InsertString)
        { 
            InsertSqlData(InsertString, false);
		}


		public void DeleteSQLData(string DeleteString, bool MustClose)
        { 
            OdbcDataAdapter adapter = new OdbcDataAdapter();
            try
            {
                adapter.DeleteCommand = new OdbcCommand(DeleteString, OpenDataSource());
                adapter.DeleteCommand.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                // Fehler weitergeben
                throw (e);
            }
            finally
            {
                // Verbindung am Schluß immer schließen
                if (MustClose) CloseDataSource();
            }
		}


		public void DeleteSQLData(string DeleteString)
        { 
            DeleteSQLData(DeleteString, false);
		}


		public void UpdateSQLData(string UpdateString, bool MustClose)
        { 
            OdbcDataAdapter adapter = new OdbcDataAdapter();
            try
            {
                adapter.UpdateCommand = new OdbcCommand(UpdateString, OpenDataSource());
                adapter.UpdateCommand.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                // Fehler weitergeben
                throw (e);
            }
            finally
            {
                // Verbindung am Schluß immer schließen
                if (MustClose) CloseDataSource();
            }

		}


		public void UpdateSQLData(string UpdateString)
        { 
			UpdateSQLData(UpdateString, false);
		}

	}
}
