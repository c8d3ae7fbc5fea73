/*
 * Maintains the deptadmin table, where each row links a user_id to a dept_id under its own id.
 * Statements are sent through DbHelperSQL with bound parameters, and the class keeps no state of
 * its own. Rows can be removed one at a time, from a comma-separated id list, or all at once for
 * one user or one department, and each delete reports true only if at least one row went. GetModel
 * reads one row and converts it with DataConvert, GetList returns a DataSet narrowed by a
 * caller-supplied where clause, and InitTable empties the table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:DeptAdmin
	/// </summary>
	public class DeptAdminDal:IDeptAdmin
	{

        public DeptAdminDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID("id", "deptadmin"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from deptadmin");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.DeptAdmin model)
		{
			StringBuilder strSql=new StringBuilder();
			// Only user_id and dept_id are inserted, so id is left to the table; the ExecuteSql
			// result is returned as is, the value the other methods compare against zero as a row
			// count.
			strSql.Append("insert into deptadmin(");
			strSql.Append("user_id,dept_id)");
			strSql.Append(" values (");
			strSql.Append("@p_user_id,@p_dept_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_dept_id", SqlDbType.Int,4)};
			parameters[0].Value = model.user_id;
			parameters[1].Value = model.dept_id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.DeptAdmin model)
		{
			StringBuilder strSql=new StringBuilder();
			// Rewrites both linked ids of the row with this id; false means no row had that id.
			strSql.Append("update deptadmin set ");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("dept_id=@p_dept_id");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_dept_id", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.user_id;
			parameters[1].Value = model.dept_id;
			parameters[2].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		/// 删除一条数据根据用户id，删除所有与用户相关的的部门管理员
		/// </summary>
		public bool DeleteByUserID(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			// Matches on user_id, not id, so every department this user is linked to loses that
			// link in one statement; false only when the user had no links.
			strSql.Append(" where user_id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		/// 根据部门id，删除该部门的所有部门管理员
		/// </summary>
		public bool DeleteByDeptID(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			// Matches on dept_id, so every user linked to this department is unlinked together;
			// false when the department had no rows.
			strSql.Append(" where dept_id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from deptadmin ");
			// Same scheme as DepartmentsDal.DeleteList: "4,8" becomes where id in (@p_id0,@p_id1)
			// with values 4 and 8, and a non-numeric item makes int.Parse throw before the delete
			// runs.
			string[] items = idlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			string[] names = new string[items.Length];
			SqlParameter[] parameters = new SqlParameter[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				names[i] = "@p_id" + i;
				parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
				parameters[i].Value = int.Parse(items[i].Trim());
			}
			strSql.Append(" where id in (" + string.Join(",", names) + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DeptAdmin DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.DeptAdmin model=new OBMEVAN.Data.Model.DeptAdmin();
			// SQL NULLs arrive as DBNull, whose text is empty, so they leave the model's default;
			// the row must hold id, user_id and dept_id columns or the indexer throws.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["user_id"]!=null && dr["user_id"].ToString()!="")
			{
				model.user_id=int.Parse(dr["user_id"].ToString());
			}
			if (dr["dept_id"]!=null && dr["dept_id"].ToString()!="")
			{
				model.dept_id=int.Parse(dr["dept_id"].ToString());
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.DeptAdmin GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,user_id,dept_id ");
			strSql.Append(" from deptadmin ");
			// id is an int, so the concatenation can only add a numeric literal such as where
			// id=5.
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,user_id,dept_id ");
			strSql.Append(" FROM deptadmin ");
			// strWhere is appended as given after where; a blank string returns every row and null
			// throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
		    return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 清空部门管理员表
        /// </summary>
        public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			// TRUNCATE removes every row at once, unlike DepartmentsDal.InitTable, which keeps the
			// top-level departments.
			strSql.Append("truncate table deptadmin");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
		}
		#endregion  ExtensionMethod
	}
}
