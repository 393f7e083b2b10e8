/*
 * Wraps one lazily opened ODBC connection to a fixed DSN and runs caller-built SQL text through
 * it. The connection is shared across calls: each query method gets it from OpenDataSource and
 * closes it only when MustClose is true. The overloads without MustClose leave it open for reuse
 * until CloseDataSource or Dispose. Errors are rethrown to the caller after the finally block has
 * run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Web;
using System.IO;
namespace QueryMatching
{
	public class CDataService : System.ComponentModel.Component
	{
		/// <summary>
		/// A DSN reference, so the driver and server come from the machine's ODBC configuration.
		/// </summary>
		private const string m_ConnectionString = "DSN=TelveVex"; 
		/// <summary>
		/// Null until the first OpenDataSource call, and null again after CloseDataSource.
		/// </summary>
		private OdbcConnection m_Connection;
		private System.ComponentModel.Container components = null;
		// constructor that enables the visual designer support
		public CDataService(System.ComponentModel.IContainer container)
		{
			// Registering with the container means disposing the container also disposes this
			// component, which closes the connection.
			container.Add(this);
			this.InitializeComponent();
		}
		// the default constructor provided by .NET
		public CDataService()
		{
			this.InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The shared connection is closed before the designer container is disposed.
				this.CloseDataSource();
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
		public OdbcConnection OpenDataSource()
		{
			// The existing object is reused. A new one is built only when the field is null, for
			// example on the first call or after CloseDataSource.
			if (m_Connection == null)
			{
				try
				{
					m_Connection = new OdbcConnection(m_ConnectionString);
					m_Connection.Open();
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			else if (m_Connection.State != ConnectionState.Open)
			{
				// The string is set again before reopening. ConnectionString can only be assigned
				// while the connection is not open.
				m_Connection.ConnectionString = m_ConnectionString;
				try
				{
					m_Connection.Open();
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			return m_Connection;
		}
		private string ReadConnectionString(string FilePath)
		{
			string conStr = null;
			try
			{
				// The whole file content becomes the connection string, including any trailing
				// newline.
				StreamReader reader = File.OpenText(FilePath);
				conStr = reader.ReadToEnd();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return conStr;
		}
		// close the current session
		public void CloseDataSource()
		{
			if (m_Connection != null)
			{
				// Close is called only when the state is Open, but the reference is dropped in
				// every case, so the next open builds a fresh connection.
				if (m_Connection.State == ConnectionState.Open) m_Connection.Close();
				m_Connection = null;
			}
		}
		// select
		public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
		{
			DataSet myDataSet = new DataSet();
			OdbcDataAdapter myCommand = new OdbcDataAdapter();
			try
			{
				// QueryString is executed exactly as given, so callers pass complete SQL text.
				myCommand.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());
				// A blank or whitespace TableName makes Fill use the default table name "Table". A
				// null TableName throws on Trim.
				if (TableName.Trim().Length > 0) myCommand.Fill(myDataSet, TableName);
				else myCommand.Fill(myDataSet);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Because this is in finally, MustClose closes the connection even when Fill
				// throws.
				if (MustClose) CloseDataSource();
			}
			return myDataSet;
		}
		// select
		// overloaded function for external calls with different subsets of different parameters.
		public DataSet SelectSqlData(string QueryString, string TableName) { return SelectSqlData(QueryString, TableName, false); }
		public DataSet SelectSqlData(string QueryString) { return SelectSqlData(QueryString, "", false); }
		// select data but return dataview result
		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn, bool MustClose)
		{
			DataSet myDataSet = new DataSet();
			DataView myDataView = new DataView();
			OdbcDataAdapter myCommand = new OdbcDataAdapter();
			try
			{
				myCommand.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());
				if (TableName.Trim().Length > 0) myCommand.Fill(myDataSet, TableName);
				else myCommand.Fill(myDataSet);
				// ColumnNumber selects a table of the DataSet by index, so 0 is the first result
				// set. An index past the last table throws, and the exception is rethrown.
				myDataView = myDataSet.Tables[ColumnNumber].DefaultView;
				// Takes a DataView sort expression such as "Name DESC". An empty string leaves the
				// rows in query order.
				myDataView.Sort = SortColumn;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (MustClose) CloseDataSource();
			}
			return myDataView;
		}
		// select data but return dataview result
		// overloaded function for external calls with different subsets of different parameters.
		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn) { return SelectSqlData_DataView(QueryString, TableName, ColumnNumber, SortColumn, false); }
		/// <summary>
		/// Passes an empty table name, so the filled table is named "Table".
		/// </summary>
		public DataView SelectSqlData_DataView(string QueryString, int ColumnNumber, string SortColumn, bool MustClose) { return SelectSqlData_DataView(QueryString, "", ColumnNumber, SortColumn, MustClose); }
		// insert
		public void InsertSqlData(string InsertString, bool MustClose)
		{
			OdbcDataAdapter myCommand = new OdbcDataAdapter();
			try
			{
				myCommand.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());
				// The adapter only holds the command. ExecuteNonQuery runs it at once, and the
				// affected-row count is discarded.
				myCommand.InsertCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (MustClose) CloseDataSource();
			}
		}
		// insert
		// overloaded function for external calls with different subsets of different parameters.
		public void InsertSqlData(string InsertString) { InsertSqlData(InsertString, false); }
		// delete
		public void DeleteSQLData(string DeleteString, bool MustClose)
		{
			OdbcDataAdapter myCommand = new OdbcDataAdapter();
			try
			{
				myCommand.DeleteCommand = new OdbcCommand(DeleteString, OpenDataSource());
				// Runs immediately, like the insert path. The affected-row count is not returned.
				myCommand.DeleteCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (MustClose) CloseDataSource();
			}
		}
		// delete
		// overloaded function for external calls with different subsets of different parameters.
		public void DeleteSQLData(string DeleteString) { DeleteSQLData(DeleteString, false); }
		// update
		public void UpdateSQLData(string UpdateString, bool MustClose)
		{
			OdbcDataAdapter myCommand = new OdbcDataAdapter();
			try
			{
				myCommand.UpdateCommand = new OdbcCommand(UpdateString, OpenDataSource());
				// Same pattern as the insert and delete paths: run at once, count discarded.
				myCommand.UpdateCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (MustClose) CloseDataSource();
			}
		}
		// update
		// overloaded function for external calls with different subsets of different parameters.
		public void UpdateSQLData(string UpdateString) { UpdateSQLData(UpdateString, false); }
	}
}
