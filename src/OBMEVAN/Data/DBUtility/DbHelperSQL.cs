/*
 * Static SQL Server helpers over System.Data.SqlClient, all reading the shared connectionString
 * field at call time. Commands go through PrepareCommand, which binds the caller's parameters;
 * after running, the command's parameters are cleared again. Failures are handled differently by
 * method: the parameterless ExecuteSql and Query rethrow a plain Exception, the parameterized
 * ExecuteSql logs and returns -1, and GetSingle returns null. ExecuteMultiSql runs a list of
 * SqlStatement items in one transaction, and GetDatabaseAddress splits a connection string for
 * DbHelperADODB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// SQL Server数据访问类, the twin of DbHelperOleDb on System.Data.SqlClient: each call opens and
    /// closes its own connection, except ExecuteSql(.., isCloseConnection: false, ..), which keeps
    /// one connection open for the next such call until Close.
    /// </summary>
    public abstract class DbHelperSQL
    {
        //数据库连接字符串，可以动态更改connectionString支持多数据库.
        public static string connectionString = "";

        /// <summary>
        /// Connection reused by ExecuteSql(.., false, ..) between calls; it is null until the first
        /// such call and again after Close.
        /// </summary>
        private static SqlConnection keptConnection;

        /// <summary>
        /// 获取当前表中的最大Id: max+1, or 1 on an empty table.
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // Field and table names go into the text as given. Because GetSingle turns NULL and
            // any error into null, an empty table and a failed query both give 1; a current
            // maximum of 41 gives 42.
            string strsql = "select max(" + FieldName + ")+1 from " + TableName;
            object obj = GetSingle(strsql);
            return obj == null ? 1 : int.Parse(obj.ToString());
        }

        /// <summary>
        /// 是否存在: the query returns a count; any nonzero value means true.
        /// </summary>
        public static bool Exists(string strSql)
        {
            return ToCount(GetSingle(strSql)) != 0;
        }

        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            return ToCount(GetSingle(strSql, cmdParms)) != 0;
        }

        /// <summary>
        /// Null and DBNull count as 0. Any other result must print as an integer, for example 3, or
        /// int.Parse throws.
        /// </summary>
        private static int ToCount(object obj)
        {
            return (obj == null || obj == DBNull.Value) ? 0 : int.Parse(obj.ToString());
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数; a failure is thrown as an Exception with its message.
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                try
                {
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception E)
                {
                    // Callers get a plain Exception carrying only the message, so they cannot
                    // catch SqlException from this overload.
                    throw new Exception(E.Message);
                }
            }
        }

        /// <summary>
        /// 执行Sql语句，返回影响的记录数, -1 on failure (logged).
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    connection.Open();
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    // Clearing detaches the caller's SqlParameter objects, which can belong to
                    // only one command at a time, so they can be reused in another call.
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (Exception ex)
                {
                    // The failure is logged and reported only through the -1 return value.
                    Log.LogHelper.Error(ex.Message, null);
                    return -1;
                }
            }
        }

        /// <summary>
        /// As ExecuteSql with parameters; with isCloseConnection false the connection stays open for
        /// the next such call, and Close closes it.
        /// </summary>
        public static int ExecuteSql(string SQLString, bool isCloseConnection, params SqlParameter[] cmdParms)
        {
            if (isCloseConnection)
                return ExecuteSql(SQLString, cmdParms);
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    // The kept connection is replaced when connectionString has changed since it
                    // was made; Close shuts the old one first.
                    if (keptConnection == null || keptConnection.ConnectionString != connectionString)
                    {
                        Close();
                        keptConnection = new SqlConnection(connectionString);
                    }
                    // Opens the connection on first use, or again after it was closed.
                    if (keptConnection.State != ConnectionState.Open)
                        keptConnection.Open();
                    PrepareCommand(cmd, keptConnection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (Exception ex)
                {
                    Log.LogHelper.Error(ex.Message, null);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Closes the connection that ExecuteSql(.., false, ..) kept open.
        /// </summary>
        public static void Close()
        {
            // Does nothing when no connection is kept.
            if (keptConnection != null)
            {
                keptConnection.Close();
                keptConnection = null;
            }
        }

        /// <summary>
        /// 执行查询语句，返回第一行第一列; no row, NULL or a failure give null.
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, null);
        }

        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    connection.Open();
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    object obj = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    // DBNull becomes null, so callers test a single value for both "no row" and
                    // "NULL cell".
                    return (obj == null || obj == DBNull.Value) ? null : obj;
                }
                catch
                {
                    // Errors are swallowed, so null can also mean that the query failed.
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet (table "ds"); a failure is thrown as an Exception.
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, null);
        }

        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    connection.Open();
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        // The result table is named "ds", so callers can read ds.Tables["ds"] or
                        // Tables[0].
                        da.Fill(ds, "ds");
                        cmd.Parameters.Clear();
                        return ds;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// A null Value is sent as an empty string for text and as NULL otherwise.
        /// </summary>
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            // Clearing first lets one SqlCommand be reused across statements, as ExecuteMultiSql
            // does.
            cmd.Parameters.Clear();
            if (cmdParms == null)
                return;
            foreach (SqlParameter parameter in cmdParms)
            {
                // The caller's parameter object is changed in place: its null Value is replaced
                // before binding.
                if (parameter.Value == null)
                {
                    switch (parameter.SqlDbType)
                    {
                        case SqlDbType.VarChar:
                        case SqlDbType.NVarChar:
                        case SqlDbType.Char:
                        case SqlDbType.NChar:
                        case SqlDbType.Text:
                        case SqlDbType.NText:
                            parameter.Value = string.Empty;
                            break;
                        default:
                            parameter.Value = DBNull.Value;
                            break;
                    }
                }
                cmd.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务 (same rules as DbHelperOleDb.ExecuteMultiSql): returns the
        /// rows changed, or 0 when a condition rolled the batch back.
        /// </summary>
        public static int ExecuteMultiSql(List<SqlStatement> cmdList)
        {
            // All items share one connection, transaction and command. The rows changed by plain
            // statements are summed; conditional items only test and change no count. A returned 0
            // also covers a committed batch that changed no rows.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlTransaction tx = connection.BeginTransaction())
                using (SqlCommand cmd = new SqlCommand())
                {
                    try
                    {
                        int count = 0;
                        foreach (SqlStatement item in cmdList)
                        {
                            // item.Parameters is cast to SqlParameter[], so items must carry
                            // SqlClient parameters or null.
                            PrepareCommand(cmd, connection, tx, item.CommandText, (SqlParameter[])item.Parameters);
                            if (item.EffentNextType == EffentNextType.WhenHaveContine || item.EffentNextType == EffentNextType.WhenNoHaveContine)
                            {
                                // A conditional item's text must contain "count(" in any letter
                                // case, or the batch is rolled back at once.
                                if (item.CommandText.ToLower().IndexOf("count(") == -1)
                                {
                                    tx.Rollback();
                                    return 0;
                                }
                                // A null scalar converts to 0 and counts as "no rows".
                                // WhenHaveContine needs a count above 0 and WhenNoHaveContine
                                // needs 0; any mismatch rolls back and returns 0.
                                bool isHave = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                                cmd.Parameters.Clear();
                                if (isHave != (item.EffentNextType == EffentNextType.WhenHaveContine))
                                {
                                    tx.Rollback();
                                    return 0;
                                }
                                continue;
                            }
                            int val = cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                            count += val;
                            // An ExcuteEffectRows item that changes nothing rolls back the whole
                            // batch. For example, updates affecting 3 rows and then 0 rows return
                            // 0 and undo the 3.
                            if (item.EffentNextType == EffentNextType.ExcuteEffectRows && val == 0)
                            {
                                tx.Rollback();
                                return 0;
                            }
                        }
                        tx.Commit();
                        return count;
                    }
                    catch (SqlException)
                    {
                        // Only SqlException is rolled back here and rethrown; for other
                        // exceptions, the rollback is left to disposal of the uncommitted
                        // transaction.
                        tx.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The parts of a SqlClient connection string: server, database, and the login unless it
        /// uses Windows authentication (trusted).
        /// </summary>
        public static void GetDatabaseAddress(string dbConnectionString, out bool isTrustedConnection, out string server, out string dataBase, out string userId, out string password)
        {
            // A null string is parsed as empty, giving empty parts and no integrated security; a
            // malformed string makes the builder throw.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(dbConnectionString ?? "");
            isTrustedConnection = builder.IntegratedSecurity;
            server = builder.DataSource;
            dataBase = builder.InitialCatalog;
            userId = builder.UserID;
            password = builder.Password;
        }
    }
}
