/*
 * Access helper variant that keeps one static OleDbConnection open and reuses it across calls,
 * instead of opening a connection for each call. Assigning ConnectionString with a Jet or ACE
 * provider string replaces that connection. Open creates and opens it when needed, and most
 * execute and query methods call Open themselves. For transactional work the call order is Open,
 * then BeginTransaction, then ExecuteSqlEx any number of times, then Commit, all sharing the
 * static command and transaction fields. Every field is static and shared by all callers in the
 * process.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Threading;
namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Acess数据访问类增强版。
    /// </summary>
    public abstract class DbHelperOleDbEx
    {
        //数据库连接字符串，可以动态更改connectionString支持多数据库.		
        private static string m_connectionString = "Provider = Microsoft.jet.OleDb.4.0;Persist Security Info=true;Jet OLEDB:Database Password=pwd; Data Source =" + Application.StartupPath + "\\access.mdb;";
        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
            // The string is accepted only when it contains a Jet or ACE provider name after
            // position 0, as in "Provider=Microsoft.Jet.OleDb.4.0;...". Null, empty or other
            // strings are silently ignored, and the current connection is kept.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (value.ToLowerInvariant().IndexOf("microsoft.ace.oledb.") > 0 || value.ToLowerInvariant().IndexOf("microsoft.jet.oledb.") > 0)
                    {
                        m_connectionString = value;
                        CreateConnection();
                    }
                }
            }
        }
        /// <summary>
        /// 当前使用的数据库连接
        /// </summary>
        private static OleDbConnection m_connection = null;
        /// <summary>
        /// 连接是否已打开
        /// </summary>
        private static bool m_iOpen = false;
        /// <summary>
        /// These fields hold the command and transaction shared by BeginTransaction, ExecuteSqlEx
        /// and Commit. The command is created once and then reused.
        /// </summary>
        static OleDbCommand oledbcommand = null;
        static OleDbTransaction transaction = null;
        /// <summary>
        /// 创建数据连接
        /// </summary>
        private static void CreateConnection()
        {
            // An existing connection is closed before it is replaced. While it reports Executing,
            // the method waits in one-second steps for at most 5 seconds and then closes it
            // anyway, and errors from closing are ignored. The new connection is not yet open,
            // which is why m_iOpen is reset to false.
            if (m_connection != null)
            {
                try
                {
                    if (m_connection.State == ConnectionState.Open || m_connection.State == ConnectionState.Connecting)
                        m_connection.Close();
                    else
                    {
                        int count = 0;
                        while (m_connection.State == ConnectionState.Executing)
                        {
                            count++;
                            System.Threading.Thread.Sleep(1000);
                            if (count >= 5)
                                break;
                        }
                        m_connection.Close();
                    }

                }
                catch
                {
                }
            }
            m_connection = new OleDbConnection(m_connectionString);
            m_iOpen = false;
        }
        /// <summary>
        /// 打开连接
        /// </summary>
        public static bool Open()
        {
            // The connection is opened only when it is not already Open. Exceptions from Open
            // propagate. Because CreateConnection always assigns m_connection, the method
            // otherwise returns true.
            if (m_connection == null)
            {
                CreateConnection();
            }
            if (m_connection != null)
            {
                if (!m_iOpen || m_connection.State != ConnectionState.Open)
                {
                    if (m_connection.State != ConnectionState.Open)
                    {
                        m_connection.Open();
                        m_iOpen = true;
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public static bool Close()
        {
            // The method returns true only when it actually closed the connection. It returns
            // false when the connection was never opened through Open or is no longer in the Open
            // state.
            if (m_connection != null)
            {
                if (m_iOpen)
                {
                    if (m_connection.State == ConnectionState.Open)
                    {
                        m_connection.Close();
                        m_iOpen = false;
                        return true;
                    }
                }
            }
            return false;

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
            // The shared connection stays open after the call for later use. Any error is reported
            // as -1 and not thrown.
            Open();
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    try
                    {
                        PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                        int rows = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        return rows;
                    }
                    catch (Exception E)
                    {
                        throw new Exception(E.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                    }
                }
                catch
                {
                    return -1;
                }

            }


        }

        /// <summary>
        /// Open must already have run, either directly or through another method, because
        /// m_connection is used as it is. Until Commit, only ExecuteSqlEx should run on this
        /// connection: the other methods' commands carry no transaction, and OleDbCommand rejects
        /// that on a connection with a pending local transaction.
        /// </summary>
        public static void BeginTransaction()
        {
            if (oledbcommand == null)
                oledbcommand = new OleDbCommand();
            transaction = m_connection.BeginTransaction();
            oledbcommand.Transaction = transaction;
        }
        /// <summary>
        /// This needs an earlier BeginTransaction. The transaction field is not cleared afterwards.
        /// </summary>
        public static void Commit()
        {
            transaction.Commit();
        }
        /// <summary>
        /// Runs on the shared command inside the current transaction. If BeginTransaction was never
        /// called, the command is null, and the resulting error is caught and returned as -1.
        /// Failures do not roll anything back.
        /// </summary>
        public static int ExecuteSqlEx(string SQLString, params OleDbParameter[] cmdParms)
        {
            Open();

            try
            {
                try
                {
                    PrepareCommand(oledbcommand, m_connection, transaction, SQLString, cmdParms);
                    int rows = oledbcommand.ExecuteNonQuery();
                    oledbcommand.Parameters.Clear();
                    return rows;
                }
                catch (Exception E)
                {
                    throw new Exception(E.Message);
                }
            }
            catch
            {
                return -1;
            }

        }
        /// <summary>
        /// 执行Sql语句，返回影响的记录数
        /// 可用于Update,Insert,Delete等
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static int ExecuteSql(string SQLString)
        {
            // Unlike the parameterized overload, errors here propagate as a new Exception that
            // carries only the message.
            Open();

            using (OleDbCommand cmd = new OleDbCommand(SQLString, m_connection))
            {
                try
                {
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
            // Errors are rethrown as a new Exception with the original message.
            try
            {
                Open();

                using (OleDbCommand cmd = new OleDbCommand(SQLString, m_connection))
                {
                    try
                    {
                        // The text and connection given to the constructor are set again here, and
                        // parameters are bound with the same null rules as the other
                        // PrepareCommand.
                        PrepareCommand(cmd, cmd.Connection, null, SQLString, cmdParms);
                        using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                        {
                            try
                            {
                                DataSet ds = new DataSet();
                                da.Fill(ds, "ds");
                                cmd.Parameters.Clear();
                                return ds;
                            }
                            finally
                            {
                                DisponseAdp(da);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Setting adp to null only clears the local copy of the reference. The caller's variable
        /// is not affected.
        /// </summary>
        private static void DisponseAdp(OleDbDataAdapter adp)
        {
            if (adp != null)
            {
                adp.Dispose();
                adp = null;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            // Fills table "ds" on the shared connection and leaves it open. Errors propagate with
            // only their message.
            Open();
            using (OleDbDataAdapter command = new OleDbDataAdapter(SQLString, m_connection))
            {
                DataSet ds = new DataSet();
                try
                {
                    command.Fill(ds, "ds");
                    return ds;
                }
                catch (Exception ex)
                {
                    DisponseAdp(command);
                    throw new Exception(ex.Message);
                }
                finally
                {
                    DisponseAdp(command);
                }
            }
        }

        #region Command创建
        /// <summary>
        /// Same binding rules as DbHelperOleDb.PrepareCommand: parameters are cleared first, then
        /// added by position, and null VarChar or Char values become an empty string while null
        /// Date and binary values become DBNull.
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
        #endregion

    }
}
