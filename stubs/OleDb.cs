// Stand-in for System.Data.OleDb and the Access (Jet) engine, which Mono does not have
// (its OleDb throws NotImplementedException). Only the members that DatabaseAccess calls.
// It runs the site's Jet SQL on SQLite through Mono.Data.Sqlite: TOP n becomes LIMIT n,
// Int(), Now(), DateDiff('d', …) and Format(…) are SQLite functions, |DataDirectory| is
// App_Data, and duplicated column names keep their table prefix as Jet names them.
// Rows are read at once, so a reader left open holds no lock on the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetInt));
            SqliteFunction.RegisterFunction(typeof(JetNow));
            SqliteFunction.RegisterFunction(typeof(JetDateDiff));
            SqliteFunction.RegisterFunction(typeof(JetFormat));
        }

        /// <summary>
        /// Only Data Source is read from the connection string. Provider and any other keys, which
        /// OleDbConnection uses to choose its provider, are ignored.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            string file = Regex.Match(connectionString, @"Data Source=([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value;
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            sqlite = new SqliteConnection("Data Source=" + file.Replace("|DataDirectory|", dataDirectory + Path.DirectorySeparatorChar));
        }

        public void Open()
        {
            sqlite.Open();
            using (SqliteCommand pragma = new SqliteCommand("PRAGMA short_column_names=0; PRAGMA busy_timeout=5000", sqlite))
            {
                pragma.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            sqlite.Close();
        }
    }

    public class OleDbCommand
    {
        internal SqliteCommand command;

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            command = new SqliteCommand(Jet.Top(sql), connection.sqlite);
        }

        public OleDbParameterCollection Parameters
        {
            get { return new OleDbParameterCollection(command); }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Jet.Table(command));
        }

        public object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }

    public class OleDbParameterCollection
    {
        private SqliteCommand command;

        internal OleDbParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// The SQLite command binds each parameter by its name, whereas OleDb ignores the names and
        /// binds parameters in the order they are added.
        /// </summary>
        public void AddWithValue(string name, object value)
        {
            command.Parameters.Add(new SqliteParameter(name, value));
        }
    }

    public class OleDbDataReader
    {
        private DataTable table;
        private int row = -1;

        internal OleDbDataReader(DataTable table)
        {
            this.table = table;
        }

        public bool Read()
        {
            return ++row < table.Rows.Count;
        }

        public object this[string name]
        {
            // An unknown column name throws ArgumentException from DataRow here, where
            // OleDbDataReader throws IndexOutOfRangeException.
            get { return table.Rows[row][name]; }
        }

        /// <summary>
        /// Close does nothing in this stub, whereas the real OleDbDataReader's Close frees the
        /// connection for other commands.
        /// </summary>
        public void Close()
        {
        }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand command;

        public OleDbDataAdapter(string sql, OleDbConnection connection)
        {
            command = new OleDbCommand(sql, connection);
        }

        public int Fill(DataSet dataSet)
        {
            DataTable table = Jet.Table(command.command);
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }
    }

    internal static class Jet
    {
        // "select [distinct] top n …" becomes "select [distinct] … limit n", at every depth.
        public static string Top(string sql)
        {
            Match m = Regex.Match(sql, @"\bselect\s+(distinct\s+)?top\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                return sql;
            }
            int depth = 0, end = m.Index;
            bool quoted = false;
            for (; end < sql.Length; end++)
            {
                char c = sql[end];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')' && --depth < 0) break;
            }
            int body = m.Index + m.Length;
            return Top(sql.Substring(0, m.Index) + "select " + m.Groups[1].Value + sql.Substring(body, end - body) + " limit " + m.Groups[2].Value + sql.Substring(end));
        }

        // Reads every row; "a.id" is named "id" unless another column is "id" too.
        public static DataTable Table(SqliteCommand command)
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                List<string> bare = new List<string>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    bare.Add(Regex.Replace(reader.GetName(i), @"^\w+\.(\w+)$", "$1"));
                }
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(bare.FindAll(n => n == bare[i]).Count > 1 ? reader.GetName(i) : bare[i]);
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return table;
        }
    }

    [SqliteFunction(Name = "int", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetInt : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0] is DBNull || args[0].ToString().Trim() == "" ? (object)DBNull.Value : (long)Math.Floor(Convert.ToDouble(args[0]));
        }
    }

    [SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class JetNow : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    // DateDiff('d', a, b): the days from a to b, counted by their dates.
    [SqliteFunction(Name = "DateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class JetDateDiff : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] is DBNull || args[2] is DBNull)
            {
                return DBNull.Value;
            }
            return (long)(Convert.ToDateTime(args[2]).Date - Convert.ToDateTime(args[1]).Date).TotalDays;
        }
    }

    // Format(date, 'yyyy-mm-dd'): in Jet's format, mm is the month.
    [SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class JetFormat : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
            {
                return DBNull.Value;
            }
            return Convert.ToDateTime(args[0]).ToString(args[1].ToString().Replace("mm", "MM"));
        }
    }
}
