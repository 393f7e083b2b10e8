// A small working stand-in for the Jet OLE DB provider that the export writes its workbook with (invariant name System.Data.OleDb):
// the workbook named by "data source=" is a text file of sheets, each a line "[Sheet]" followed by CSV lines (header, then rows).
// It carries out "INSERT INTO [Sheet$] (A, B) VALUES (?, ?)" and "UPDATE [Sheet$] Set A = ? WHERE B = ?" with ? parameters
// (or numbers written in the statement); a column that a sheet lacks is added to it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OleDbSheets
{
    // Mono's DbProviderFactories reads neither <system.data> from Web.config nor its own registrations: this module,
    // registered in Web.config, points the System.Data.OleDb row of its provider table at this factory.
    public class Registration : System.Web.IHttpModule
    {
        static bool registered;

        public void Init(System.Web.HttpApplication application)
        {
            lock (typeof(Registration))
            {
                if (registered) return;
                registered = true;
            }
            DbProviderFactories.GetFactoryClasses();
            var table = (DataTable)typeof(DbProviderFactories).GetField("_providerTable", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            table.Columns["AssemblyQualifiedName"].ReadOnly = false;
            foreach (DataRow row in table.Rows)
                if ((string)row["InvariantName"] == "System.Data.OleDb") row["AssemblyQualifiedName"] = typeof(SheetsFactory).AssemblyQualifiedName;
        }

        public void Dispose() { }
    }

    public sealed class SheetsFactory : DbProviderFactory
    {
        public static readonly SheetsFactory Instance = new SheetsFactory();
        public override DbConnection CreateConnection() { return new SheetsConnection(); }
        public override DbCommand CreateCommand() { return new SheetsCommand(); }
        public override DbParameter CreateParameter() { return new SheetsParameter(); }
    }

    public class SheetsConnection : DbConnection
    {
        ConnectionState state = ConnectionState.Closed;
        public override string ConnectionString { get; set; }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return Regex.Match(ConnectionString ?? "", "data source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim(); } }
        /// <summary>
        /// The server version here is always "1" and is given even while the connection is closed,
        /// whereas OleDbConnection reports the data source's version and throws
        /// InvalidOperationException when closed.
        /// </summary>
        public override string ServerVersion { get { return "1"; } }
        public override ConnectionState State { get { return state; } }
        public override void Open() { if (!File.Exists(DataSource)) throw new FileNotFoundException("No workbook", DataSource); state = ConnectionState.Open; }
        public override void Close() { state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { }
        /// <summary>
        /// Starting a transaction throws NotSupportedException in this stub, whereas
        /// OleDbConnection.BeginTransaction starts a transaction on the data source.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { return new SheetsCommand { Connection = this }; }
    }

    public class SheetsParameter : DbParameter
    {
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override string SourceColumn { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override int Size { get; set; }
        public override void ResetDbType() { }
    }

    public class SheetsCommand : DbCommand
    {
        readonly Params parameters = new Params();
        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout starts at 0 here, while OleDbCommand defaults to 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, whereas OleDbCommand.Prepare creates a prepared
        /// statement on the data source.
        /// </summary>
        public override void Prepare() { }
        /// <summary>
        /// ExecuteScalar gives the number of rows the statement changed, unlike ADO.NET commands,
        /// where it gives the first column of the first row of the result.
        /// </summary>
        public override object ExecuteScalar() { return ExecuteNonQuery(); }
        protected override DbParameter CreateDbParameter() { return new SheetsParameter(); }
        /// <summary>
        /// ExecuteReader always throws NotSupportedException here, while OleDbCommand returns a
        /// data reader over the rows that a query yields.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw new NotSupportedException("Only INSERT and UPDATE"); }

        public override int ExecuteNonQuery()
        {
            string path = ((SheetsConnection)Connection).DataSource;
            var values = new Queue<string>(parameters.Items.Select(p => Convert.ToString(p.Value)));
            Func<string, string> value = v => v.Trim() == "?" ? values.Dequeue() : v.Trim().Trim('\'');
            Dictionary<string, List<List<string>>> book = Read(path);
            Match m = Regex.Match(CommandText, @"^\s*INSERT\s+INTO\s+\[(\w+)\$\]\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            int count = 0;
            if (m.Success)
            {
                List<List<string>> sheet = Sheet(book, m.Groups[1].Value);
                string[] cols = m.Groups[2].Value.Split(','), vals = m.Groups[3].Value.Split(',');
                var row = Enumerable.Repeat("", sheet[0].Count).ToList();
                for (int i = 0; i < cols.Length; i++) Set(sheet, row, cols[i].Trim(), value(vals[i]));
                sheet.Add(row);
                count = 1;
            }
            else
            {
                m = Regex.Match(CommandText, @"^\s*UPDATE\s+\[(\w+)\$\]\s+Set\s+(\w+)\s*=\s*(\S+)\s+WHERE\s+(\w+)\s*=\s*(\S+)\s*$", RegexOptions.IgnoreCase);
                if (!m.Success) throw new NotSupportedException("Statement not understood: " + CommandText);
                List<List<string>> sheet = Sheet(book, m.Groups[1].Value);
                string newValue = value(m.Groups[3].Value), key = value(m.Groups[5].Value);
                Set(sheet, null, m.Groups[2].Value, null);
                int set = sheet[0].IndexOf(m.Groups[2].Value), where = sheet[0].IndexOf(m.Groups[4].Value);
                foreach (List<string> row in sheet.Skip(1))
                    if (where >= 0 && row[where] == key) { row[set] = newValue; count++; }
            }
            Write(path, book);
            return count;
        }

        static List<List<string>> Sheet(Dictionary<string, List<List<string>>> book, string name)
        {
            if (!book.ContainsKey(name)) book[name] = new List<List<string>> { new List<string>() };
            return book[name];
        }

        // Sets a column of a row, adding the column to the sheet when it has none of that name.
        static void Set(List<List<string>> sheet, List<string> row, string column, string v)
        {
            if (!sheet[0].Contains(column)) foreach (List<string> r in sheet.Concat(row == null ? new List<string>[0] : new[] { row })) r.Add(r == sheet[0] ? column : "");
            if (row != null) row[sheet[0].IndexOf(column)] = v;
        }

        public static Dictionary<string, List<List<string>>> Read(string path)
        {
            var book = new Dictionary<string, List<List<string>>>();
            List<List<string>> sheet = null;
            foreach (string line in File.ReadAllLines(path))
                if (line.StartsWith("[") && line.EndsWith("]")) book[line.Trim('[', ']')] = sheet = new List<List<string>>();
                else if (sheet != null) sheet.Add(Regex.Matches(line, "\"((?:[^\"]|\"\")*)\"").Cast<Match>().Select(c => c.Groups[1].Value.Replace("\"\"", "\"")).ToList());
            foreach (var s in book.Values) if (s.Count == 0) s.Add(new List<string>());
            return book;
        }

        static void Write(string path, Dictionary<string, List<List<string>>> book)
        {
            var text = new StringBuilder();
            foreach (var sheet in book)
            {
                text.AppendLine("[" + sheet.Key + "]");
                foreach (List<string> row in sheet.Value)
                    text.AppendLine(string.Join(",", row.Select(c => "\"" + (c ?? "").Replace("\"", "\"\"").Replace("\r", " ").Replace("\n", " ") + "\"")));
            }
            File.WriteAllText(path, text.ToString());
        }

        class Params : DbParameterCollection
        {
            public readonly List<DbParameter> Items = new List<DbParameter>();
            public override int Count { get { return Items.Count; } }
            public override object SyncRoot { get { return Items; } }
            public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
            public override void AddRange(Array values) { foreach (object v in values) Add(v); }
            public override void Clear() { Items.Clear(); }
            public override bool Contains(object value) { return Items.Contains((DbParameter)value); }
            public override bool Contains(string value) { return Items.Any(p => p.ParameterName == value); }
            public override void CopyTo(Array array, int index) { ((System.Collections.ICollection)Items).CopyTo(array, index); }
            public override System.Collections.IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
            public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }
            public override int IndexOf(string parameterName) { return Items.FindIndex(p => p.ParameterName == parameterName); }
            public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }
            public override void Remove(object value) { Items.Remove((DbParameter)value); }
            public override void RemoveAt(int index) { Items.RemoveAt(index); }
            public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
            protected override DbParameter GetParameter(int index) { return Items[index]; }
            protected override DbParameter GetParameter(string parameterName) { return Items[IndexOf(parameterName)]; }
            protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }
            protected override void SetParameter(string parameterName, DbParameter value) { Items[IndexOf(parameterName)] = value; }
        }
    }
}
