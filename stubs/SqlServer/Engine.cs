// Stand-in for Microsoft SQL Server (see README): runs the statements of one session on its SQLite
// file through Mono.Data.Sqlite and gives the results in the types SQL Server would send them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Engine : IDisposable
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        readonly SqliteConnection connection;

        static Engine()
        {
            SqliteFunction.RegisterFunction(typeof(IsNumeric));
            SqliteFunction.RegisterFunction(typeof(Replicate));
            SqliteFunction.RegisterFunction(typeof(Len));
        }

        public Engine(string file)
        {
            // Sessions share the file: WAL lets readers go on beside a writer, and a writer waits its turn.
            connection = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL;");
            connection.Open();
            // A locked file is waited on for up to ten seconds, and then the statement fails. SQL
            // Server by default waits for a lock with no time limit.
            Scalar("PRAGMA busy_timeout = 10000", null);
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        /// <summary>
        /// SQLite refuses a BEGIN while a transaction is already open, so a second Begin fails
        /// here. SQL Server instead nests BEGIN TRANSACTION and counts the levels.
        /// </summary>
        public void Begin() { Scalar("BEGIN", null); }
        public void Commit() { Scalar("COMMIT", null); }
        public void Rollback() { Scalar("ROLLBACK", null); }

        public void Execute(string batch, List<Param> parameters, List<Result> results)
        {
            foreach (Step step in TSql.Parse(batch))
                Run(step, parameters, results);
        }

        void Run(Step step, List<Param> parameters, List<Result> results)
        {
            if (step == null) return;
            if (step.Condition != null)
            {
                step.Condition.Sql = "SELECT CASE WHEN " + step.Condition.Sql + " THEN 1 ELSE 0 END";
                bool yes = Convert.ToInt64(Scalar(step.Condition, parameters)) == 1;
                Run(yes ? step.Then : step.Else, parameters, results);
                return;
            }
            if (step.Truncate != null)
            {
                Scalar(step, parameters);
                if (Convert.ToInt64(Scalar("SELECT count(*) FROM sqlite_master WHERE name = 'sqlite_sequence'", null)) > 0)
                    Scalar(new Step { Sql = "DELETE FROM sqlite_sequence WHERE name = @t COLLATE NOCASE", Params = { "@t" } },
                        new List<Param> { new Param { Name = "@t", Value = step.Truncate } });
                results.Add(new Result());
                return;
            }
            if (step.IntoTable != null)
            {
                // SELECT … INTO: a new table with the columns and declared types of the select.
                List<string> columns = new List<string>();
                using (SqliteCommand probe = Command("SELECT * FROM (" + step.Sql + ") LIMIT 0", step, parameters))
                using (SqliteDataReader reader = probe.ExecuteReader())
                    for (int i = 0; i < reader.FieldCount; i++)
                        columns.Add("\"" + reader.GetName(i) + "\" " + reader.GetDataTypeName(i));
                Scalar("CREATE TABLE \"" + step.IntoTable + "\" (" + string.Join(", ", columns) + ")", null);
                step.Sql = "INSERT INTO \"" + step.IntoTable + "\" " + step.Sql;
                step.IntoTable = null;
            }
            using (SqliteCommand command = Command(step.Sql, step, parameters))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                Result result = new Result { CurCmd = step.CurCmd, HasCount = step.CurCmd != 0 };
                if (reader.FieldCount > 0)
                {
                    string[] declared = new string[reader.FieldCount];
                    result.Columns = new Column[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Columns[i] = new Column { Name = reader.GetName(i) };
                        try { declared[i] = reader.GetDataTypeName(i); }
                        catch (Exception) { declared[i] = ""; }
                    }
                    result.Rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = Value(reader, i);
                        result.Rows.Add(row);
                    }
                    for (int i = 0; i < result.Columns.Length; i++) Type(result.Columns[i], declared[i] ?? "", result.Rows, i);
                    result.Count = result.Rows.Count;
                }
                else
                    result.Count = reader.RecordsAffected;
                results.Add(result);
            }
        }

        object Scalar(string sql, List<Param> parameters)
        {
            return Scalar(new Step { Sql = sql }, parameters);
        }

        object Scalar(Step step, List<Param> parameters)
        {
            using (SqliteCommand command = Command(step.Sql, step, parameters))
                return command.ExecuteScalar();
        }

        SqliteCommand Command(string sql, Step step, List<Param> parameters)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            foreach (string name in step.Params)
            {
                Param p = parameters == null ? null : parameters.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (p == null) throw new InvalidOperationException("Must declare the scalar variable \"" + name + "\".");
                command.Parameters.Add(new SqliteParameter(name, ToSqlite(p.Value)));
            }
            return command;
        }

        /// <summary>Dates are kept as text that sorts and compares in time order.</summary>
        static object ToSqlite(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            return v;
        }

        static object Value(SqliteDataReader reader, int i)
        {
            try { return reader.GetValue(i); }
            catch (FormatException) { return reader.GetString(i); }
        }

        /// <summary>
        /// The TDS type of a column from its declared type, or from its values where it has none.
        /// Values that don't fit the declared type send the column as text.
        /// </summary>
        static void Type(Column c, string declared, List<object[]> rows, int i)
        {
            string d = declared.ToLowerInvariant();
            IEnumerable<object> values = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull));
            if (d == "")
            {
                if (values.Any() && values.All(v => v is long))
                    d = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? "int" : "bigint";
                else if (values.Any() && values.All(v => v is byte[])) d = "varbinary";
            }
            if (d.Contains("bigint")) Set(c, 0x26, 8);
            else if (d.Contains("smallint")) Set(c, 0x26, 2);
            else if (d.Contains("tinyint")) Set(c, 0x26, 1);
            else if (d.Contains("int")) Set(c, 0x26, 4);
            else if (d.Contains("bit")) Set(c, 0x68, 1);
            else if (d.Contains("date") || d.Contains("time")) Set(c, 0x6F, 8);
            else if (d.Contains("bin") || d.Contains("image") || d.Contains("blob")) Set(c, 0xA5, 0);
            else Set(c, 0xE7, 0);
            // SQLite keeps any value in any column, so values that don't fit the declared type can
            // reach this point. SQL Server enforces a column's type when values are stored, so it
            // never falls back to sending a column as text.
            try
            {
                foreach (object[] row in rows) row[i] = As(c, row[i]);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                Set(c, rows.Any(r => r[i] is byte[]) ? (byte)0xA5 : (byte)0xE7, 0);
                foreach (object[] row in rows) row[i] = As(c, row[i]);
            }
        }

        static void Set(Column c, byte type, byte length)
        {
            c.Type = type;
            c.Length = length;
        }

        static object As(Column c, object v)
        {
            if (v == null || v is DBNull) return null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (c.Type)
            {
                case 0x26:
                    long n = Convert.ToInt64(v, inv);
                    if ((c.Length == 4 && (n < int.MinValue || n > int.MaxValue)) || (c.Length == 2 && (n < short.MinValue || n > short.MaxValue)) || (c.Length == 1 && (n < 0 || n > 255)))
                        throw new OverflowException();
                    return n;
                case 0x68: return Convert.ToBoolean(v, inv);
                case 0x6F: return v is DateTime ? v : DateTime.Parse(Convert.ToString(v, inv), inv);
                case 0xA5: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(Convert.ToString(v, inv));
                default:
                    if (v is byte[]) throw new InvalidCastException();
                    return v is DateTime ? ((DateTime)v).ToString(DateFormat, inv) : Convert.ToString(v, inv);
            }
        }
    }

    [SqliteFunction(Name = "ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
    class IsNumeric : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            object v = args[0];
            double d;
            if (v == null || v is DBNull) return 0L;
            if (!(v is string)) return 1L;
            return double.TryParse(((string)v).Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? 1L : 0L;
        }
    }

    [SqliteFunction(Name = "REPLICATE", Arguments = 2, FuncType = FunctionType.Scalar)]
    class Replicate : SqliteFunction
    {
        /// <summary>
        /// Returns the whole repeated text. SQL Server cuts the result at 8000 bytes unless the
        /// input is of a max type.
        /// </summary>
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return null;
            long n = Convert.ToInt64(args[1], CultureInfo.InvariantCulture);
            if (n < 0) return null;
            return string.Concat(Enumerable.Repeat(Convert.ToString(args[0], CultureInfo.InvariantCulture), (int)n));
        }
    }

    /// <summary>LEN: characters without the trailing blanks.</summary>
    [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
    class Len : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return null;
            return (long)Convert.ToString(args[0], CultureInfo.InvariantCulture).TrimEnd(' ').Length;
        }
    }
}
