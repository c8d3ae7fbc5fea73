/*
 * Stores and retrieves entries of the SystemLog table, each holding an operator, a time, a machine
 * alias, a small integer tag and a description, through the static DbHelperOleDb helper. Exists,
 * Add, Update and Delete pass values as positional OleDb parameters, while DeleteList, GetModel
 * and GetList compose their SQL text directly. GetModel and GetList select the same explicit
 * column list that DataConvert reads, so adding a column means changing all three. InitTable
 * deletes every log entry.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using System.Text;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// Holds no fields, so any instance behaves the same as any other.
    /// </summary>
    public class SystemLogDal : ISystemLog
    {
        public SystemLogDal()
        { }

       #region  ExtensionMethod
        /// <summary>
        /// 得到一个最大的ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The key column here is ID in upper case, unlike the lowercase id of STD_WiegandFmt;
            // the value returned is whatever DbHelperOleDb.GetMaxID computes.
            return DbHelperOleDb.GetMaxID("ID", "SystemLog");

        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool Exists(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from SystemLog");
            strSql.Append(" where ID=@p_ID");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        ///  /// <returns></returns>
        public int Add(SystemLog model)
        {
            // ID is not inserted, so its value comes from the table itself, and the method returns
            // the ExecuteSql result rather than the new ID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SystemLog(");
            strSql.Append("Operator,LogTime,MachineAlias,LogTag,LogDescr)");
            strSql.Append(" values (");
            strSql.Append("@p_Operator,@p_LogTime,@p_MachineAlias,@p_LogTag,@p_LogDescr)");
            // Order must follow the placeholders, since OleDb binds by position; sizes are 20
            // characters for Operator and MachineAlias and 50 for LogDescr, LogTime is bound as
            // OleDbType.Date, and LogTag as a 16-bit SmallInt, matching the short that DataConvert
            // parses back.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Operator", OleDbType.VarChar,20),
					new OleDbParameter("@p_LogTime", OleDbType.Date),
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,20),
					new OleDbParameter("@p_LogTag", OleDbType.SmallInt),
					new OleDbParameter("@p_LogDescr", OleDbType.VarChar,50)};
            parameters[0].Value = model.Operator;
            parameters[1].Value = model.LogTime;
            parameters[2].Value = model.MachineAlias;
            parameters[3].Value = model.LogTag;
            parameters[4].Value = model.LogDescr;

            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(SystemLog model)
        {
            // Rewrites all five data columns of the entry with model.ID; @p_ID is last in the
            // array because the WHERE clause comes last and OleDb binds by position.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SystemLog set ");
            strSql.Append("Operator=@p_Operator,");
            strSql.Append("LogTime=@p_LogTime,");
            strSql.Append("MachineAlias=@p_MachineAlias,");
            strSql.Append("LogTag=@p_LogTag,");
            strSql.Append("LogDescr=@p_LogDescr");
            strSql.Append(" where ID=@p_ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Operator", OleDbType.VarChar,20),
					new OleDbParameter("@p_LogTime", OleDbType.Date),
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,20),
					new OleDbParameter("@p_LogTag", OleDbType.SmallInt),
					new OleDbParameter("@p_LogDescr", OleDbType.VarChar,50),
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = model.Operator;
            parameters[1].Value = model.LogTime;
            parameters[2].Value = model.MachineAlias;
            parameters[3].Value = model.LogTag;
            parameters[4].Value = model.LogDescr;
            parameters[5].Value = model.ID;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True only if a row with model.ID was matched.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool Delete(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from SystemLog ");
            strSql.Append(" where ID=@p_ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // False when no entry has this ID.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="IDlist"></param>
        /// <returns></returns>
        public bool DeleteList(string IDlist)
        {
            // Same filtering as STD_WiegandFmtDAL.DeleteList: for "1, '2', abc" only 1 and 2
            // survive, giving where ID in (1,2), and a list with no integers returns false before
            // any SQL runs.
            List<string> ids = new List<string>();
            foreach (string part in (IDlist ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim().Trim('\''), out value))
                {
                    ids.Add(value.ToString());
                }
            }
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from SystemLog ");
            strSql.Append(" where ID in (" + string.Join(",", ids.ToArray()) + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public SystemLog DataConvert(System.Data.DataRow dr)
        {
             // Skips any column whose text is empty, which covers database NULLs. LogTime goes
             // through ToString and DateTime.Parse, so it is read back using the current culture's
             // date format, and a value that does not parse throws FormatException. LogTag uses
             // short.Parse, so text outside -32768..32767 throws OverflowException.
             SystemLog model = new SystemLog();
            if (dr["ID"] != null && dr["ID"].ToString() != "")
            {
                model.ID = int.Parse(dr["ID"].ToString());
            }
            if (dr["Operator"] != null && dr["Operator"].ToString() != "")
            {
                model.Operator = dr["Operator"].ToString();
            }
            if (dr["LogTime"] != null && dr["LogTime"].ToString() != "")
            {
                model.LogTime = DateTime.Parse(dr["LogTime"].ToString());
            }
            if (dr["MachineAlias"] != null && dr["MachineAlias"].ToString() != "")
            {
                model.MachineAlias = dr["MachineAlias"].ToString();
            }
            if (dr["LogTag"] != null && dr["LogTag"].ToString() != "")
            {
                model.LogTag = short.Parse(dr["LogTag"].ToString());
            }
            if (dr["LogDescr"] != null && dr["LogDescr"].ToString() != "")
            {
                model.LogDescr = dr["LogDescr"].ToString();
            }

            return model;
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SystemLog GetModel(int ID)
        {

            StringBuilder strSql = new StringBuilder();
            // Selects the same columns DataConvert reads, and the int ID concatenates into plain
            // digits.
            strSql.Append("select  ");
            strSql.Append(" ID,Operator,LogTime,MachineAlias,LogTag,LogDescr ");
            strSql.Append(" from SystemLog ");
            strSql.Append(" where ID=" + ID + "");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted, and null comes back below when no row
                        // matches.
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,Operator,LogTime,MachineAlias,LogTag,LogDescr ");
            strSql.Append(" FROM SystemLog ");
            // An empty or whitespace-only filter lists every entry; otherwise strWhere is appended
            // after " where " as given and must not be null.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        #region 数据库系统日志相关
        public void InitTable()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Empties the whole log; the row count from ExecuteSql is not returned.
            strSql.Append("delete from SystemLog");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
          
        }
        #endregion

        #endregion  ExtensionMethod
    }
}
