/*
 * Static helpers that run SQL against an Access database file through OLE DB, using the shared
 * static connectionString. Most query methods open their own connection, run one command and close
 * it. Parameterized overloads bind their arguments through PrepareCommand, which replaces null
 * parameter values by type. Failures are handled differently by each method: GetSingle returns
 * null, parameterized ExecuteSql logs and returns -1, and the Query methods rethrow a new
 * Exception that keeps only the message. Exists and GetMaxID are built on GetSingle, and
 * ExistsTable and GetColumnsInTable on Query. The maintenance methods find the database file by
 * parsing a connection string with GetDatabaseAddress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Acess数据访问类。
    /// </summary>
    public abstract class DbHelperOleDb
    {
        //数据库连接字符串，可以动态更改connectionString支持多数据库.		
        public static string connectionString = "Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password=pwd; Data Source =" + Application.StartupPath + "\\access.mdb;";

        public DbHelperOleDb()
		{
		}
        /// <summary>
        /// 根据参数生成连接字符串
        /// 连接字符串表达式：Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password=pwd; Data Source =|DataDirectory|\\access.mdb;
        /// 其中：Password=pwd，pwd为数据库加密密码，可省略
        ///      Data Source = access db文件路径，必须存在
        /// </summary>
        /// <param name="dbFileName">数据库文件路径和文件名</param>
        /// <param name="dbPassword">可选，数据库访问密码</param>
        /// <returns></returns>
        public static string GenerateConnectionString(string dbFileName, string dbPassword = "pwd")
        {
            // The result is only returned and never stored, so a caller must assign it to
            // connectionString itself. For example, dbFileName "data.mdb" with the default
            // password gives a string ending in "Data Source =data.mdb;".
            string conStr = string.Format("Provider = Microsoft.Jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password={0}; Data Source ={1};", dbPassword, dbFileName);
            return conStr;
        }
        /// <summary>
        /// 获取当前表中的最大Id
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // MAX and +1 are computed in one scalar query, so a highest value of 7 returns 8. On
            // an empty table MAX is NULL, NULL+1 stays NULL, GetSingle maps that to null, and the
            // method returns 1. GetSingle also returns null on any error, so a failed query
            // returns 1 as well.
            string strsql = "select max(" + FieldName + ")+1 from " + TableName;
            object obj = DbHelperOleDb.GetSingle(strsql);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }
        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Exists(string strSql)
        {
            // The scalar is read as a count. Null, DBNull or 0 give false, and any other integer
            // gives true. GetSingle turns errors into null, so a failing query also reports false.
            object obj = DbHelperOleDb.GetSingle(strSql);
            int cmdresult;
            if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// This is the same rule as the overload above, but the statement runs with bound
        /// parameters through the parameterized GetSingle.
        /// </summary>
        public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
        {
            object obj = DbHelperOleDb.GetSingle(strSql, cmdParms);
            int cmdresult;
            if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {
            // Each call uses a fresh connection. Errors are rethrown as a plain Exception that
            // carries only the message, so callers lose the original exception type.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        return rows;
                    }
                    catch (Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回object
        /// </summary>
        /// <param name="SQLString">计算查询结果语句</param>
        /// <returns>查询结果（object）</returns>
        public static object GetSingle(string SQLString)
        {
            // Any failure, including a bad connection or bad SQL, returns null. Callers cannot
            // tell a failure from a NULL or empty result, and Exists and GetMaxID depend on that
            // null.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object obj = cmd.ExecuteScalar();
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                    finally
                    {
                        cmd.Dispose();
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            // The result is filled into a table named "ds", which is reachable as ds.Tables["ds"]
            // or ds.Tables[0]. Errors are rethrown with only their message.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbDataAdapter command = new OleDbDataAdapter(SQLString, connection))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        connection.Open();
                        command.Fill(ds, "ds");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        command.Dispose();
                        connection.Close();
                    }
                    return ds;
                }
            }
        }
        /// <summary>
        /// The restriction array for the Columns schema is ordered catalog, schema, table, column,
        /// and the null entries do not restrict. The method returns true when at least one column
        /// row matches. Errors are logged and give false.
        /// </summary>
        public static bool SelectFieldName(string sTblName, string sFldName)
        {
            bool funcResult = false;
            try
            {
                OleDbConnection objConn = new OleDbConnection(connectionString);
                objConn.Open();
                object[] aRstrs = new object[4] { null, null, sTblName, sFldName };
                DataTable objTable = objConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, aRstrs);
                if (objTable.Rows.Count == 0)
                    funcResult = false;
                else
                    funcResult = true;
                objConn.Close();
            }
            catch (Exception ex)
            {
                funcResult = false;
                Log.LogHelper.Error(ex.Message, ex);
            }

            return funcResult;
        }
        /// <summary>
        /// 执行Sql语句，返回影响的记录数
        /// 可用于Update,Insert,Delete等
        /// </summary>
        /// <param name="SQLString"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            // The inner catch rewraps the error, and the outer catch logs it and returns -1.
            // Callers must therefore check for -1 instead of catching an exception.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();

                        try
                        {
                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            int rows = cmd.ExecuteNonQuery();
                            // Clearing the collection detaches the caller's parameter objects. An
                            // OleDbParameter can belong to only one command's collection at a
                            // time, so this lets the same objects be passed again.
                            cmd.Parameters.Clear();
                            return rows;
                        }
                        catch (Exception E)
                        {
                            throw new Exception(E.Message);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch (Exception ex)
                    {                      
                        Log.LogHelper.Error(ex.Message, null);
                        return -1;
                    }
                  
                }
            }
        }
        /// <summary>
        /// 执行查询语句，返回object
        /// 适用于：InsertSql返回标识
        /// </summary>
        /// <param name="SQLString">计算查询结果语句</param>
        /// <returns>查询结果（object）</returns>
        public static object GetSingle(string SQLString, params OleDbParameter[] cmdParms)
        {
            // Both catch blocks return null, so a failure while opening the connection or while
            // executing looks the same as a NULL result.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();

                        try
                        {

                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            object obj = cmd.ExecuteScalar();
                            cmd.Parameters.Clear();
                            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                            {
                                return null;
                            }
                            else
                            {
                                return obj;
                            }
                        }
                        catch
                        {
                            return null;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            // Errors from binding, filling or opening are rethrown as a new Exception that keeps
            // the message.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        connection.Open();

                        try
                        {

                            PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                            {
                                DataSet ds = new DataSet();
                                da.Fill(ds, "ds");
                                cmd.Parameters.Clear();
                                return ds;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares cmd for one text statement. Existing parameters are cleared first, so a command
        /// reused by ExecuteMultiSql does not pile up bindings. OLE DB binds parameters by
        /// position, so the array order must match the placeholders in cmdText. The caller's
        /// parameter objects are changed in place and added, not copied.
        /// </summary>
        public static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, string cmdText, OleDbParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Clear();
            if (cmdParms != null)
            {
                {
                    //可以为空的处理
                    for (int i = 0; i < cmdParms.Length; i++)
                    {
                        OleDbParameter parameter = cmdParms[i];
                        // A null VarChar or Char value becomes an empty string, so it is stored as
                        // empty text and not NULL. Date and binary types become DBNull. A null
                        // value of any other type, such as Integer, is left as it is.
                        if (parameter.Value == null)
                        {
                            switch (parameter.OleDbType)
                            {
                                case OleDbType.VarChar:
                                    parameter.Value = string.Empty;
                                    break;
                                case OleDbType.Char:
                                    parameter.Value = string.Empty;
                                    break;
                                case OleDbType.Date:
                                    parameter.Value = DBNull.Value;
                                    break;
                                case OleDbType.Binary:
                                    parameter.Value = DBNull.Value;
                                    break;
                                case OleDbType.VarBinary:
                                    parameter.Value = DBNull.Value;
                                    break;
                                case OleDbType.LongVarBinary:
                                    parameter.Value = DBNull.Value;
                                    break;
                            }
                        }
                        cmd.Parameters.Add(parameter);
                    }

                }
            }
        }
        /// <summary>
        /// 压缩access数据库
        /// </summary>
        public static bool CompactAccessDB(bool BackupBeforCompact = false)
        {
            // The file path and password are parsed from GlobalParams.ConnectionString, but JRO
            // receives this class's connectionString as the source of the compaction.
            string dbConnectionString = OBMEVAN.ConfigManager.GlobalParams.ConnectionString;
            object[] oPara;
            object oJRO;
            string dataBaseName = string.Empty;
            string dbName = string.Empty;
            string dbPath = string.Empty;
            string dbNewPath = string.Empty;
            string dbBakPath = string.Empty;
            string Password = string.Empty;

            GetDatabaseAddress(dbConnectionString, ref dataBaseName, ref Password);
            if (!string.IsNullOrEmpty(dataBaseName))
            {
                dbName = System.IO.Path.GetFileName(dataBaseName);
            }
            if (string.IsNullOrEmpty(dbName))
            {
                return false;
            }
            // For a database at D:\db\access.mdb, the compacted copy is written to
            // D:\db\tempdb.mdb and the backup to D:\db\Bak_access.mdb.
            dbPath = System.IO.Path.GetDirectoryName(dataBaseName);
            dbNewPath = dbPath + "\\tempdb.mdb";
            dbBakPath = dbPath + "\\Bak_" + dbName;
            if (!System.IO.File.Exists(dataBaseName))
            {
                return false;
            }
            //备份文件
            if (BackupBeforCompact)
            {
                // The backup overwrites an earlier Bak_ file that has the same name.
                System.IO.File.Copy(dataBaseName, dbBakPath, true);
            }
            if (System.IO.File.Exists(dbNewPath))
            {
                // A leftover temp file from an earlier run is removed first, because JRO's
                // CompactDatabase fails when the destination file already exists.
                System.IO.File.Delete(dbNewPath);
            }
            // JRO is created late-bound by ProgID, so no interop assembly is needed. It must be
            // registered on the machine, or this line throws.
            oJRO = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));

            oPara = new object[] { connectionString, "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + dbNewPath + ";Jet OLEDB:Engine Type=5" };
            oJRO.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, oJRO, oPara);

            // The original file is deleted only after compaction has returned, and the compacted
            // copy then takes its name. File.Delete throws if another process still holds the
            // database open.
            System.IO.File.Delete(dataBaseName);
            System.IO.File.Move(dbNewPath, dataBaseName);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(oJRO);
            oJRO = null;
            return true;
        }
        /// <summary>
        /// The file path comes from connectionString, and an existing FileName is overwritten. The
        /// method returns true whenever the copy does not throw.
        /// </summary>
        public static bool BackupDataBase(string FileName)
        {
            string dbName = "";
            string Password = "";
            GetDatabaseAddress(connectionString, ref dbName, ref Password);
            System.IO.File.Copy(dbName, FileName, true);
            return true;
        }
        /// <summary>
        /// 从连接字符串里得到数据库文件路径
        /// </summary>
        /// <param name="dbConnectionString">Access数据库连接字符串</param>
        /// <param name="dataBaseName">数据库路径</param>
        /// <param name="Password">数据库密码</param>
        public static void GetDatabaseAddress(string dbConnectionString, ref string dataBaseName, ref string Password)
        {
            // The string is split on ';' and each part on '='. Only parts with exactly one '=' are
            // read, so a value that contains '=' is skipped. Keys are matched as a
            // case-insensitive substring: "Data Source =x.mdb" sets dataBaseName to "x.mdb", and
            // "Jet OLEDB:Database Password=p" sets Password to "p". The loop stops at the first
            // source key, so a password that appears after it is never read. Either ref value is
            // left unchanged when its key is not found.
            if (!string.IsNullOrEmpty(dbConnectionString))
            {
                string[] conArr = dbConnectionString.Split(';');
                if (conArr != null)
                {
                    foreach (var item in conArr)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            string[] subKeyPair = item.Split('=');
                            if (subKeyPair != null && subKeyPair.Length == 2)
                            {
                                if (subKeyPair[0].ToLower().IndexOf("source") >= 0)
                                {
                                    dataBaseName = subKeyPair[1];
                                    break;
                                }
                                else if (subKeyPair[0].ToLower().IndexOf("password") >= 0)
                                {
                                    Password = subKeyPair[1];
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 检查指定表名，指定表是否存在
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns>存在时true；否则返回false</returns>
        public static bool ExistsTable(string TableName)
        {
            // "where 1=0" returns the table's shape without any rows. A missing table makes Query
            // throw, and that, like every other failure, is turned into false.
            string strSql = string.Format("Select * from {0} where 1=0", TableName);
            try
            {
                DataSet ds = Query(strSql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception)
            {

            }
            return false;


        }
        /// <summary>
        /// 获取表Table的所有列名
        /// </summary>
        /// <param name="TableName">表名</param>
        public static List<string> GetColumnsInTable(string TableName)
        {
            List<string> listColumn = new List<string>();
            // Column names are returned in upper case. A missing table or any error gives an empty
            // list, not null.
            string strSql = string.Format("Select * from {0} where 1=0", TableName);
            try
            {
                DataSet ds = Query(strSql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        listColumn.Add(dt.Columns[i].ColumnName.ToUpper());
                    }
                }
            }
            catch (Exception)
            {

            }

            return listColumn;

        }
        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="cmdList">多条SQL语句</param>		
        public static int ExecuteMultiSql(List<SqlStatement> cmdList)
        {
            // All statements share one connection, one transaction and one command object that is
            // reused. Committing happens only after every item has passed.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                using (OleDbTransaction tx = connection.BeginTransaction())
                {
                    OleDbCommand cmd = new OleDbCommand();

                    try
                    {
                        int count = 0;
                        foreach (SqlStatement item in cmdList)
                        {
                            string strSql = item.CommandText;
                            // Parameters must really be an OleDbParameter[] or null. Any other
                            // array type makes this cast throw.
                            OleDbParameter[] cmdParms = (OleDbParameter[])item.Parameters;
                            PrepareCommand(cmd, connection, tx, strSql, cmdParms);
                            // Guard items are scalar checks: WhenHaveContine needs a count above
                            // 0, and WhenNoHaveContine needs a count of 0. Any guard whose text
                            // lacks "count(" rolls back at once. For example, "select count(*)
                            // from T where id=?" returning 3 under WhenNoHaveContine rolls back
                            // and returns 0. Guard items never add to the returned count.
                            if (item.EffentNextType == EffentNextType.WhenHaveContine || item.EffentNextType == EffentNextType.WhenNoHaveContine)
                            {
                                if (item.CommandText.ToLower().IndexOf("count(") == -1)
                                {
                                    tx.Rollback();
                                    return 0;
                                }
                                object obj = cmd.ExecuteScalar();
                                bool isHave = Convert.ToInt32(obj) > 0;
                                if (item.EffentNextType == EffentNextType.WhenHaveContine && !isHave)
                                {
                                    tx.Rollback();
                                    return 0;
                                }
                                if (item.EffentNextType == EffentNextType.WhenNoHaveContine && isHave)
                                {
                                    tx.Rollback();
                                    return 0;
                                }
                                continue;
                            }
                            int val = 0;
                            try
                            {
                                val = cmd.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                // A SqlException with this error code skips to the next item
                                // without being counted. A SqlException with any other code leaves
                                // val at 0, and every other exception is rethrown.
                                if (ex.ErrorCode == -2146232060)
                                    continue;
                            }
                            catch
                            { throw; }
                            count += val;
                            // An ExcuteEffectRows item that changes no rows cancels the whole
                            // batch. A return of 0 is therefore either a rollback or a batch that
                            // changed no rows in total.
                            if (item.EffentNextType == EffentNextType.ExcuteEffectRows && val == 0)
                            {
                                tx.Rollback();
                                return 0;
                            }
                            cmd.Parameters.Clear();
                        }
                        tx.Commit();
                        return count;
                    }
                    catch (System.Data.OleDb.OleDbException)
                    {
                        tx.Rollback();
                        throw;
                    }
                }
            }
        }
        /// <summary>
        ///  检查表中索引是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="IndexName"></param>
        /// <returns></returns>
        public static bool ExistIndex(string tableName, string IndexName)
        {
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                if (connection.State == ConnectionState.Closed)
                    connection.Open();
                // A two-element array of nulls asks for every index in the database, and the rows
                // are then filtered in memory.
                DataTable indexTable = connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Indexes, new object[2]);
                if (indexTable != null && indexTable.Rows.Count > 0)
                {
                    // Single quotes are doubled for the DataTable filter syntax, so a name such as
                    // ix'a is matched as 'ix''a'. A null name is treated as empty.
                    DataRow[] rows = indexTable.Select(string.Format("TABLE_NAME='{0}' AND INDEX_NAME='{1}'", (tableName ?? string.Empty).Replace("'", "''"), (IndexName ?? string.Empty).Replace("'", "''")));
                    if (rows != null && rows.Length > 0)
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                // Any error, such as a failed open, is reported as the index not existing.
                return false;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
                connection.Dispose();
            }

        }

    }

}
