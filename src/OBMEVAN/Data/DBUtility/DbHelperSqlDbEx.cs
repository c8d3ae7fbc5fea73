/*
 * Keeps one static SqlConnection, shared by every caller, and opens it lazily. It stays open
 * between calls until Close runs or a new connection string is set. The ConnectionString setter
 * closes the old connection and builds a new one, and each execute or query method calls Open
 * first. Commands are built by PrepareCommand, and errors are rethrown as a plain Exception,
 * except in the overload with a bool flag, which returns -1.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// 数据访问抽象基础类
    /// </summary>
    public abstract class DbHelperSqlDbEx
    {
        #region 字段和属性

        /// <summary>
        /// Used until the ConnectionString setter replaces it.
        /// </summary>
        private static string connectionString = "Data Source=.;Database=ZKaccess;Integrated Security =false;Password=your_password;User ID=sa;"; //数据库连接

        private static SqlConnection m_connection = null;
        /// <summary>
        /// Tracks whether this class opened m_connection; Open and Close check it alongside the
        /// connection's own State.
        /// </summary>
        private static bool m_iOpen = false; 
        #endregion
        #region 属性定义

        public static string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                // Setting the string always discards the current connection, even when the value
                // is unchanged.
                connectionString = value;
                CreateConnection();
            }
        }

        /// <summary>
        /// 创建连接对象
        /// </summary>
        static private void CreateConnection()
        {
            // An open or connecting connection is closed at once. Otherwise the method waits while
            // the state reads Executing, polling once a second for at most five seconds, and then
            // closes. Errors while closing are ignored, so a new connection is always created.
            if (m_connection != null)
            {
                try
                {
                    if (m_connection.State == ConnectionState.Open || m_connection.State == ConnectionState.Connecting)
                    {
                        m_connection.Close();
                    }
                    else
                    {
                        int i = 0;
                        while (m_connection.State == ConnectionState.Executing)
                        {
                            i++;
                            System.Threading.Thread.Sleep(1000);

                            if (i >= 5)
                            {
                                break;
                            }
                        }

                        m_connection.Close();
                    }
                }
                catch
                {

                }


            }
            m_connection = new SqlConnection(connectionString);
            m_iOpen = false;
        } 
        #endregion


        #region 打开连接

        public static bool  Open()
        {
            if (m_connection == null)
            {
                CreateConnection();
            }



            if (m_connection == null)
            {
                return false;
            }
            else
            {
                // Opens only when the connection is not open. A Broken connection is closed first,
                // since SqlConnection.Open does not accept that state.
                if (m_iOpen == false || m_connection.State != ConnectionState.Open)
                {
                    if (m_connection.State!=ConnectionState.Open)
                    { 
                        if (m_connection.State == ConnectionState.Broken)
                        {
                            m_connection.Close();
                        }
                        m_connection.Open();
                        m_iOpen = true;
                    }
                }

              

                // Returns true once the connection is open; a failed Open throws instead of
                // returning false.
                return true;
            }

           



        } 
        #endregion
        #region 关闭连接

        /// <summary>
        /// Returns true only when it closed a connection it had opened. The connection object is
        /// kept, so Open can reopen it.
        /// </summary>
        public static bool  Close()
        {
            if (m_connection != null)
            {
                if (m_iOpen == true)
                {
                    if (m_connection.State == ConnectionState.Open )
                    { 
                        m_connection.Close();
            
                        m_iOpen = false;

                       
                        return true;
                    }
                }

                
            } 
            return false;
        }

       

        #endregion 关闭连接
        #region  执行简单SQL语句

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        static public int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            // The shared connection stays open after the command runs.
            Open();
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {


                    PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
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


        static public int ExecuteSql(string SQLString, bool isCloseConnection, params SqlParameter[] cmdParms)
        {
            Open();
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {

                   
                    PrepareCommand(cmd, m_connection, null, SQLString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch
                {
                    // Any failure yields -1 instead of an exception.
                    return -1;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        static public int ExecuteSql(string SQLString)
        {
            Open();
            using (SqlCommand cmd = new SqlCommand(SQLString, m_connection))
            {
                int rows = -1;
                try
                {


                    rows = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    cmd.Dispose();

                }
                return rows;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        static public DataSet Query(string SQLString)
        {
            Open();

            DataSet ds = new DataSet();

            try
            {
                // Fill leaves an already open connection open, so the shared connection stays
                // open.
                SqlDataAdapter adapter = new SqlDataAdapter(SQLString, m_connection);
                try
                {
                    adapter.Fill(ds, "ds");
                }
                catch (Exception ex)
                {
                    // Both handlers rethrow a plain Exception with the same message.
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return ds;
        } 
        #endregion


        #region 用于执行命令的SqlCommand对象构造
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = CommandType.Text;

            cmd.Parameters.Clear();
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // Only input and input-output parameters with a null Value are sent as NULL,
                    // text types included; output and return-value parameters are left unchanged.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }



        } 
        #endregion
    }
}
