/*
 * Wraps ADO (the COM ADODB library) access for the two database kinds the global settings select.
 * Static members build an OLE DB connection string from GlobalParams.DataType. For Access they
 * take DbHelperOleDb's string, and for SQL Server they rebuild the string that DbHelperSQL parses.
 * The static members then run statements or queries on a connection opened and closed within each
 * call. Instance members work on the batConn connection, opening recordsets tracked in lstRS,
 * reading scalars and driving transactions, and Dispose releases them. Static helpers also map ADO
 * data types to CLR types and DbType values, and infer an ADO type from a parameter value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ADODB;
using OBMEVAN.ConfigManager;
namespace OBMEVAN.Data.DBUtility
{
	/// <summary>
	/// 数据访问基础类
	/// </summary>
	public partial class DbHelperADODB : IDisposable
	{ 
        /// <summary>
        /// Parts of the SQL Server connection string, filled by ConnectionString from
        /// DbHelperSQL.connectionString and shared by every caller of this class.
        /// </summary>
        private static string Server;
        private static string DataBase;
        private static string UserId;
        private static string Password;
        /// <summary>
        /// True when the parsed string uses Windows authentication; it selects the SSPI form of the
        /// OLE DB string instead of the login form.
        /// </summary>
        private static bool IsTrustedConnection=false;

        #region 公用方法
        /// <summary>
        /// Rebuilt on every read from GlobalParams.DataType; any data type other than Mdb and Mssql
        /// yields an empty string.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                switch (GlobalParams.DataType)
                {
                    case DataType.Mdb:
                        return DbHelperOleDb.connectionString;
                    case DataType.Mssql:
                        // The SqlClient string is parsed only while Server is empty. After one
                        // parse that yields a server, later changes to
                        // DbHelperSQL.connectionString are not seen here. If the parsed server is
                        // empty, parsing repeats on every read.
                        if (string.IsNullOrEmpty(Server)) DbHelperSQL.GetDatabaseAddress(DbHelperSQL.connectionString, out IsTrustedConnection, out Server, out DataBase, out UserId, out Password);


                        // With a SQL login, the user and password are embedded in the string; for
                        // example, server S and database D give Data Source='S';Initial
                        // Catalog='D' followed by the login fields.
                        if (!IsTrustedConnection)
                        {
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';User ID='{2}';Password='{3}';", Server, DataBase, UserId, Password);
                        }
                        else
                        {
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';Integrated Security='SSPI';", Server, DataBase);
                        }
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns a new connection that is not yet open; the caller opens and closes it, as
        /// Execute and Query do.
        /// </summary>
        public static ADODB.Connection GetConnection()
        {
            ADODB.Connection conn = new ConnectionClass();
            conn.ConnectionString = ConnectionString;
            return conn;
        }

        /// <summary>
        /// A single statement runs with ContinueOnError false and no transaction, so a failing
        /// statement throws.
        /// </summary>
        public static int Execute(string strSql, ADODB.CommandTypeEnum cmdType = ADODB.CommandTypeEnum.adCmdText)
        {
            List<string> lstSql = new List<string>();
            lstSql.Add(strSql);

            return Execute(lstSql, false, false, cmdType);
        }
      


        /// <summary>
        /// Runs each statement on one fresh connection and returns the sum of rows affected; a null
        /// or empty list returns 0 without connecting. RunAsTransaction wraps all statements in one
        /// transaction and makes any failure end the batch; otherwise ContinueOnError decides
        /// whether a failing statement is skipped. For example, three statements affecting 2 rows,
        /// failing, then affecting 3 rows return 5 with ContinueOnError and no transaction, and
        /// throw when RunAsTransaction is set or ContinueOnError is false.
        /// </summary>
        public static int Execute(List<string> lstSql , bool ContinueOnError = true, bool RunAsTransaction = false, ADODB.CommandTypeEnum cmdType = ADODB.CommandTypeEnum.adCmdText)
        {
            if (lstSql == null || lstSql.Count <= 0)
            {
                return 0;
            }

            ADODB.Connection conn = null;

            string strSql;
            int intTotRec = 0, intcommandTransactionCost = 0;


            conn = GetConnection();

            try
            {
                conn.Open("", "", "", -1);
                if (RunAsTransaction)
                {
                    intcommandTransactionCost = conn.BeginTrans();
                }

                for (int i = 0; i < lstSql.Count; i++)
                {
                    strSql = lstSql[i];
                    try
                    {
                        object RecordsAffected;
                        // adExecuteNoRecords is OR-ed with the command type, so no recordset is
                        // built and only RecordsAffected is read back.
                        conn.Execute(strSql, out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords | (int)cmdType);
                        // A failing statement that is skipped adds nothing to the total.
                        intTotRec =intTotRec + (int)RecordsAffected;

                    }
                    catch (Exception ex)
                    {
                        // Inside a transaction a failure always propagates, whatever
                        // ContinueOnError says, so the outer handler can roll back.
                        if (RunAsTransaction || !ContinueOnError)
                        {
                            throw ex;
                        } 
                    }
                }

                // The commit is reached only after every statement ran; a throw before it sends
                // the open transaction to the rollback in the outer handler.
                if (RunAsTransaction)
                {
                    conn.CommitTrans();
                }

                conn.Close();
                conn = null;

                return intTotRec;
            }
            catch (Exception ex)
            {
                // State 0 is the closed state in ADO, so rollback and close happen only if Open
                // succeeded; the exception is rethrown either way.
                if (conn != null && conn.State != 0)
                {
                    if (RunAsTransaction)
                    {
                        conn.RollbackTrans();
                    }

                    conn.Close();
                    conn = null;
                }

                throw ex;
            }
        }

        #endregion
        #region Recordset请求
        /// <summary>
        /// Handlers for the connection's transaction-complete events; each one only sets IsInTrans
        /// and ignores the error and status arguments.
        /// </summary>
        void batConn_RollbackTransComplete(Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        void batConn_CommitTransComplete(Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        void batConn_BeginTransComplete(int TransactionLevel, Error pError, ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = true;
        }

        /// <summary>
        /// Reports IsInTrans, which only the three event handlers above change.
        /// </summary>
        public bool IsInTransaction
        {
            get
            {
                return IsInTrans;
            }
        }
        #region 返回Recordset结果集的操作

        /// <summary>
        /// batRs holds the most recently opened recordset. batConn is the instance's shared
        /// connection: GetRecordSet and ExecuteScalar pass it straight to Recordset.Open, while the
        /// transaction methods skip their work when it is null or closed.
        /// </summary>
        private ADODB.Recordset batRs;
        private ADODB.Connection batConn;
        private bool IsInTrans;
        /// <summary>
        /// 执行SQL语句，返回Recordset结果集
        /// </summary>
        /// <param name="strSql">SQL语句</param>
        /// <param name="cmdType">命令类型</param>
        /// <returns>Recordset结果集</returns>

        public ADODB.Recordset GetRecordSet(string strSql,ADODB.CommandTypeEnum cmdType)
        {
            
            // The recordset is added to lstRS before it is opened, so ClearRecordSet can close it
            // later; if Open throws, it stays in the list in the closed state. The keyset cursor
            // with optimistic locking lets the caller scroll and update rows.
            batRs = new ADODB.Recordset();
            lstRS.Add(batRs);
            batRs.Open(strSql, batConn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, (int)cmdType);

            return batRs;
        }

       


        /// <summary>
        /// 执行查询语句，返回第一行第一列的值
        /// </summary>
        /// <param name="strSql">查询语句</param>
        /// <returns>第一行第一列的值</returns>

        public object ExecuteScalar(string strSql)
        {
            // Returns null when the query yields no rows. Otherwise it returns the first field of
            // the first row, read through a read-only keyset recordset that is closed before
            // returning.
            object cmdResult = null;

            ADODB.Recordset rscmdResult = new ADODB.Recordset();
            try
            {


                rscmdResult.Open(strSql, batConn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockReadOnly, 1);
                if (rscmdResult.RecordCount > 0)
                {

                    // Guards against a cursor positioned before the first row, so that Fields[0]
                    // reads a real record.
                    if (rscmdResult.BOF)
                        rscmdResult.MoveNext();

                    cmdResult = rscmdResult.Fields[0].Value;

                }


                rscmdResult.Close();
                rscmdResult = null;

            }
            catch (Exception ex)
            {
                cmdResult = null;
                // On any error the recordset is closed and the exception is rethrown, so callers
                // see the failure rather than a null result.
                if (rscmdResult != null)
                {
                    rscmdResult.Close();
                    rscmdResult = null;
                }

                throw ex;
            }

            return cmdResult;
        }

        /// <summary>
        ///  开始事务
        /// </summary>

        public void BeginTransaction()
        {


            // Does nothing when batConn is missing or closed, so without an open connection the
            // call is silently ignored; commit and rollback below follow the same rule.
            if (batConn != null && batConn.State != 0)
            {
                batConn.BeginTrans();
            }
        }

        /// <summary>
        /// 提交事务
        /// </summary>

        public void CommitTransaction()
        {

            if (batConn != null && batConn.State != 0)
            {
                batConn.CommitTrans();
            }
        }

        /// <summary>
        /// 回滚事务
        /// </summary>

        public void RollbackTransaction()
        {

            if (batConn != null && batConn.State != 0)
            {
                batConn.RollbackTrans();
            }
        }

        /// <summary>
        /// 清空为Recordset分配的所有Connection或Recordset资源
        /// </summary>
        private void ClearRecordSet()
        {
            // This local variable shadows the batRs field, so setting it to null below leaves the
            // field's reference in place.
            ADODB.Recordset batRs;

            for (int i = 0;i< lstRS.Count;i++)
            {
                batRs = lstRS[i];
                if (batRs != null)
                {
                    // Only open recordsets are closed; ones whose Open failed sit in the list
                    // already closed.
                    if (batRs.State != 0)
                    {
                        batRs.Close();
                    }
                    batRs = null;
                }
            }
            // Emptying the list drops the references, so a later ClearRecordSet does not revisit
            // them.
            lstRS.Clear();
        }
        #endregion
        #endregion
        /// <summary>
        /// 执行SQL语句,返回DataTable
        /// </summary>
        /// <param name="strSql">SQL语句</param>
        /// <returns></returns>
        protected static DataTable Query(string strSql)
        {
            // Copies a query's result into a DataTable over a connection opened just for this
            // call. Every column is typed object whatever its ADO type, and a null field value is
            // stored as DBNull. When RecordCount is 0, the table comes back with no columns as
            // well as no rows.
            ADODB.Connection conn = null;
            Recordset rs = null;

            DataTable dtResult = new DataTable();

            try
            {
                conn = GetConnection();
                conn.Open("", "", "", -1);
                rs = new Recordset();
                rs.Open(strSql, conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockReadOnly, -1);
                if (rs.RecordCount > 0)
                {
                    for (int i = 0; i < rs.Fields.Count; i++)
                    {
                        dtResult.Columns.Add(rs.Fields[i].Name, typeof(object));
                    }

                    if (rs.BOF)
                        rs.MoveNext();


                    while (!rs.EOF)
                    {
                        DataRow dr = dtResult.NewRow();
                        for (int i = 0; i < rs.Fields.Count; i++)
                        {
                            if (rs.Fields[i].Value == null)
                            {
                                dr[i] = DBNull.Value;
                            }
                            else
                            {
                                dr[i] = rs.Fields[i].Value;
                            }
                        }

                        dtResult.Rows.Add(dr);
                        rs.MoveNext();
                    }
                    rs.Close();
                    rs = null;
                }

                conn.Close();
                conn = null;

            }
            catch (Exception ex)
            {
                // Only the connection is cleaned up on error, and then the exception is rethrown.
                if (conn != null && conn.State != 0)
                {
                    conn.Close();
                    conn = null;
                }

                throw ex;
            }

            return dtResult;
        }


        /// <summary>
        /// Maps an ADO column type to a CLR type. Date and time kinds become DateTime, and currency
        /// and exact numerics become decimal. Text kinds become string and binaries byte[], while
        /// pointer, variant and unknown kinds become object. For example, adUnsignedSmallInt gives
        /// UInt16 and adTinyInt gives sbyte. Any value not listed falls back to object.
        /// </summary>
        protected static Type SwitchDataType(DataTypeEnum adType)
        {
            switch (adType)
            {
                case ADODB.DataTypeEnum.adArray:
                    return typeof(object);
                case ADODB.DataTypeEnum.adBigInt:
                    return typeof(Int64);
                case ADODB.DataTypeEnum.adBinary:
                    return typeof(Byte[]);
                case ADODB.DataTypeEnum.adBoolean :
                    return typeof(bool );

                case ADODB.DataTypeEnum.adBSTR:
                    return typeof(String);


                case ADODB.DataTypeEnum.adChapter:
                    return typeof(object);
                case ADODB.DataTypeEnum.adChar:
                    return typeof(string);
                case ADODB.DataTypeEnum.adCurrency:
                    return typeof(decimal);

                case ADODB.DataTypeEnum.adDate:
                    return typeof(DateTime);
                case ADODB.DataTypeEnum.adDBDate:
                    return typeof(DateTime);
                case ADODB.DataTypeEnum.adDBTime:
                    return typeof(DateTime);
                case ADODB.DataTypeEnum.adDBTimeStamp:
                    // Columns reported with this type hold date and time values.
                    return typeof(DateTime);
                case ADODB.DataTypeEnum.adDecimal:
                    return typeof(decimal);
                case ADODB.DataTypeEnum.adDouble:
                    return typeof(double);
                case ADODB.DataTypeEnum.adEmpty:
                    return typeof(object);
                case ADODB.DataTypeEnum.adError:
                    return typeof(int);
                case ADODB.DataTypeEnum.adFileTime:
                    return typeof(DateTime);
                case ADODB.DataTypeEnum.adGUID:
                    return typeof(Guid);
                case ADODB.DataTypeEnum.adIDispatch:
                    return typeof(object);
                case ADODB.DataTypeEnum.adInteger:
                    return typeof(int);
                case ADODB.DataTypeEnum.adIUnknown:
                    return typeof(object);
                case ADODB.DataTypeEnum.adLongVarBinary:
                    return typeof(Byte[]);
                case ADODB.DataTypeEnum.adLongVarChar:
                    return typeof(string);
                case ADODB.DataTypeEnum.adLongVarWChar:
                    return typeof(string);
                case ADODB.DataTypeEnum.adNumeric:
                    return typeof(decimal);
                case ADODB.DataTypeEnum.adPropVariant:
                    return typeof(object);
                case ADODB.DataTypeEnum.adSingle:
                    return typeof(float);
                case ADODB.DataTypeEnum.adSmallInt:
                    return typeof(Int16);
                case ADODB.DataTypeEnum.adTinyInt :
                    return typeof(sbyte);
                case ADODB.DataTypeEnum.adUnsignedBigInt:
                    return typeof(UInt64);
                case ADODB.DataTypeEnum.adUnsignedInt:
                    return typeof(UInt32);
                case ADODB.DataTypeEnum.adUnsignedSmallInt:
                    return typeof(UInt16);
                case ADODB.DataTypeEnum.adUnsignedTinyInt:
                    return typeof(byte);
                case ADODB.DataTypeEnum.adUserDefined:
                    return typeof(object);
                case ADODB.DataTypeEnum.adVarBinary :
                    return typeof(Byte[]);

                case ADODB.DataTypeEnum.adVarChar:
                    return typeof(string);
                case ADODB.DataTypeEnum.adVariant:
                    return typeof(object);
                case ADODB.DataTypeEnum.adVarNumeric:
                    return typeof(decimal);

                case ADODB.DataTypeEnum.adVarWChar:
                    return typeof(string);
                case ADODB.DataTypeEnum.adWChar:
                    return typeof(string );

            }

            return typeof(System.Object);
        }

        /// <summary>
        /// Maps an ADO type to a DbType, falling back to Object for unlisted values. The pairing
        /// differs from SwitchDataType for several types; for example, adDouble and adSingle give
        /// Decimal here, so the two methods are not interchangeable.
        /// </summary>
        protected static DbType GetDbType(DataTypeEnum type)
        {
            switch (type)
            {
                case ADODB.DataTypeEnum.adBigInt:
                    return System.Data.DbType.Int64;
                case ADODB.DataTypeEnum.adBinary:
                    return System.Data.DbType.Binary;
                case ADODB.DataTypeEnum.adBoolean:
                    return System.Data.DbType.Boolean;
                case ADODB.DataTypeEnum.adBSTR:
                    return System.Data.DbType.AnsiString;
                case ADODB.DataTypeEnum.adChapter:

                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adChar:

                    return System.Data.DbType.AnsiStringFixedLength;
                case ADODB.DataTypeEnum.adCurrency:
                    return System.Data.DbType.Currency;
                case ADODB.DataTypeEnum.adDate:
                    return System.Data.DbType.DateTime;
                case ADODB.DataTypeEnum.adDBDate:
                    return System.Data.DbType.DateTime;
                case ADODB.DataTypeEnum.adDBTime:

                    return System.Data.DbType.Time;
                case ADODB.DataTypeEnum.adDBTimeStamp:
                    return System.Data.DbType.Binary;
                case ADODB.DataTypeEnum.adDecimal:
                    return System.Data.DbType.Decimal;
                case ADODB.DataTypeEnum.adDouble:
                    return System.Data.DbType.Decimal;
                case ADODB.DataTypeEnum.adEmpty:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adError:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adFileTime:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adGUID:
                    return System.Data.DbType.Guid;
                case ADODB.DataTypeEnum.adIDispatch:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adInteger:
                    return System.Data.DbType.Int32;
                case ADODB.DataTypeEnum.adIUnknown:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adLongVarBinary:
                    return System.Data.DbType.Binary;
                case ADODB.DataTypeEnum.adLongVarChar:
                    return System.Data.DbType.String;
                case ADODB.DataTypeEnum.adLongVarWChar:

                    return System.Data.DbType.String;
                case ADODB.DataTypeEnum.adNumeric:
                    return System.Data.DbType.Decimal;
                case ADODB.DataTypeEnum.adPropVariant:

                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adSingle:
                    return System.Data.DbType.Decimal;
                case ADODB.DataTypeEnum.adSmallInt:
                    return System.Data.DbType.Int16;
                case ADODB.DataTypeEnum.adTinyInt:
                    return System.Data.DbType.SByte;
                case ADODB.DataTypeEnum.adUnsignedBigInt:
                    return System.Data.DbType.UInt64;
                case ADODB.DataTypeEnum.adUnsignedInt:
                    return System.Data.DbType.UInt32;
                case ADODB.DataTypeEnum.adUnsignedSmallInt:
                    return System.Data.DbType.UInt16;
                case ADODB.DataTypeEnum.adUnsignedTinyInt:
                    return System.Data.DbType.Byte;
                case ADODB.DataTypeEnum.adUserDefined:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adVarBinary:
                    return System.Data.DbType.Binary;
                case ADODB.DataTypeEnum.adVarChar:
                    return System.Data.DbType.AnsiString;
                case ADODB.DataTypeEnum.adVariant:
                    return System.Data.DbType.Object;
                case ADODB.DataTypeEnum.adVarNumeric:
                    return System.Data.DbType.Decimal;
                case ADODB.DataTypeEnum.adVarWChar:
                    return System.Data.DbType.String;
                case ADODB.DataTypeEnum.adWChar:
                    return System.Data.DbType.StringFixedLength;

            }

            return System.Data.DbType.Object;
        }




        /// <summary>
        /// 构造Parameter，并且给特定的指针变量赋值
        /// </summary>
        /// <param name="pName">参数名</param>
        /// <param name="pValue">参数值</param>
        /// <param name="pDirection">参数方向</param>
        /// <param name="pType">参数类型，adEmpty时按值推断</param>
        /// <returns>Parameter</returns>

        public static ADODB.Parameter CreateParameter(string pName, object pValue, ADODB.ParameterDirectionEnum pDirection = ADODB.ParameterDirectionEnum.adParamInput, DataTypeEnum pType = DataTypeEnum.adEmpty)
        {
            // Size is set to int.MaxValue for every parameter, whatever its type. A null value is
            // sent as DBNull.
            ADODB.Parameter param = default(ADODB.Parameter);


            param = new ADODB.Parameter();
            param.Name = pName;
            param.Direction = pDirection;

            // When pType is adEmpty, the type is inferred from the value: 5 gives adInteger and
            // "abc" gives adVarChar. A null value matches no test and gives adIUnknown.
            param.Type = pType == DataTypeEnum.adEmpty ? GetAdodbType(pValue) : pType;
            param.Size = int.MaxValue;
            if (pValue == null)

            {
                param.Value = System.DBNull.Value;
            }
            else
            {
                param.Value = pValue;
            }
            return param;
        }

        /// <summary>
        /// Tests the value's runtime type in a fixed order and returns the first match; the tested
        /// types are all distinct, so the order does not change the outcome. TimeSpan is sent as
        /// adDBTimeStamp and byte[] as adVarBinary. Null and any other type, such as char[] or a
        /// custom object, fall through to adIUnknown.
        /// </summary>
        protected static ADODB.DataTypeEnum GetAdodbType(object pValue)
        {
            if (pValue is string)
            {
                return ADODB.DataTypeEnum.adVarChar;

            }

            if (pValue is char )
            {
                return ADODB.DataTypeEnum.adChar;

            }

            if (pValue is SByte )
            {

                return ADODB.DataTypeEnum.adTinyInt;

            }

            if (pValue is byte )
            {

                return ADODB.DataTypeEnum.adUnsignedTinyInt;

            }

            if (pValue is short  | pValue is Int16)
            {
                return ADODB.DataTypeEnum.adSmallInt;

            }

            if (pValue is UInt16  | pValue is ushort)
            {
                return ADODB.DataTypeEnum.adUnsignedSmallInt;

            }

            if (pValue is int  | pValue is Int32)
            {
                return ADODB.DataTypeEnum.adInteger;

            }

            if (pValue is UInt32  | pValue is uint)
            {
                return ADODB.DataTypeEnum.adUnsignedInt;

            }

            if (pValue is long  | pValue is Int64)
            {
                return ADODB.DataTypeEnum.adBigInt;

            }

            if (pValue is ulong  | pValue is UInt64)
            {

                return ADODB.DataTypeEnum.adUnsignedBigInt;

            }

            if (pValue is decimal  | pValue is Decimal)
            {

                return ADODB.DataTypeEnum.adDecimal;

            }

            if (pValue is float)
            {
                return ADODB.DataTypeEnum.adSingle;

            }

            if (pValue is double  | pValue is Double)
            {

                return ADODB.DataTypeEnum.adDouble;

            }


            if (pValue is System.DateTime)
            {

                return ADODB.DataTypeEnum.adDate;

            }

            if (pValue is System.TimeSpan)
            {
                return ADODB.DataTypeEnum.adDBTimeStamp;

            }



            if (pValue is System.Boolean)
            {
                return ADODB.DataTypeEnum.adBoolean ;

            }

            if (pValue is System.Guid)
            {
                return ADODB.DataTypeEnum.adGUID ;

            }




            if (pValue is byte[])
            {

                return ADODB.DataTypeEnum.adVarBinary ;

            }

            return ADODB.DataTypeEnum.adIUnknown;

        }




        #region 释放对象

        /// <summary>
        /// The finalizer takes the Dispose(false) path, which still calls Close but keeps lstRS.
        /// </summary>
        ~DbHelperADODB()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose(true) also sets lstRS to null, so GetRecordSet cannot be called on a disposed
        /// instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // 不需要再回收垃圾了
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set by the first Dispose call, so any later call returns at once.
        /// </summary>
        bool IsDisposing = false;
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="freeManagedObjectsAlso">是否一块释放</param>
        private void Dispose(bool freeManagedObjectsAlso)
        {
            //
            // 这段代码不是线程安全的.
            // 它假设对Dispose的调用是连续的. 

            // 如果以及被清理了. 不需要再进入.
            if (IsDisposing)
                return;

            IsDisposing = true;
            Close();

            batRs = null;
            batConn = null;


            if (freeManagedObjectsAlso)
            {
                lstRS = null;
            } 
        } 
        #endregion


        /// <summary>
        /// Every recordset GetRecordSet opened, in order; created with the instance and set to null
        /// by Dispose(true).
        /// </summary>
        private List<ADODB.Recordset> lstRS = new List<ADODB.Recordset>();
      
    }
}
