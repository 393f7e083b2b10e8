using System;
using System.Data.Odbc;
using System.IO;
using System.Data; 
using System.ComponentModel;

namespace DataService_
{
	/// <summary>
	/// Summary description for CDataService.
	/// </summary>
	public class CDataService : System.ComponentModel.Component
	{
		/********************************************************************
		Constants and attributes
		********************************************************************/
		private string m_ConnectionString = "DSN=TelveVex";
		/// <summary>
		/// One connection per instance, reused across calls until CloseDataSource sets it back to
		/// null.
		/// </summary>
		private OdbcConnection m_Connection;

		/********************************************************************
		Constructor

		********************************************************************/
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CDataService(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public CDataService()
		{
			///
			/// This call is required by the Designer.
			///
			InitializeComponent();
		}

		/// <summary>
		/// The connection name selects the ODBC DSN ("TelveVex", "useradmin").
		/// </summary>
		public CDataService(string connectionName) : this()
		{
			m_ConnectionString = "DSN=" + connectionName;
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
			///
			/// This call is required by the Component Designer.
			///
			components = new System.ComponentModel.Container();
		}
		#endregion

		/********************************************************************
		OpenDataSource method

		The OpenDataSource method opens an ODBC data source using the 
		ADO.NET OdbcConnection and ConnectionString properties.  

		********************************************************************/
		public OdbcConnection OpenDataSource()
		{ 
			// If the Connection Exists, then use it.  Otherwise create a new Connection.
			if (m_Connection == null)
			{
				try
				{
					m_Connection = new OdbcConnection(m_ConnectionString);
					m_Connection.Open();
				}
				catch(Exception ex)
				{
					// Rethrowing with throw ex resets the stack trace to this method.
					throw ex;
				}
			}	
			else
			{
				if (m_Connection.State != ConnectionState.Open)
				{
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
			}
			return m_Connection;
		}
		/********************************************************************
		ReadConnectionString method

		The ReadConnectionString method reads the connection string out of a 
		file because we don't want hardcoded values in the code for flexibility.  
		********************************************************************/
		private string ReadConnectionString(string FilePath)
		{
			string connectionString = null;

			try
			{
				// Always a text file with a single line for the connection string.
				// Read the file using a StreamReader
				StreamReader sr= File.OpenText (FilePath);
				// The whole file is returned, including any trailing newline, and the reader is
				// not closed here.
				connectionString = sr.ReadToEnd ();
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return connectionString;
		}
		/********************************************************************
		CloseDataSource method

		The CloseDataSource method closes the ADO.NET OdbcConnection, but 
		checks for the availability of the object and its state first.    

		********************************************************************/
		public void CloseDataSource()
		{
			if (m_Connection != null)
			{
				if (m_Connection.State == ConnectionState.Open)
					m_Connection.Close();
				m_Connection = null;
			}
		}
		/********************************************************************
		SelectSqlData method

		The SelectSqlData method takes a SQL string representing a SELECT 
		query and returns a DataSet object.    

		********************************************************************/
		public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
		{
			OdbcDataAdapter Adapter = new OdbcDataAdapter();
			DataSet DataSet1 = new DataSet();

			try
			{
				// Configure the SELECT command using the data adapter's SelectCommand 
				Adapter.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());

				// The Fill method executes the SELECT command, creates a 
				// DataTable, if one does not exist, adds or refreshes rows in the table 
				// with retreived data.   

				// In order to set the DataTable name, so we can reference it in AddNew	state
				if (TableName.Trim().Length > 0)
					Adapter.Fill(DataSet1,TableName);
				else
					Adapter.Fill(DataSet1);

			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// With MustClose false, the connection stays open for the next call on this
				// instance.
				if(MustClose == true) //Only close if MustClose = true
					CloseDataSource();

			}
			return DataSet1;
		}

		public DataSet SelectSqlData(string QueryString, string TableName)
		{
			return SelectSqlData(QueryString, TableName, false);
		}


		
		public DataSet SelectSqlData(string QueryString)
		{
			return SelectSqlData(QueryString, "", false);
		}


		/********************************************************************
		SelectSqlData method

		The SelectSqlData method takes a SQL string representing a SELECT 
		query and returns a DataView object.    

		********************************************************************/
		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn, bool MustClose)
		{

			DataSet DataSet1 = new DataSet();
			DataView dv1 = new DataView();

			OdbcDataAdapter Adapter = new OdbcDataAdapter();

			try
			{
				Adapter.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());

				if (TableName.Trim().Length > 0)
					Adapter.Fill(DataSet1,TableName);

				else
				{
					Adapter.Fill(DataSet1);
				}

				// ColumnNumber is used as a table index into the DataSet, not as a column; an
				// index out of range throws.
				dv1 = DataSet1.Tables[ColumnNumber].DefaultView;
				dv1.Sort = SortColumn;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(MustClose == true)
					CloseDataSource();
			}

			return dv1;
		}


		public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn)
		{
			return SelectSqlData_DataView(QueryString, TableName, ColumnNumber, SortColumn, false);
		}

		public DataView SelectSqlData_DataView(string QueryString, int ColumnNumber, string SortColumn, bool MustClose)
		{

			return SelectSqlData_DataView(QueryString,"",ColumnNumber, SortColumn, MustClose);

		}


		//***************************************************************************
		//
		// InsertSqlData method
		//
		// The InsertSqlData method takes a SQL string representing an INSERT query 
		// that causes one row of data to be inserted into a database table.    
		//
		//***************************************************************************
		public void InsertSqlData(string InsertString, bool MustClose)
		{
			OdbcDataAdapter Adapter = new OdbcDataAdapter();

			try
			{
				// Configure the INSERT command using the data adapter's 
				// InsertCommand.
				Adapter.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());

				// Execute the INSERT command.
				Adapter.InsertCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}

			finally
			{
				if(MustClose == true)
					CloseDataSource();					
			}
		}

		// Runs an INSERT query whose values are given as positional (?) parameters.
		public void InsertSqlData(string InsertString, object[] Parameters, bool MustClose)
		{
			OdbcDataAdapter Adapter = new OdbcDataAdapter();

			try
			{
				Adapter.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());
				if (Parameters != null)
				{
					foreach (object parameter in Parameters)
						Adapter.InsertCommand.Parameters.AddWithValue("?", parameter ?? DBNull.Value);
				}

				Adapter.InsertCommand.ExecuteNonQuery();
			}
			finally
			{
				if(MustClose == true)
					CloseDataSource();
			}
		}

		public void InsertSqlData(string InsertString)
		{
			InsertSqlData(InsertString, false);
		}

		//***************************************************************************
		//
		// DeleteSqlData method
		//
		// The DeleteSqlData method takes a SQL string representing a DELETE query 
		// that causes rows of data to be deleted from a database table.    
		//
		//***************************************************************************
		public void DeleteSQLData(string DeleteString, bool MustClose)
		{
			OdbcDataAdapter dataAdapter = new OdbcDataAdapter();

			try
			{
				// Configure the DELETE command using the data dataAdapter's DeleteCommand.
				dataAdapter.DeleteCommand = new OdbcCommand(DeleteString, OpenDataSource());

				// Execute the DELETE command.
				dataAdapter.DeleteCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(MustClose == true)
					CloseDataSource();					
			}
		}

		public void DeleteSQLData(string DeleteString)
		{
			DeleteSQLData(DeleteString, false);
		}

		//***************************************************************************
		//
		// UpdateSqlData method
		//
		// The UpdateSqlData method takes a SQL string representing a UPDATE query 
		// that causes one row of data to be updated in a database table.    
		//
		//***************************************************************************
		public void UpdateSQLData(string UpdateString, bool MustClose)
		{
			OdbcDataAdapter dataAdapter = new OdbcDataAdapter();

			try
			{
				// Configure the UPDATE command using the data dataAdapter's UpdateCommand.
				dataAdapter.UpdateCommand = new OdbcCommand(UpdateString, OpenDataSource());

				// Execute the UPDATE command.
				dataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{	
				if(MustClose == true)
					CloseDataSource();
			}
		}

		public void UpdateSQLData(string UpdateString)
		{
			UpdateSQLData(UpdateString,false);
		}
	}
}
