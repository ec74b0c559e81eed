// Stand-in for System.Data.OleDb over the Jet engine, which no machine here has: the same class
// names, with only the members the program calls, handing the SQL to SQLite through
// Microsoft.Data.Sqlite. The connection string's Data Source is the database file. OLE DB's
// positional ? markers are bound in order. Jet keeps dates as dates; the date literals the code
// writes ('2026-3-5 1:2:3') are stored zero-padded ('2026-03-05 01:02:03'), so they sort by time.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private string dataSource;
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                // This stub reads only the Data Source key and drops every other key, Provider
                // included, and it also turns pooling off. The real OleDbConnection passes the
                // whole string to the named OLE DB provider.
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dataSource = part.Substring(eq + 1).Trim();
            }
            if (dataSource != null && System.IO.Path.DirectorySeparatorChar == '/')
                dataSource = dataSource.Replace('\\', '/');
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = dataSource;
            b.Pooling = false;
            Inner = new SqliteConnection(b.ToString());
        }

        public string DataSource { get { return dataSource; } }

        public ConnectionState State { get { return Inner.State; } }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }
    }

    public class OleDbTransaction : IDisposable
    {
        internal SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner) { Inner = inner; }

        public void Commit() { Inner.Commit(); }

        public void Rollback() { Inner.Rollback(); }

        public void Dispose() { Inner.Dispose(); }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter(parameterName, value);
            Add(p);
            return p;
        }
    }

    public class OleDbCommand : IDisposable
    {
        private static readonly Regex dateLiteral = new Regex(@"'(\d{4})-(\d{1,2})-(\d{1,2})(?: (\d{1,2}):(\d{1,2}):(\d{1,2}))?'");

        public OleDbCommand(string commandText) { CommandText = commandText; }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>
        /// Pads the date literals and numbers the ? markers outside quotes, in order.
        /// </summary>
        internal SqliteCommand Prepare()
        {
            string sql = dateLiteral.Replace(CommandText, m => "'" + m.Groups[1].Value + "-" + m.Groups[2].Value.PadLeft(2, '0') + "-" +
                m.Groups[3].Value.PadLeft(2, '0') + (m.Groups[4].Success ? " " + m.Groups[4].Value.PadLeft(2, '0') + ":" +
                m.Groups[5].Value.PadLeft(2, '0') + ":" + m.Groups[6].Value.PadLeft(2, '0') : "") + "'");
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            int n = 0;
            foreach (char c in sql)
            {
                if (c == '\'') quoted = !quoted;
                if (c == '?' && !quoted) sb.Append("@p" + n++);
                else sb.Append(c);
            }
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = sb.ToString();
            if (Transaction != null) cmd.Transaction = Transaction.Inner;
            for (int i = 0; i < Parameters.Count && i < n; i++)
            {
                object v = Parameters[i].Value;
                if (v is DateTime) v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                cmd.Parameters.AddWithValue("@p" + i, v ?? DBNull.Value);
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare()) return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare()) return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Disposing does nothing in this stub, unlike the library class, which releases its
        /// resources.
        /// </summary>
        public void Dispose() { }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand select;

        public OleDbDataAdapter(OleDbCommand selectCommand) { select = selectCommand; }

        /// <summary>
        /// Reads the result into a new table of the data set. A column declared as a date gives
        /// DateTime, one declared BIT gives bool, one holding only numbers gives decimal (Jet's
        /// currency and numeric columns), any other keeps what SQLite holds.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = select.Prepare())
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                int count = r.FieldCount;
                string[] declared = new string[count];
                List<object[]> rows = new List<object[]>();
                while (r.Read())
                {
                    object[] row = new object[count];
                    r.GetValues(row);
                    if (rows.Count == 0)
                        for (int i = 0; i < count; i++) declared[i] = r.GetDataTypeName(i).ToUpperInvariant();
                    rows.Add(row);
                }
                DataTable table = new DataTable();
                for (int i = 0; i < count; i++)
                {
                    // In this stub a column's type comes from its values, so a column holding only
                    // nulls, or mixing types, becomes object. The real OleDbDataAdapter takes each
                    // column's type from the provider's schema.
                    Type type = null;
                    foreach (object[] row in rows)
                    {
                        object v = row[i];
                        if (v == null || v is DBNull) continue;
                        if (declared[i].Contains("DATE") && v is string)
                        {
                            DateTime d;
                            if (DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) v = d;
                        }
                        else if (declared[i] == "BIT" && (v is long || v is double)) v = Convert.ToDouble(v) != 0;
                        else if (v is long || v is double) v = Convert.ToDecimal(v);
                        row[i] = v;
                        type = type == null || type == v.GetType() ? v.GetType() : typeof(object);
                    }
                    string name = r.GetName(i);
                    table.Columns.Add(table.Columns.Contains(name) ? name + i : name, type ?? typeof(object));
                }
                foreach (object[] row in rows)
                    table.Rows.Add(row);
                dataSet.Tables.Add(table);
                return rows.Count;
            }
        }
    }
}
