/*
 * Wraps one ODBC connection to a fixed data source and runs SQL text through it: selects fill a
 * DataSet or return a sorted DataView, while insert, delete and update run as non-queries. Every
 * operation gets its connection from OpenDataSource, which creates the connection on first use and
 * reopens it when it is not open, so callers never open it themselves. The one connection is
 * shared across calls and stays open unless a caller passes MustClose as true or the component is
 * disposed; both paths go through CloseDataSource. Overloads without MustClose leave the
 * connection open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace ClassComponents
{
    /// <summary>
    /// Database manager
    /// </summary>
    public class CDataService : Component
    {
        /// <summary>
        /// Every open, including reopening an existing connection, uses this constant data source
        /// name.
        /// </summary>
        private const string m_ConnectionString = "DSN=TelveVex";

        // Connection to the database
        private OdbcConnection m_Connection;
        
        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Adding this component to the given container lets that container dispose it, which in
        /// turn closes the shared connection.
        /// </summary>
        public CDataService(IContainer container)
        {
            /// Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        public CDataService()
        {
            /// This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on explicit disposal; on the finalizer path the
            // connection is left alone.
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // Closes the shared connection, so disposal releases it even when callers never
                // passed MustClose.
                CloseDataSource();
            }
            base.Dispose(disposing);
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
        #endregion

        public OdbcConnection OpenDataSource()
        {
            // The connection is created lazily, the first time any query runs.
            if (m_Connection == null)
            {
                // Create the connection to the server
                try
                {
                    m_Connection = new OdbcConnection(m_ConnectionString);
                    m_Connection.Open();
                }
                catch (Exception exp)
                {
                    throw exp;
                }
            }
            else
            {
                // Reached when an earlier connection object still exists but is not Open, for
                // example after it was closed through another reference; the same object is
                // reopened with the constant string instead of being replaced.
                if (m_Connection.State != ConnectionState.Open)
                {
                    m_Connection.ConnectionString = m_ConnectionString;
                    try
                    {
                        m_Connection.Open();
                    }
                    catch (Exception exp)
                    {
                        throw exp;
                    }
                }
            }

            // Callers get the shared instance itself, so closing it elsewhere leaves the field set
            // and the next call reopens it.
            return m_Connection;
        }

        /// <summary>
        /// Returns the whole text of the file at FilePath, untrimmed, as a connection string; any
        /// I/O failure is rethrown.
        /// </summary>
        private string ReadConnectionString(string FilePath)
        {
            string ConnectionString = null;

            try
            {
                StreamReader tsrConnStr = File.OpenText(FilePath);
                ConnectionString = tsrConnStr.ReadToEnd();
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return ConnectionString;
        }
        
        /// <summary>
        /// Close the connection
        /// </summary>
        public void CloseDataSource()
        {
            // Does nothing when there is no connection or it is not in the Open state.
            if (m_Connection != null)
            {
                if (m_Connection.State == ConnectionState.Open)
                {
                    m_Connection.Close();
                    // Clearing the field makes the next OpenDataSource build a new connection
                    // rather than reopen this one.
                    m_Connection = null;
                }
            }
        }

        /// <summary>
        /// Query the database
        /// </summary>
        /// <param name="QueryString">SQL query</param>
        /// <param name="TableName">Table name that can be used</param>
        /// <param name="MustClose">Close connection after select</param>
        /// <returns></returns>
        public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
        {
            // A fresh DataSet per call; with an empty TableName, Fill names the first result table
            // Table.
            DataSet tds = new DataSet();

            OdbcDataAdapter toda = new OdbcDataAdapter();

            try
            {
                toda.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());
                // TableName must not be null because Trim is called on it; a whitespace-only name
                // counts as empty.
                if (TableName.Trim().Length > 0)
                    toda.Fill(tds, TableName);
                else
                    toda.Fill(tds);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // Runs in finally, so with MustClose set the connection is closed even after a
                // failed query.
                if (MustClose == true)
                    CloseDataSource();
            }

            return tds;
        }

        public DataSet SelectSqlData(string QueryString, string TableName)
        {
            return SelectSqlData(QueryString, TableName, false);
        }

        /// <summary>
        /// Passes an empty table name, so the filled table gets the adapter's default name.
        /// </summary>
        public DataSet SelectSqlData(string QueryString)
        {
            return SelectSqlData(QueryString, "", false);
        }

        /// <summary>
        /// Query the database and return a data view
        /// </summary>
        /// <param name="QueryString">SQL string query</param>
        /// <param name="TableName">Table name that can be used</param>
        /// <param name="ColumnNumber">Column in the dataview required for the select</param>
        /// <param name="SortColumn">Expression used to sort the view</param>
        /// <param name="MustClose">Close connection after select</param>
        /// <returns></returns>
        public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn, bool MustClose)
        {
            DataSet ds = new DataSet();

            // Placeholder view, replaced by the table's default view when the fill succeeds.
            DataView dtVw = new DataView();

            OdbcDataAdapter tda = new OdbcDataAdapter();

            try
            {
                tda.SelectCommand = new OdbcCommand(QueryString, OpenDataSource());
                if (TableName.Trim().Length > 0)
                    tda.Fill(ds, TableName);
                else
                    tda.Fill(ds);

                // ColumnNumber indexes the DataSet's tables, not columns: 0 picks the first result
                // table, and an index past the table count throws.
                dtVw = ds.Tables[ColumnNumber].DefaultView;
                // SortColumn is a DataView sort expression such as "Name DESC"; an empty string
                // leaves rows in fill order.
                dtVw.Sort = SortColumn;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (MustClose == true)
                    CloseDataSource();
            }

            return dtVw;
        }

        public DataView SelectSqlData_DataView(string QueryString, string TableName, int ColumnNumber, string SortColumn)
        {
            return SelectSqlData_DataView(QueryString, TableName, ColumnNumber, SortColumn, false);

        }

        public DataView SelectSqlData_DataView(string QueryString, int ColumnNumber, string SortColumn, bool MustClose)
        {
            // Passes an empty table name, so ColumnNumber 0 selects the first default-named result
            // table.
            return SelectSqlData_DataView(QueryString, "", ColumnNumber, SortColumn, MustClose);
        }

        public void InsertSqlData(string InsertString, bool MustClose)
        {
            OdbcDataAdapter toda = new OdbcDataAdapter();

            try
            {
                toda.InsertCommand = new OdbcCommand(InsertString, OpenDataSource());

                // The adapter only holds the command; the statement runs directly and its affected
                // row count is discarded.
                toda.InsertCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (MustClose == true)
                    CloseDataSource();
            }
        }

        /// <summary>
        /// Leaves the connection open for later calls.
        /// </summary>
        public void InsertSqlData(string InsertString)
        {
            InsertSqlData(InsertString, false);
        }

        public void DeleteSQLData(string DeleteString, bool MustClose)
        {
            OdbcDataAdapter toda = new OdbcDataAdapter();

            try
            {
                toda.DeleteCommand = new OdbcCommand(DeleteString, OpenDataSource());

                // As with insert, the SQL text alone decides what runs, so any statement passed
                // here is executed.
                toda.DeleteCommand.ExecuteNonQuery();

            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (MustClose == true)
                    CloseDataSource();
            }
        }

        public void DeleteSQLData(string DeleteString)
        {
            DeleteSQLData(DeleteString, false);
        }

        public void UpdateSQLData(string UpdateString, bool MustClose)
        {
            OdbcDataAdapter toda = new OdbcDataAdapter();

            try
            {
                toda.UpdateCommand = new OdbcCommand(UpdateString, OpenDataSource());

                // Same pattern as insert and delete: the text is executed as given and the row
                // count discarded.
                toda.UpdateCommand.ExecuteNonQuery();

            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (MustClose == true)
                    CloseDataSource();
            }
        }

        public void UpdateSQLData(string UpdateString)
        {
            UpdateSQLData(UpdateString, false);
        }
    }
}
