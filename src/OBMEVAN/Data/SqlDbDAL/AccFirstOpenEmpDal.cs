/*
 * Maintains acc_firstopen_emp, the table linking an acc_firstopen row (accfirstopen_id) to an
 * employee (employee_id), through DbHelperSQL, plus a batch insert that runs through
 * DbHelperSqlDbEx between an explicit Open and Close. Deletes can target one link by id, every
 * link of one employee, every link of one acc_firstopen row, or a combination of the two. Deleting
 * every link of one acc_firstopen row is what AccFirstOpenDal calls when its rows go. Variants
 * taking id lists pass them through IsIdList before splicing them into SQL. DataConvert maps a row
 * to an AccFirstOpenEmp model for GetModel.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:acc_firstopen_emp
	/// </summary>
	public class AccFirstOpenEmpDal:IAccFirstOpenEmp
	{
		public AccFirstOpenEmpDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// 返回Id 最大值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "acc_firstopen_emp");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_firstopen_emp");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.AccFirstOpenEmp> list)
        {

            // A null or empty list skips the database entirely and still returns 1.
            if (list != null && list.Count > 0)
            {
                // Open and Close bracket the whole loop so every insert goes through
                // DbHelperSqlDbEx between them; any return from inside the loop has to call Close
                // first, as the failure branch does.
                DbHelperSqlDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.AccFirstOpenEmp model = list[i];
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into acc_firstopen_emp(");
                    strSql.Append("accfirstopen_id,employee_id)");
                    strSql.Append(" values (");
                    strSql.Append("@p_accfirstopen_id,@p_employee_id)");
                    SqlParameter[] parameters = {
					new SqlParameter("@p_accfirstopen_id", SqlDbType.Int,4),
					new SqlParameter("@p_employee_id", SqlDbType.Int,4)};
                    parameters[0].Value = model.accfirstopen_id;
                    parameters[1].Value = model.employee_id;
                    // A negative result stops the loop and returns -1, and inserts already run for
                    // earlier items are not undone here. Example: with three items and the second
                    // failing, the first row stays and the third is never tried.
                    if (DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters) < 0) {
                        DbHelperSqlDbEx.Close();
                        return -1;
                    }
                }
                DbHelperSqlDbEx.Close();
            }
            // 1 means every item was inserted, or there were none; it is not a row count.
            return 1;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccFirstOpenEmp model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_firstopen_emp(");
            strSql.Append("accfirstopen_id,employee_id)");
            strSql.Append(" values (");
            strSql.Append("@p_accfirstopen_id,@p_employee_id)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_accfirstopen_id", SqlDbType.Int,4),
					new SqlParameter("@p_employee_id", SqlDbType.Int,4)};
            parameters[0].Value = model.accfirstopen_id;
            parameters[1].Value = model.employee_id;

            // Returns ExecuteSql's result directly, unlike the list overload, which returns only 1
            // or -1.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccFirstOpenEmp model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_firstopen_emp set ");
            // Both linking columns are overwritten; the row to change is found by model.id.
            strSql.Append("accfirstopen_id=@p_accfirstopen_id,");
            strSql.Append("employee_id=@p_employee_id");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_accfirstopen_id", SqlDbType.Int,4),
					new SqlParameter("@p_employee_id", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
            parameters[0].Value = model.accfirstopen_id;
            parameters[1].Value = model.employee_id;
            parameters[2].Value = model.id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
            strSql.Append("delete from acc_firstopen_emp ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByUserID(int uid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            // Removes every link of one employee, across all acc_firstopen rows.
            strSql.Append(" where employee_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = uid;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByOpenID(int fid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            // Removes every link of one acc_firstopen row; AccFirstOpenDal calls this after
            // deleting the parent and ignores the result, so false here simply means no link
            // existed.
            strSql.Append(" where accfirstopen_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = fid;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByOpenIDAndUserList(int fid, string uidlist)
        {
            // fid goes in as a parameter, but uidlist is spliced into the in (...) list, so it
            // must pass IsIdList first. Example: fid 5 with "8,9" deletes the links of employees 8
            // and 9 from row 5 only.
            if (!IsIdList(uidlist))
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            strSql.Append(" where accfirstopen_id=@p_fid and  employee_id in (" + uidlist + ")  ");
            SqlParameter[] parameters = {
					new SqlParameter("@p_fid", SqlDbType.Int,4)			};
            parameters[0].Value = fid;
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByUserAndOpenID(int uid, int fid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen_emp ");
            // Both ids are bound as parameters, so only links matching this exact employee and
            // acc_firstopen pair are deleted.
            strSql.Append(" where employee_id=@p_uid and accfirstopen_id=@p_fid");
            SqlParameter[] parameters = {
					new SqlParameter("@p_uid", SqlDbType.Int,4),
                    new SqlParameter("@p_fid", SqlDbType.Int,4)			};
            parameters[0].Value = uid;
            parameters[1].Value = fid;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
		public bool Delete(string strWhere)
		{
			// A null or empty strWhere returns false instead of deleting every row; InitTable is
			// the call that empties the table.
			if (!string.IsNullOrEmpty(strWhere))
			{
				StringBuilder strSql=new StringBuilder();
				strSql.Append("delete from acc_firstopen_emp ");
				// Any non-empty text is used as the where clause exactly as given.
				strSql.Append(" where "+strWhere);
				int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
				if (rows > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
			 return false;	
			}
		}
		
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			// Same guard as AccFirstOpenDal.DeleteList: only text made of digits, commas, spaces
			// and hyphens reaches the SQL.
			if (!IsIdList(idlist))
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_firstopen_emp ");
			strSql.Append(" where id in ("+idlist + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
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
        /// Repeats AccFirstOpenDal.IsIdList character for character: null or empty fails, and any
        /// character outside digits, comma, space and hyphen fails.
        /// </summary>
        private static bool IsIdList(string list)
        {
            if (string.IsNullOrEmpty(list))
            {
                return false;
            }
            foreach (char c in list)
            {
                if (!((c >= '0' && c <= '9') || c == ',' || c == ' ' || c == '-'))
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccFirstOpenEmp DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccFirstOpenEmp model=new OBMEVAN.Data.Model.AccFirstOpenEmp();
			// A NULL column gives DBNull, whose ToString() is empty, so the field keeps its
			// default; any other value must parse as an int or int.Parse throws.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["accfirstopen_id"]!=null && dr["accfirstopen_id"].ToString()!="")
			{
				model.accfirstopen_id=int.Parse(dr["accfirstopen_id"].ToString());
			}
			if (dr["employee_id"]!=null && dr["employee_id"].ToString()!="")
			{
				model.employee_id=int.Parse(dr["employee_id"].ToString());
			}
			return model;
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccFirstOpenEmp GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,accfirstopen_id,employee_id ");
            strSql.Append(" from acc_firstopen_emp ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;
            // The first matching row becomes the model; null is returned when the query yields no
            // DataSet, table or row.
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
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
            strSql.Append("select id,accfirstopen_id,employee_id ");
            strSql.Append(" FROM acc_firstopen_emp ");
            // A blank strWhere returns every link; a null one throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }public void InitTable()
        {
            StringBuilder strSql=new StringBuilder();
            // Removes every row of acc_firstopen_emp, whatever the state of acc_firstopen.
            strSql.Append("delete from acc_firstopen_emp");
            int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
