/*
 * Reads and writes rows of the acc_map table in SQL Server through the static DbHelperSQL helper,
 * one SQL statement per method, with no connection or other state kept between calls. The write
 * methods copy an AccMap's properties into SqlParameter arrays by index, so each array and its
 * Value assignments must stay in the same order. GetModel runs a select over a fixed column list
 * and hands the first row to DataConvert, while GetList returns the raw DataSet over the same
 * columns. A column added to the table has to be added to the insert and update text, the
 * parameter arrays, both select lists and DataConvert together.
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
	/// 数据访问类:AccMap
	/// </summary>
	public class AccMapDal:IAccMap
	{
		public AccMapDal()
		{}
		#region  BasicMethod

        /// <summary>
        /// 返回最大码
        /// </summary>
        public int GetMaxId()
        {
            // The table and key column are passed as plain strings, so they must match the real
            // names; the number returned is whatever DbHelperSQL.GetMaxID computes from them.
            return DbHelperSQL.GetMaxID("id", "acc_map");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Runs a count of rows with this id; the true or false answer comes from
			// DbHelperSQL.Exists applied to that count.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_map");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name)
        {
            // Compares map_name for equality; the NVarChar parameter is given no size, so
            // SqlClient sizes it from the value passed in.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_map");
            strSql.Append(" where map_name=@p_map_name");
            SqlParameter[] parameters = {
					new SqlParameter("@p_map_name", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMap model)
		{
			StringBuilder strSql=new StringBuilder();
			// id and status are left out of the column list, so the inserted row takes those
			// values from the table definition; the eleven columns pair by position with the
			// eleven placeholders below.
			strSql.Append("insert into acc_map(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,map_name,map_path,area_id,width,height)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_map_name,@p_map_path,@p_area_id,@p_width,@p_height)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_map_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_map_path", SqlDbType.NVarChar),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_width", SqlDbType.Int,4),
					new SqlParameter("@p_height", SqlDbType.Int,4)};
			// Index 0 is @p_change_operator, index 10 is @p_height, following the array above;
			// swapping one side without the other sends values into the wrong columns.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.map_name;
			parameters[7].Value = model.map_path;
			parameters[8].Value = model.area_id;
			parameters[9].Value = model.width;
			parameters[10].Value = model.height;

            // Returns DbHelperSQL.ExecuteSql's result unchanged, the same value that Update and
            // Delete compare with zero as a row count.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMap model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every listed column is overwritten from the model, including the create_* fields, so
			// a model built fresh instead of loaded with GetModel clears whatever it leaves at
			// defaults; status is not in the SET list and keeps its stored value.
			strSql.Append("update acc_map set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("map_name=@p_map_name,");
			strSql.Append("map_path=@p_map_path,");
			strSql.Append("area_id=@p_area_id,");
			strSql.Append("width=@p_width,");
			strSql.Append("height=@p_height");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_map_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_map_path", SqlDbType.NVarChar),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_width", SqlDbType.Int,4),
					new SqlParameter("@p_height", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4),
					new SqlParameter("@p_status", SqlDbType.Int,4)};
			// Indexes 0 to 10 follow the SET order, and index 11 supplies the id that selects the
			// row to change.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.map_name;
			parameters[7].Value = model.map_path;
			parameters[8].Value = model.area_id;
			parameters[9].Value = model.width;
			parameters[10].Value = model.height;
			parameters[11].Value = model.id;
			parameters[12].Value = model.status;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// An id with no row gives rows = 0 and so false; a missing id does not make the
			// statement fail.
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
			strSql.Append("delete from acc_map ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// Deleting id 5 twice gives true, then false, because the second run matches no row.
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
			// Builds one parameter per listed id: "3, 7" gives @p_id0 = 3, @p_id1 = 7 and the
			// clause id in (@p_id0,@p_id1).
			string[] ids = idlist.Split(',');
			SqlParameter[] parameters = new SqlParameter[ids.Length];
			StringBuilder names = new StringBuilder();
			for (int i = 0; i < ids.Length; i++)
			{
				parameters[i] = new SqlParameter("@p_id" + i, SqlDbType.Int, 4);
				// int.Parse throws FormatException on an empty or non-numeric piece, such as an
				// empty idlist or the trailing comma in "3,"; this happens before any SQL is sent,
				// so nothing is deleted.
				parameters[i].Value = int.Parse(ids[i].Trim());
				if (i > 0)
				{
					names.Append(",");
				}
				names.Append("@p_id" + i);
			}
			strSql.Append("delete from acc_map ");
			strSql.Append(" where id in (" + names.ToString() + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one listed id existed; a repeated id as in "3,3" still removes
			// that row once.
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
		public OBMEVAN.Data.Model.AccMap DataConvert(DataRow dr)
		{
			// Each property is set only when its column is not null and its text is not empty; a
			// DBNull value turns into "" through ToString, so a NULL column leaves the model's
			// default in place. The row must hold every column named here, since indexing a
			// missing column throws.
			OBMEVAN.Data.Model.AccMap model=new OBMEVAN.Data.Model.AccMap();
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
				// Dates go through ToString and back through DateTime.Parse, both under the
				// current culture.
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
			if (dr["map_name"]!=null && dr["map_name"].ToString()!="")
			{
				model.map_name=dr["map_name"].ToString();
			}
			if (dr["map_path"]!=null && dr["map_path"].ToString()!="")
			{
				model.map_path=dr["map_path"].ToString();
			}
			if (dr["area_id"]!=null && dr["area_id"].ToString()!="")
			{
				model.area_id=int.Parse(dr["area_id"].ToString());
			}
			if (dr["width"]!=null && dr["width"].ToString()!="")
			{
				model.width=int.Parse(dr["width"].ToString());
			}
			if (dr["height"]!=null && dr["height"].ToString()!="")
			{
				model.height=int.Parse(dr["height"].ToString());
			}
			
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMap GetModel(int id)
		{
			
			// The id is an int, so it is written straight into the SQL text; the result is the
			// first row converted by DataConvert, or null when there is no DataSet, no table or no
			// row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_name,map_path,area_id,width,height ");
			strSql.Append(" from acc_map ");
            strSql.Append(" where id=" + id + "");

            DataSet ds = DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count >0)
				{
					if(ds.Tables[0].Rows.Count>0)
					{
						return this.DataConvert(ds.Tables[0].Rows[0]);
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_name,map_path,area_id,width,height ");
			strSql.Append(" FROM acc_map ");
			// strWhere is added after where as SQL text as given, so "area_id=2" yields where
			// area_id=2; an empty or blank string returns every row, and null throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperSQL.Query(strSql.ToString());
		}


		#endregion  BasicMethod
		#region  ExtensionMethod

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row of acc_map in one statement.
            strSql.Append("truncate table acc_map");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion  ExtensionMethod
	}
}
