// Stand-in for the ADODB COM library (Microsoft ActiveX Data Objects), which does not exist under Mono.
// Only the members that DbHelperADODB and the Dal classes call. A Jet connection string is served by the
// System.Data.OleDb stand-in (stubs/OleDb, a SQLite file), a 'sqloledb' string by System.Data.SqlClient.
// A Recordset holds its rows in memory; AddNew/Fields[..].Value/Update send an INSERT, Update on a read
// row sends an UPDATE keyed on its "id" column (else its first column).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace ADODB
{
    /// <summary>
    /// Imitates ADODB on ADO.NET. A Connection wraps a DbConnection and its one pending
    /// DbTransaction. A Recordset reads every row of its query at Open, edits a cloned current row,
    /// and writes that row back through commands made by the same connection.
    /// </summary>
    public enum CommandTypeEnum { adCmdText = 1, adCmdTable = 2 }
    public enum CursorTypeEnum { adOpenKeyset = 1 }
    public enum LockTypeEnum { adLockReadOnly = 1, adLockOptimistic = 3 }
    public enum ExecuteOptionEnum { adOptionUnspecified = -1, adExecuteNoRecords = 128 }
    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }
    public enum SearchDirectionEnum { adSearchForward = 1 }
    public enum ParameterDirectionEnum { adParamInput = 1 }
    public enum EventStatusEnum { adStatusOK = 1 }
    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7, adBSTR = 8,
        adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13, adDecimal = 14, adTinyInt = 16,
        adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19, adBigInt = 20, adUnsignedBigInt = 21,
        adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129, adWChar = 130, adNumeric = 131, adUserDefined = 132,
        adDBDate = 133, adDBTime = 134, adDBTimeStamp = 135, adChapter = 136, adPropVariant = 138, adVarNumeric = 139,
        adVarChar = 200, adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204,
        adLongVarBinary = 205, adArray = 0x2000
    }

    public class Error { }

    public delegate void ConnectionEvents_BeginTransCompleteEventHandler(int TransactionLevel, Error pError, ref EventStatusEnum adStatus, Connection pConnection);
    public delegate void ConnectionEvents_CommitTransCompleteEventHandler(Error pError, ref EventStatusEnum adStatus, Connection pConnection);
    public delegate void ConnectionEvents_RollbackTransCompleteEventHandler(Error pError, ref EventStatusEnum adStatus, Connection pConnection);

    public class Connection
    {
        internal DbConnection Db;
        internal DbTransaction Trans;

        public string ConnectionString { get; set; }
        public int State { get { return Db != null && Db.State == ConnectionState.Open ? 1 : 0; } }

        public event ConnectionEvents_BeginTransCompleteEventHandler BeginTransComplete;
        public event ConnectionEvents_CommitTransCompleteEventHandler CommitTransComplete;
        public event ConnectionEvents_RollbackTransCompleteEventHandler RollbackTransComplete;

        /// <summary>
        /// UserID, Password and Options are ignored in this stub, unlike ADODB, which passes the
        /// user and password to the provider; a 'sqloledb' string is rebuilt for SqlConnection
        /// without its Provider key.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (!string.IsNullOrEmpty(ConnectionString)) this.ConnectionString = ConnectionString;
            string cs = this.ConnectionString ?? "";
            if (cs.IndexOf("sqloledb", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                DbConnectionStringBuilder parts = new DbConnectionStringBuilder { ConnectionString = cs };
                SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder();
                foreach (string key in parts.Keys)
                    if (!key.Equals("provider", StringComparison.OrdinalIgnoreCase)) sql[key] = parts[key];
                Db = new SqlConnection(sql.ConnectionString);
            }
            else
            {
                Db = new System.Data.OleDb.OleDbConnection(cs);
            }
            Db.Open();
        }

        public void Close()
        {
            if (Trans != null) { Trans.Dispose(); Trans = null; }
            if (Db != null) { Db.Close(); Db = null; }
        }

        /// <summary>
        /// Always returns null in this stub and runs the text as a non-query, so a SELECT yields no
        /// rows; ADODB returns a Recordset, which holds the rows when the command returns any.
        /// </summary>
        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            using (DbCommand cmd = CreateCommand(CommandText))
                RecordsAffected = cmd.ExecuteNonQuery();
            return null;
        }

        public int BeginTrans()
        {
            Trans = Db.BeginTransaction();
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (BeginTransComplete != null) BeginTransComplete(1, null, ref status, this);
            return 1;
        }

        public void CommitTrans()
        {
            Trans.Commit(); Trans = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (CommitTransComplete != null) CommitTransComplete(null, ref status, this);
        }

        public void RollbackTrans()
        {
            Trans.Rollback(); Trans = null;
            EventStatusEnum status = EventStatusEnum.adStatusOK;
            if (RollbackTransComplete != null) RollbackTransComplete(null, ref status, this);
        }

        internal DbCommand CreateCommand(string sql)
        {
            if (Db == null) throw new InvalidOperationException("The connection is closed.");
            DbCommand cmd = Db.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = Trans;
            return cmd;
        }
    }

    public class ConnectionClass : Connection { }

    public class Field
    {
        internal _Recordset Owner;
        internal int Index;
        public string Name { get; internal set; }
        public object Value
        {
            get { object v = Owner.Current()[Index]; return v ?? DBNull.Value; }
            set { Owner.Current()[Index] = value ?? DBNull.Value; Owner.Changed.Add(Index); }
        }
    }

    public class Fields
    {
        internal List<Field> List = new List<Field>();
        public int Count { get { return List.Count; } }
        public Field this[object Index]
        {
            get
            {
                if (Index is int) return List[(int)Index];
                string name = Convert.ToString(Index);
                Field f = List.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                // A missing name throws IndexOutOfRangeException in this stub, where ADODB raises
                // a COM error for an item that cannot be found.
                if (f == null) throw new IndexOutOfRangeException("Item cannot be found in the collection: " + name);
                return f;
            }
        }
    }

    public class _Recordset
    {
        private Connection conn;
        private string table;
        private List<object[]> rows = new List<object[]>();
        private int pos;
        private object[] adding, editing;
        internal HashSet<int> Changed = new HashSet<int>();

        public int State { get; private set; }
        public Fields Fields { get; private set; }
        public int RecordCount { get { return rows.Count; } }
        public bool BOF { get { return rows.Count == 0; } }
        public bool EOF { get { return rows.Count == 0 || pos >= rows.Count; } }

        /// <summary>
        /// CursorType and LockType are ignored in this stub: the rows are held in memory and can be
        /// updated even when opened adLockReadOnly, which ADODB refuses.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            conn = (Connection)ActiveConnection;
            string src = Convert.ToString(Source).Trim();
            bool isTable = Options == (int)CommandTypeEnum.adCmdTable || (Options == -1 && Regex.IsMatch(src, @"^\[?\w+\]?$"));
            string sql = isTable ? "SELECT * FROM " + src : src;
            Match m = Regex.Match(sql, @"\bfrom\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
            table = m.Success ? m.Groups[1].Value : null;
            Fields = new Fields();
            rows.Clear();
            using (DbCommand cmd = conn.CreateCommand(sql))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    Fields.List.Add(new Field { Owner = this, Index = i, Name = reader.GetName(i) });
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            pos = 0;
            adding = editing = null;
            Changed.Clear();
            State = (int)ObjectStateEnum.adStateOpen;
        }

        internal object[] Current()
        {
            if (adding != null) return adding;
            if (editing == null)
            {
                if (BOF || EOF) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
                editing = (object[])rows[pos].Clone();
            }
            return editing;
        }

        public void AddNew(object FieldList = null, object Values = null)
        {
            adding = new object[Fields.Count];
            editing = null;
            Changed.Clear();
        }

        public void Update(object Fields = null, object Values = null)
        {
            List<int> cols = new List<int>(Changed);
            cols.Sort();
            if (cols.Count > 0)
            {
                object[] values = adding ?? editing;
                using (DbCommand cmd = conn.CreateCommand(""))
                {
                    List<string> names = new List<string>();
                    foreach (int c in cols) names.Add("[" + this.Fields.List[c].Name + "]");
                    for (int i = 0; i < cols.Count; i++) AddParam(cmd, "@p" + i, values[cols[i]]);
                    if (adding != null)
                    {
                        List<string> marks = new List<string>();
                        for (int i = 0; i < cols.Count; i++) marks.Add("@p" + i);
                        cmd.CommandText = "INSERT INTO [" + table + "] (" + string.Join(",", names) + ") VALUES (" + string.Join(",", marks) + ")";
                    }
                    else
                    {
                        List<string> sets = new List<string>();
                        for (int i = 0; i < cols.Count; i++) sets.Add(names[i] + "=@p" + i);
                        Field key = this.Fields.List.Find(x => x.Name.Equals("id", StringComparison.OrdinalIgnoreCase)) ?? this.Fields.List[0];
                        AddParam(cmd, "@p" + cols.Count, rows[pos][key.Index]);
                        cmd.CommandText = "UPDATE [" + table + "] SET " + string.Join(",", sets) + " WHERE [" + key.Name + "]=@p" + cols.Count;
                    }
                    cmd.ExecuteNonQuery();
                }
                if (adding != null) { rows.Add(adding); pos = rows.Count - 1; }
                else rows[pos] = editing;
            }
            adding = editing = null;
            Changed.Clear();
        }

        private static void AddParam(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }

        public void CancelUpdate()
        {
            adding = editing = null;
            Changed.Clear();
        }

        public void MoveFirst() { CancelUpdate(); pos = 0; }
        /// <summary>
        /// At EOF this stub stays put silently, whereas ADODB raises an error when MoveNext is
        /// called with EOF already true.
        /// </summary>
        public void MoveNext() { CancelUpdate(); if (pos < rows.Count) pos++; }

        /// <summary>Criteria "column=value" (the value optionally quoted), searched forward from the current row.</summary>
        public void Find(string Criteria, int SkipRecords, SearchDirectionEnum SearchDirection, object Start)
        {
            CancelUpdate();
            // Only the = operator is parsed in this stub, while ADODB's Find also accepts <, >,
            // <=, >=, <> and LIKE; with no match the position ends at EOF, as in ADODB.
            Match m = Regex.Match(Criteria, @"^\s*\[?(\w+)\]?\s*=\s*'?(.*?)'?\s*$");
            Field f = this.Fields[m.Groups[1].Value];
            for (pos += SkipRecords; pos < rows.Count; pos++)
                if (string.Equals(Convert.ToString(rows[pos][f.Index]), m.Groups[2].Value, StringComparison.OrdinalIgnoreCase)) return;
        }

        public void Close()
        {
            if (State == (int)ObjectStateEnum.adStateClosed) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            rows.Clear();
            adding = editing = null;
            State = (int)ObjectStateEnum.adStateClosed;
        }
    }

    public class Recordset : _Recordset { }

    public class RecordsetClass : Recordset { }

    public class Parameter
    {
        public string Name { get; set; }
        public ParameterDirectionEnum Direction { get; set; }
        public DataTypeEnum Type { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }
}
