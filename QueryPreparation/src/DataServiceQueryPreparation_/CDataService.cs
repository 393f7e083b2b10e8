using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.IO;
using System.Xml.Schema;

namespace DataServiceQueryPreparation_
{
	public class CDataService : System.ComponentModel.Component
	{
		#region Private Members
		
		/// <summary>
		/// This is a fixed ODBC data source name, so the driver, server and database come from the
		/// machine's ODBC configuration and not from this code.
		/// </summary>
		private const string m_ConnectionString = "DSN=TelveVex";
		/// <summary>
		/// One connection per instance is shared by every call, so an instance should not be used
		/// from several threads at once.
		/// </summary>
		private System.Data.Odbc.OdbcConnection m_Connection = null;

		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor
		public CDataService(System.ComponentModel.IContainer container)
		{
			/// <summary>
			/// Required for Windows.Forms Class Composition Designer support
			/// </summary>
			container.Add(this);
			InitializeComponent();

		}

		public CDataService()
		{
			InitializeComponent();
		}
		#endregion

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
				CloseDataSource();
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
			components = new System.ComponentModel.Container();
		}
		# endregion
		
		#region Public methods
		/// <summary>
		/// Opens the connection lazily and reuses it while it is open. If it exists but is closed,
		/// it is reopened with the same data source. The returned connection is the shared one and
		/// is closed only through CloseDataSource.
		/// </summary>
		public OdbcConnection OpenDataSource()
		{
			if ((m_Connection == null))
			{
				try
				{
					m_Connection=new OdbcConnection(m_ConnectionString);
					m_Connection.Open();
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			else if ((m_Connection.State != ConnectionState.Open))
			{
				// The connection string can be assigned only while the connection is closed, and
				// this branch guarantees that.
				m_Connection.ConnectionString=m_ConnectionString;
				try
				{
					m_Connection.Open();
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			return m_Connection;
		}
		/// <summary>
		/// Reads the connection param from file, may or may not need it
		/// used with DSN less connection
		/// Format
		/// Driver={SQL Server};Server=server1;Database=SomeDb
		/// </summary>
		private string ReadConnectionString(string FilePath)
		{
			string ret=null;
			try
			{
				StreamReader oText = File.OpenText (FilePath);
				ret= oText.ReadToEnd();
			}
			catch (Exception e)
			{
				throw e;
			}
			return ret;
		}
		public void CloseDataSource()
		{
			// The field is cleared so the next OpenDataSource creates a fresh connection instead
			// of reopening this one.
			if (m_Connection != null)
			{
                if ((m_Connection.State == ConnectionState.Open)) m_Connection.Close();
                m_Connection = null;
			}
		}
		#endregion

		#region Select Methods
		
		/// <summary>
		/// Selects a SQL data and returns a dataset
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <param name="TableName">Table Name for Return Set</param>
		/// <param name="MustClose">Close the connection after query execution</param>
		/// <returns>DataSet</returns>
		public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
		{
			DataSet dataset = new DataSet();
			OdbcDataAdapter DataAdapter = new OdbcDataAdapter();

			try
			{
				DataAdapter.SelectCommand = new OdbcCommand(QueryString,OpenDataSource());
				// TableName must not be null, because Trim would throw. An empty or blank name
				// lets Fill use the default table name "Table".
				if(TableName.Trim().Length>0)
					DataAdapter.Fill(dataset,TableName);
				else
					DataAdapter.Fill(dataset);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The connection is closed only when asked. With MustClose false it stays open for
				// the next call on this instance, even after an exception.
				if(MustClose)
					CloseDataSource();
			}
			return dataset;
		}
		
		/// <summary>
		/// Overloaded. Selects a SQL data and returns a dataset
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <param name="TableName">Table Name for Return Set</param>
		/// <returns>DataSet</returns>
		public DataSet SelectSqlData(string QueryString, string TableName)
		{
			// This overload keeps the connection open.
			return SelectSqlData(QueryString, TableName,false);
		}

		/// <summary>
		/// Overloaded. Selects a SQL data and returns a dataset
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <returns>DataSet</returns>
		public DataSet SelectSqlData(string QueryString)
		{
			// With an empty name, the result table gets the default name "Table".
			return SelectSqlData(QueryString,"",false);
		}
		/// <summary>
		/// Selects a SQL data and returns a DataView for DataGrid Binding
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <param name="TableName">Table Name for Return Set</param>
		/// <param name="ColumnNumber">The column number to be used for Sort of return dataset </param>
		/// <param name="SortColumn">Sort Column</param>
		/// <param name="MustClose">Close the connection after query execution</param>
		/// <returns>DataView</returns>
		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn, bool MustClose)
		{
			DataSet dataset = new DataSet();
			DataView dataview = new DataView();
			OdbcDataAdapter DataAdapter = new OdbcDataAdapter();
			
			try
			{
				DataAdapter.SelectCommand = new OdbcCommand(QueryString,OpenDataSource());
				if(TableName.Trim().Length>0)
					DataAdapter.Fill(dataset,TableName);
				else
					DataAdapter.Fill(dataset);
				// ColumnNumber is used as an index into the DataSet's tables, not into the
				// columns. Use 0 when the query returns one result set, since an index past the
				// last table throws.
				dataview=dataset.Tables[ColumnNumber].DefaultView;
				// Sort takes column names with optional ASC or DESC, such as "Name DESC". An empty
				// string leaves the rows in query order.
				dataview.Sort = SortColumn;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(MustClose)
					CloseDataSource();
			}
			return dataview;
		}
		/// <summary>
		/// Overloaded. Selects a SQL data and returns a DataView for DataGrid Binding
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <param name="TableName">Table Name for Return Set</param>
		/// <param name="ColumnNumber">The column number to be used for Sort of return dataset </param>
		/// <param name="SortColumn">Sort Column</param>
		/// <returns>DataView</returns>
		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn)
		{
			return SelectSqlData_DataView(QueryString, TableName, ColumnNumber, SortColumn, false);
		}
		/// <summary>
		/// Overloaded. Selects a SQL data and returns a DataView for DataGrid Binding
		/// </summary>
		/// <param name="QueryString">SQL Query</param>
		/// <param name="ColumnNumber">The column number to be used for Sort of return dataset </param>
		/// <param name="SortColumn">Sort Column</param>
		/// <param name="MustClose">Close the connection after query execution</param>
		/// <returns>DataView</returns>
		public DataView SelectSqlData_DataView(string QueryString, int ColumnNumber, string SortColumn, bool MustClose)
		{
			// With an empty table name, index 0 is the table named "Table".
			return SelectSqlData_DataView(QueryString, "", ColumnNumber, SortColumn, MustClose);
		}
		#endregion

		#region Insert Methods
		/// <summary>
		/// Inserts the record
		/// </summary>
		/// <param name="InsertString">Insert SQL Command</param>
		/// <param name="MustClose">Close data connection</param>
		public void InsertSqlData(string InsertString, bool MustClose)
		{
			OdbcDataAdapter DataAdapter = new OdbcDataAdapter();
			try
			{
				// The adapter only holds the command, which is executed directly. The statement
				// text is sent exactly as given, with no parameters added.
				DataAdapter.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());
				// The affected row count returned here is discarded, so a statement that matches
				// no rows is not reported.
				DataAdapter.InsertCommand.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(MustClose) CloseDataSource();
			}
		}
		/// <summary>
		/// overloaded insert method
		/// </summary>
		public void InsertSqlData(string InsertString)
		{
			InsertSqlData(InsertString, false);
		}
		#endregion 

		#region Delete Methods
		/// <summary>
		/// Deletes the specified records
		/// </summary>
		/// <param name="DeleteString">Delete SQL Command</param>
		/// <param name="MustClose">Close data connection</param>
		public void DeleteSQLData(string DeleteString, bool MustClose)
		{
			OdbcDataAdapter DataAdapter = new OdbcDataAdapter();
			try
			{
				DataAdapter.DeleteCommand = new OdbcCommand(DeleteString, OpenDataSource());
				// The row count is not returned, so callers cannot tell whether anything was
				// deleted.
				DataAdapter.DeleteCommand.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(MustClose) CloseDataSource();
			}
		}
		/// <summary>
		/// overloaded method to delete data
		/// </summary>
		public void DeleteSQLData(string DeleteString)
		{
			DeleteSQLData(DeleteString, false);
		}
		#endregion 

		#region Update Methods
		/// <summary>
		/// Updates the specified records
		/// </summary>
		/// <param name="UpdateString">Update SQL Command</param>
		/// <param name="MustClose">Close data connection</param>
		public void UpdateSQLData(string UpdateString, bool MustClose)
		{
			OdbcDataAdapter DataAdapter = new OdbcDataAdapter();
			try
			{
				DataAdapter.UpdateCommand = new OdbcCommand(UpdateString, OpenDataSource());
				// Zero matched rows is not reported as an error.
				DataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(MustClose) CloseDataSource();
			}
		}
		/// <summary>
		/// overloaded method to update data
		/// </summary>
		public void UpdateSQLData(string UpdateString)
		{
			UpdateSQLData(UpdateString, false);
		}
		#endregion 
		
	}
}
