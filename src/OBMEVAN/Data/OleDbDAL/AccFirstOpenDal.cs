/*
 * Data access for the acc_firstopen table through the shared DbHelperOleDb helper. Each method
 * builds one SQL string, binds values as OleDb parameters or appends them to the text, and returns
 * one of four things: a row count turned into a bool, a DataSet, an int, or a model built by
 * DataConvert. Deletes by id, time segment or door also remove the linked acc_firstopen_emp rows
 * through AccFirstOpenEmpDal.DeleteByOpenID. The delete-by-time-segment and delete-by-door paths
 * read the matching ids through GetList before deleting, because the links can only be found by
 * those ids.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:acc_firstopen
	/// </summary>
	public class AccFirstOpenDal:IAccFirstOpen
	{
		public AccFirstOpenDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// 返回Id 最大值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The helper runs its own query over the id column of acc_firstopen and returns the
            // largest value it finds.
            return DbHelperOleDb.GetMaxID("id", "acc_firstopen");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // The count of rows with this id is handed to DbHelperOleDb.Exists, which turns it
            // into the bool result.
            strSql.Append("select count(1) from acc_firstopen");
            strSql.Append(" where id=@p_id");
            // The OLE DB provider binds parameters by position, not by name, so the array order
            // must follow the order of the placeholders in the SQL text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccFirstOpen model)
        {
            StringBuilder strSql = new StringBuilder();
            // id is left out of the column list, so this insert never sets it.
            strSql.Append("insert into acc_firstopen(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,timeseg_id)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_door_id,@p_timeseg_id)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_timeseg_id", OleDbType.Integer,4)};
            // Values are filled in the same positional order as the parameter array. Swapping two
            // lines of the same type, such as two dates, would store a value in the wrong column
            // with no error.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.door_id;
            parameters[8].Value = model.timeseg_id;

            // Returns what ExecuteSql reports, which the other methods here treat as an
            // affected-row count. It is not the new id; GetMaxId reads the largest id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccFirstOpen model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_firstopen set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("door_id=@p_door_id,");
            strSql.Append("timeseg_id=@p_timeseg_id");
            // The id condition comes last in the SQL, so @p_id is the last parameter, and model.id
            // picks the row whose other nine columns are all overwritten.
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_timeseg_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.door_id;
            parameters[8].Value = model.timeseg_id;
            parameters[9].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // A count of zero means no row had model.id, and yields false.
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
            strSql.Append("delete from acc_firstopen ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // The employee links are deleted only when the row was really removed. For an id that
            // matches nothing, acc_firstopen_emp is left as it is.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                AccFirstOpenEmpDal empfirstopen = new AccFirstOpenEmpDal();
                // The result of DeleteByOpenID is not checked, so a row with no linked employees
                // still returns true.
                empfirstopen.DeleteByOpenID(id);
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
            // Anything other than digits, commas, spaces and minus signs is rejected before the
            // list is pasted into the IN clause, and so are null and empty strings. A rejected
            // list returns false without running any SQL.
            if (!IsIdList(idlist))
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen ");
            // Example: "4,9" becomes "where id in (4,9)".
            strSql.Append(" where id in (" + idlist + ")  ");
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
        /// 删除一条数据
        /// </summary>
        public bool DeleteByTimeId(int id)
        {
            // The matching rows are read before the delete, because afterwards their ids could no
            // longer be found to clear the linked employees.
            DataSet ds = GetList("timeseg_id=" + id);

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen ");
            strSql.Append(" where timeseg_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
               AccFirstOpenEmpDal empfirstopen = new AccFirstOpenEmpDal();
               // Example: if time segment 3 had rows with ids 10 and 11, both are deleted here,
               // and then DeleteByOpenID runs for 10 and for 11.
               DeleteEmployees(empfirstopen, ds);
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
        public bool DeleteByDoorId(int id)
        {
            // Follows the same order as DeleteByTimeId: collect the ids for this door first,
            // delete the rows, then clear their employee links.
            DataSet ds = GetList("door_id=" + id);

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_firstopen ");
            strSql.Append(" where door_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                AccFirstOpenEmpDal empfirstopen = new AccFirstOpenEmpDal();
                DeleteEmployees(empfirstopen, ds);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Calls DeleteByOpenID once per row of the first table, parsing each id from its text with
        /// int.Parse. A null DataSet, or one with no tables, does nothing.
        /// </summary>
        private static void DeleteEmployees(AccFirstOpenEmpDal empfirstopen, DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    empfirstopen.DeleteByOpenID(int.Parse(dr["id"].ToString()));
                }
            }
        }

        /// <summary>
        /// Accepts only a non-empty string of digits, commas, spaces and '-'. For example, "1, 2,3"
        /// passes, while "1;2" or an empty string fails.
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
		public OBMEVAN.Data.Model.AccFirstOpen DataConvert(DataRow dr)
		{
			// The row must have all ten columns read below, as GetModel and GetList select them;
			// reading a column that is absent throws.
			OBMEVAN.Data.Model.AccFirstOpen model=new OBMEVAN.Data.Model.AccFirstOpen();
			// A null value, or one whose text is empty (DBNull gives empty text from ToString),
			// leaves the model property at its default instead of being parsed.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// DateTime.Parse reads the value's text form, so it relies on the current culture
				// reading back the format that ToString produced.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["door_id"]!=null && dr["door_id"].ToString()!="")
			{
				model.door_id=int.Parse(dr["door_id"].ToString());
			}
			if (dr["timeseg_id"]!=null && dr["timeseg_id"].ToString()!="")
			{
				model.timeseg_id=int.Parse(dr["timeseg_id"].ToString());
			}
			return model;
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccFirstOpen GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,timeseg_id ");
            strSql.Append(" from acc_firstopen ");
            // id is an int, so only a number can be appended here.
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns the first matching row converted by DataConvert. It returns null when the
            // query yields no DataSet, no table or no rows.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                     return  DataConvert(ds.Tables[0].Rows[0]);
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,timeseg_id ");
            strSql.Append(" FROM acc_firstopen ");
            // A blank or all-whitespace filter selects every row. strWhere must not be null, since
            // Trim is called on it, and it is appended as raw SQL text after "where".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }public void InitTable()
        {
            // Removes every row of acc_firstopen in one statement and leaves acc_firstopen_emp
            // untouched.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from acc_firstopen");
            int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
