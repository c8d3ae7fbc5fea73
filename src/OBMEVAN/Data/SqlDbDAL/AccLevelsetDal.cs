/*
 * Reads and writes access level rows in the acc_levelset table through the shared DbHelperSQL
 * helper, and turns result rows into AccLevelset models. Deleting a level also removes its rows in
 * acc_levelset_door_group and acc_levelset_emp, so those link tables follow the level's lifetime.
 * DataConvert is the single row-to-model path: GetModel calls it, and each call runs one more
 * query to collect the level's device and door keys. Every method opens its own command through
 * the helper, and no state is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelset
	/// </summary>
	public class AccLevelsetDal:OBMEVAN.Data.IDAL.IAccLevelset
	{
		public AccLevelsetDal()
		{
		}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Delegates to the helper with the id column and table name, so the result depends only on
		// what is stored in acc_levelset at the time of the call.
		return OBMEVAN.Data.DBUtility.DbHelperSQL.GetMaxID("id", "acc_levelset"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts matching rows by id with a typed parameter, and leaves the true or false
			// decision to DbHelperSQL.Exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_levelset");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return OBMEVAN.Data.DBUtility.DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 根据名称查找ID
        /// </summary>
        public int Search(string strdata)
        {
            // Looks up an id by level_name. A blank or whitespace name adds no where clause, so
            // the query then runs over the whole table.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_levelset ");
            if (strdata.Trim() != "")
            {
                // Doubling each apostrophe keeps the name inside a single SQL string literal, so a
                // value like O'Neil is matched as O''Neil.
                strSql.Append(" where level_name='" + strdata.Replace("'", "''") + "'");
            }
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            // Both a missing result and a database NULL are reported as -1, so callers must test
            // for -1 and not for 0.
            if (Object.Equals(obj, null) || Object.Equals(obj, System.DBNull.Value))
            {
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }
        /// <summary>
        /// Checks by name through a parameter with no size given. The name must match level_name
        /// exactly as the database compares strings.
        /// </summary>
        public bool Exists(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_levelset");
            strSql.Append(" where level_name=@p_level_name");
            SqlParameter[] parameters = {
					new SqlParameter("@p_level_name", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return OBMEVAN.Data.DBUtility.DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccLevelset model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset(");
			// The id column is left out of the insert, so the database must supply it. The model's
			// id is not read here and is not filled in afterwards.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,level_name,level_timeseg_id)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_level_name,@p_level_timeseg_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_level_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_level_timeseg_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.level_name;
			parameters[8].Value = model.level_timeseg_id;

			// Returns the helper's result as it is, which is the same value that Update and Delete
			// read as a count of affected rows.
			return OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLevelset model)
		{
			StringBuilder strSql=new StringBuilder();
			// Overwrites every column, including the create and delete fields. A caller that wants
			// to keep them must load the model with GetModel first.
			strSql.Append("update acc_levelset set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("level_name=@p_level_name,");
			strSql.Append("level_timeseg_id=@p_level_timeseg_id");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_level_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_level_timeseg_id", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.level_name;
			parameters[8].Value = model.level_timeseg_id;
			parameters[9].Value = model.id;

			// False means no row had model.id, and no new row is inserted in that case.
			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rowsAffected > 0)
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
			strSql.Append("delete from acc_levelset ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The parent row is deleted first, and links are removed only when it existed. An id
			// with no level row leaves any orphan links in place and returns false.
			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rowsAffected > 0)
			{
                // id is an int, so the concatenated text holds only digits and an optional minus
                // sign. The two link deletes run as separate commands with no shared transaction.
                OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_door_group where acclevelset_id =" + id + " ");
                OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where acclevelset_id =" + id + " ");
            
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
			// Turns the caller's comma list into canonical integers before it goes into the IN
			// clause. A part that is not a number throws before any row is deleted.
			idlist = ToIdList(idlist);
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset ");
			strSql.Append(" where id in ("+idlist + ")  ");
			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString());
			if (rowsAffected > 0)
			{
                // Link rows are only removed when at least one level row was deleted, using the
                // same normalised list.
                OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_door_group where acclevelset_id in (" + idlist + ")  ");
                OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where acclevelset_id in (" + idlist + ")  ");
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Parses each comma-separated part as an int and joins the values again, so "3, 07"
        /// becomes "3,7". An empty part, as in "1,,2", or a trailing comma makes int.Parse throw
        /// FormatException.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            List<string> ids = new List<string>();
            foreach (string part in idlist.Split(','))
            {
                ids.Add(int.Parse(part.Trim()).ToString());
            }
            return string.Join(",", ids.ToArray());
        }

        public bool DeleteByTimeID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset ");
            strSql.Append(" where level_timeseg_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;
            // The link deletes must run before the level delete: their subqueries find level ids
            // through level_timeseg_id, and after the levels are gone they would match nothing.
            OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_door_group where acclevelset_id in(select id from acc_levelset where level_timeseg_id=" + id + " )");
            OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where acclevelset_id in(select id from acc_levelset where level_timeseg_id=" + id + " )");
            // The result reflects only the acc_levelset delete. Link rows may already be gone even
            // when this returns false.
            int rowsAffected = OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);            
            if (rowsAffected > 0)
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
		public OBMEVAN.Data.Model.AccLevelset DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccLevelset model=new OBMEVAN.Data.Model.AccLevelset();
			// Each column is copied only when its text is non-empty. DBNull turns into "" through
			// ToString, so null columns keep the model's defaults.
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if(dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if(dr["level_name"]!=null && dr["level_name"].ToString()!="")
			{
				model.level_name=dr["level_name"].ToString();
			}
			if(dr["level_timeseg_id"]!=null && dr["level_timeseg_id"].ToString()!="")
			{
				model.level_timeseg_id=int.Parse(dr["level_timeseg_id"].ToString());
			}

            //门组数据
            string str = ("SELECT  " +
        "door.id,door.door_no,door.device_id,levelset.id,door_group.acclevelset_id, door_group.accdoor_id,door_group.accdoor_no_exp" +
        " FROM   " +
        "acc_door As door," +
        "acc_levelset As levelset, " +
        "acc_levelset_door_group AS door_group " +
      "WHERE       " +
        "door.id = door_group.accdoor_id and levelset.id  = " + model.id + " and levelset.id = door_group.acclevelset_id");
            DataSet set = OBMEVAN.Data.DBUtility.DbHelperSQL.Query(str);
            DataTable tbl = set.Tables[0];
            List<string> doorstrlist = new List<string>();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                // Builds a "device_accdoor_no_exp" key, for example device 5 and door number 2
                // give "5_2". The Contains check keeps only the first occurrence of each key, in
                // row order.
                string stritem = tbl.Rows[i]["device_id"].ToString() + "_" + tbl.Rows[i]["accdoor_no_exp"].ToString();
                if (doorstrlist.Contains(stritem) == false)
                {
                    doorstrlist.Add(stritem);
                }
            }
            model.device_door_exp = doorstrlist;

			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLevelset GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,level_name,level_timeseg_id ");
			strSql.Append(" from acc_levelset ");
			// Only the first row is converted. The method returns null when there is no table or
			// no row.
			strSql.Append(" where id="+id+"" );
			DataSet ds=OBMEVAN.Data.DBUtility.DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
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
			StringBuilder strSql=new StringBuilder();
            // Wrapping the join in the derived table AA lets strWhere use the unqualified column
            // names and timeseg_name. The left join keeps levels with no time segment, whose
            // timeseg_name is NULL.
            strSql.Append(" SELECT AA.* FROM(select acc_levelset.id,acc_levelset.change_operator,acc_levelset.change_time,acc_levelset.create_operator,acc_levelset.create_time,acc_levelset.delete_operator,acc_levelset.delete_time,acc_levelset.status,level_name,level_timeseg_id, acc_timeseg.timeseg_name");
            strSql.Append(" FROM acc_levelset left join acc_timeseg on acc_timeseg.id=acc_levelset.level_timeseg_id) AS AA");
			if(strWhere.Trim()!="")
			{
				// strWhere is appended as raw SQL text. A blank value returns all rows.
				strSql.Append(" where "+strWhere);
			}
			return OBMEVAN.Data.DBUtility.DbHelperSQL.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate empties acc_levelset at once and leaves the link tables untouched. The
            // helper's result is not used.
            strSql.Append("truncate table acc_levelset");
            int rowsAffected = OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
