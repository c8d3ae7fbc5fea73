/*
 * Reads and writes the deptadmin table, whose rows link a user_id to a dept_id, and converts
 * between those rows and DeptAdmin models through the static DbHelperOleDb helper. Exists, Add,
 * Update and the delete-by-key methods pass their values through an OleDbParameter array. GetModel
 * and DeleteList put integers straight into the SQL text. Rows can be removed by id, by user, by
 * department, by a comma-separated id list, or all at once with InitTable. The class holds no
 * state, so its methods can be called in any order.
 */
#region Using directives

using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;
#endregion

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:
    /// </summary>
    public class DeptAdminDal : IDeptAdmin
    {
        public DeptAdminDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Passes the key column and the table name to the shared helper, which runs the query.
            return DbHelperOleDb.GetMaxID("id", "deptadmin");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from deptadmin");
            strSql.Append(" where id=@p_id");
            // OLE DB matches parameters by position, so each array must follow the order of the
            // placeholders in the SQL text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.DeptAdmin model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into deptadmin(");
            // id is not in the column list, so only user_id and dept_id are set. Nothing here
            // checks for an existing row, so the same user and department pair can be inserted
            // twice.
            strSql.Append("user_id,dept_id)");
            strSql.Append(" values (");
            strSql.Append("@p_user_id,@p_dept_id)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_dept_id", OleDbType.Integer,4)};
            parameters[0].Value = model.user_id;
            parameters[1].Value = model.dept_id;

            // Returns the value that ExecuteSql gives back, which the delete and update methods
            // treat as a row count. It is not the new id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.DeptAdmin model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update deptadmin set ");
            strSql.Append("user_id=@p_user_id,");
            strSql.Append("dept_id=@p_dept_id");
            strSql.Append(" where id=@p_id");
            // Both user_id and dept_id are rewritten. @p_id is last to match its place in the
            // WHERE clause.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_dept_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.user_id;
            parameters[1].Value = model.dept_id;
            parameters[2].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Returns false when no row has model.id.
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
        public bool Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from deptadmin ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // Returns true only when the row with this id existed and was removed.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByUserID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from deptadmin ");
            // Removes every row for this user, so a user linked to several departments loses all
            // of those links. Returns false when the user had none.
            strSql.Append(" where user_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByDeptID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from deptadmin ");
            // Removes every row for this department, whichever users they belong to. Returns false
            // when the department had none.
            strSql.Append(" where dept_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from deptadmin ");
            // The list goes through SafeIdList first, so only its integer parts reach the IN
            // clause.
            strSql.Append(" where id in (" + SafeIdList(idlist) + ")  ");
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

        /// <summary>
        /// 只保留逗号分隔列表中的整数编号
        /// </summary>
        private static string SafeIdList(string idlist)
        {
            // Splits the text on commas, trims each part and keeps only the parts that
            // int.TryParse accepts. For example, "3, x, 08" gives "3,8". A null list is treated as
            // empty, and if no part parses the result is an empty string.
            List<string> ids = new List<string>();
            foreach (string part in (idlist ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids.ToArray());
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.DeptAdmin DataConvert(System.Data.DataRow dr)
        {
            // The row must have id, user_id and dept_id columns, or the indexer throws. A DBNull
            // cell becomes an empty string and is skipped, which leaves that property at its
            // default value. Non-integer text makes int.Parse throw.
            OBMEVAN.Data.Model.DeptAdmin model = new OBMEVAN.Data.Model.DeptAdmin();

            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["user_id"] != null && dr["user_id"].ToString() != "")
            {
                model.user_id = int.Parse(dr["user_id"].ToString());
            }
            if (dr["dept_id"] != null && dr["dept_id"].ToString() != "")
            {
                model.dept_id = int.Parse(dr["dept_id"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.DeptAdmin GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            strSql.Append(" id,user_id,dept_id ");
            strSql.Append(" from deptadmin ");
            // id is an int, so it is written directly into the SQL text.
            strSql.Append(" where id=" + id + "");

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when there is no DataSet, no table or no row. Only the first row is
            // converted.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;

        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,user_id,dept_id ");
            strSql.Append(" FROM deptadmin ");
            // strWhere must not be null because Trim is called on it. A blank filter returns every
            // row. Any other filter is added after where as SQL text.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        #endregion  BasicMethod

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row in deptadmin, with no filter.
            strSql.Append("delete from deptadmin");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
