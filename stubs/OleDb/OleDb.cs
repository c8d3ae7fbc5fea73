// Stand-in for System.Data.OleDb with the Microsoft Jet (Access) provider: Mono's System.Data.OleDb throws
// NotImplementedException and no Access engine exists here. Compiled into OBMEVAN.exe, these types win over
// System.Data's (warning CS0436). The file named by the connection string's Data Source is a SQLite database
// (Mono.Data.Sqlite); a missing file is created empty, standing in for the blank template the installer
// copies. Parameters bind by position, as Jet binds them; JetSql rewrites the Jet SQL that the callers send.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Has fewer members than the real OleDbType, and they are numbered from 0 in the order
    /// written. The real members carry OLE DB type codes, so casting one to int gives a different
    /// number here.
    /// </summary>
    public enum OleDbType { Empty, BigInt, Binary, Boolean, Char, Date, Integer, LongVarBinary, LongVarChar, SmallInt, TinyInt, VarBinary, VarChar }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>
    /// Carries only a message and an inner exception. The real OleDbException has no public
    /// constructor and also exposes an Errors collection with the provider's error details.
    /// </summary>
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner = null) : base(message, inner) { }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; } = DbType.Object;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.Object; }

        /// <summary>The value as the SQLite file keeps it: dates as sortable text, yes/no as 1/0.</summary>
        internal object Stored()
        {
            object v = Value;
            if (v == null || v is DBNull) return DBNull.Value;
            switch (OleDbType)
            {
                case OleDbType.Boolean: return Convert.ToBoolean(v, CultureInfo.InvariantCulture) ? 1 : 0;
                case OleDbType.BigInt: case OleDbType.Integer: case OleDbType.SmallInt: case OleDbType.TinyInt:
                    return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                case OleDbType.Date:
                    if (v is string) v = DateTime.Parse((string)v, CultureInfo.InvariantCulture);
                    break;
            }
            if (v is DateTime) return JetSql.DateText((DateTime)v);
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is Enum) return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            return v;
        }
    }

    /// <summary>
    /// Only the members of DbParameterCollection exist here. The real collection's AddWithValue and
    /// typed Add overloads are missing, so callers must build an OleDbParameter and pass it to Add.
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public new OleDbParameter this[int index] { get { return items[index]; } }
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { items.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
    }

    public sealed class OleDbConnection : DbConnection
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database { get { return ""; } }
        /// <summary>
        /// A fixed string that never checks State. The real property throws
        /// InvalidOperationException while the connection is closed and otherwise reports the
        /// provider's own version.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State
        {
            get { return Sqlite != null && Sqlite.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        /// <summary>The Data Source of the connection string, backslashes turned to this system's separator.</summary>
        public override string DataSource
        {
            get
            {
                foreach (string part in (ConnectionString ?? "").Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        return part.Substring(eq + 1).Trim().Trim('"', '\'').Replace('\\', IO.Path.DirectorySeparatorChar);
                }
                return "";
            }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            if (DataSource == "") throw new OleDbException("The connection string names no Data Source.");
            SqliteConnectionStringBuilder cs = new SqliteConnectionStringBuilder { DataSource = DataSource, DefaultTimeout = 30 };
            Sqlite = new SqliteConnection(cs.ConnectionString);
            try { Sqlite.Open(); }
            catch (SqliteException ex) { Sqlite = null; throw new OleDbException(ex.Message, ex); }
        }

        public override void Close()
        {
            if (Sqlite != null) { Sqlite.Dispose(); Sqlite = null; }
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }
        /// <summary>
        /// The isolation level is ignored and SQLite's default transaction is begun, where the real
        /// connection passes the level on to the provider.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new OleDbTransaction(this, Sqlite.BeginTransaction()); }
        protected override DbCommand CreateDbCommand() { return new OleDbCommand("", this); }
        protected override void Dispose(bool disposing) { Close(); base.Dispose(disposing); }

        /// <summary>Columns (restrictions: catalog, schema, table, column) and Indexes (TABLE_NAME, INDEX_NAME).</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The real schema tables have many more columns; this result has only TABLE_NAME plus
            // COLUMN_NAME or INDEX_NAME. Any Guid other than Indexes is answered as Columns, and
            // the Indexes branch ignores its restrictions.
            DataTable result = new DataTable();
            result.Columns.Add("TABLE_NAME");
            if (schema == OleDbSchemaGuid.Indexes)
            {
                result.Columns.Add("INDEX_NAME");
                using (DbDataReader r = Run("SELECT tbl_name, name FROM sqlite_master WHERE type='index'"))
                    while (r.Read()) result.Rows.Add(r.GetString(0), r.GetString(1));
                return result;
            }
            result.Columns.Add("COLUMN_NAME");
            string table = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
            string column = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
            List<string> tables = new List<string>();
            using (DbDataReader r = Run("SELECT name FROM sqlite_master WHERE type='table'"))
                while (r.Read()) tables.Add(r.GetString(0));
            foreach (string t in tables)
            {
                if (table != null && !t.Equals(table, StringComparison.OrdinalIgnoreCase)) continue;
                using (DbDataReader r = Run("PRAGMA table_info([" + t + "])"))
                    while (r.Read())
                        if (column == null || r.GetString(1).Equals(column, StringComparison.OrdinalIgnoreCase))
                            result.Rows.Add(t, r.GetString(1));
            }
            return result;
        }

        private DbDataReader Run(string sql)
        {
            SqliteCommand c = Sqlite.CreateCommand();
            c.CommandText = sql;
            return c.ExecuteReader();
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection connection;
        internal SqliteTransaction Sqlite;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
        {
            this.connection = connection;
            Sqlite = transaction;
        }

        public override IsolationLevel IsolationLevel { get { return Sqlite.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { Sqlite.Commit(); }
        public override void Rollback() { Sqlite.Rollback(); }
        protected override void Dispose(bool disposing) { if (disposing) Sqlite.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbTransaction Transaction { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OleDbTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// Does nothing, where the real Cancel asks the provider to stop the running command.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand c = Build())
                try { return c.ExecuteNonQuery(); }
                catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand c = Build();
            try { return new OleDbDataReader(c.ExecuteReader(behavior), c); }
            catch (SqliteException ex) { c.Dispose(); throw new OleDbException(ex.Message, ex); }
        }

        /// <summary>The SQLite command: Jet SQL rewritten, the i-th placeholder bound to the i-th parameter.</summary>
        private SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open and available Connection.");
            int marks;
            string sql = JetSql.Rewrite(CommandText, out marks);
            if (marks > parameters.Count) throw new OleDbException("No value given for one or more required parameters.");
            SqliteCommand c = Connection.Sqlite.CreateCommand();
            c.CommandText = sql;
            c.CommandTimeout = CommandTimeout;
            // A command whose Transaction is unset still runs inside any open transaction on the
            // shared SQLite connection. The real OleDbCommand throws InvalidOperationException
            // when its connection has a pending local transaction that the command does not name.
            if (Transaction != null && Transaction.Sqlite.Connection != null) c.Transaction = Transaction.Sqlite;
            try
            {
                for (int i = 0; i < marks; i++)
                    c.Parameters.Add(new SqliteParameter(JetSql.Mark(i), parameters[i].Stored()));
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                c.Dispose();
                throw new OleDbException("Data type mismatch in criteria expression.", ex);
            }
            return c;
        }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) : this(new OleDbCommand(selectCommandText, selectConnection)) { }
    }

    /// <summary>
    /// Reads as Jet answers: whole numbers that SQLite gives as 64-bit (counts, INTEGER keys) come as Int32,
    /// as Jet's Long, unless the column is declared BIGINT.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;
        private readonly SqliteCommand command;

        internal OleDbDataReader(SqliteDataReader inner, SqliteCommand command) { this.inner = inner; this.command = command; }

        private bool AsInt32(int i)
        {
            return inner.GetFieldType(i) == typeof(long) && (inner.GetDataTypeName(i) ?? "").IndexOf("BIGINT", StringComparison.OrdinalIgnoreCase) < 0;
        }

        public override object GetValue(int i)
        {
            object v = inner.GetValue(i);
            return v is long && AsInt32(i) ? (object)Convert.ToInt32(v) : v;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override Type GetFieldType(int i) { return AsInt32(i) ? typeof(int) : inner.GetFieldType(i); }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override void Close() { inner.Close(); command.Dispose(); }
        public override string GetName(int i) { return inner.GetName(i); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
        public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
        public override bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(i, offset, buffer, bufferOffset, length); }
        public override char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(i, offset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return inner.GetGuid(i); }
        public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public override string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }
}
