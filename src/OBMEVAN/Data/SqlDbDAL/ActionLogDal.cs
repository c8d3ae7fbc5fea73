/*
 * Reads and writes the action_log table, converting rows to and from ActionLog models through the
 * shared DbHelperSQL helper. Single-row writes use named parameters filled by array index, and
 * Update and Delete report success when the helper's count is above zero. Rows can be removed in
 * bulk three ways: DeleteList by parsed ids, DeleteDateTime by a raw SQL condition, and InitTable
 * by truncation. GetModel loads one row by key and passes it to DataConvert, while GetList returns
 * a DataSet ordered newest first.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:ActionLogDal
	/// </summary>
	public class ActionLogDal:IActionLog
	{
		public ActionLogDal()
		{}
		#region BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
        return DbHelperSQL.GetMaxID("id", "action_log"); 
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from action_log");
			strSql.Append(" where id=@p_id");
			// The key is bound as an int parameter, and the helper turns the count(1) result into
			// the bool.
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.ActionLog model)
		{
			StringBuilder strSql=new StringBuilder();
			// id is not in the column list and model.id is not read; the method returns the
			// helper's count, not the new key.
			strSql.Append("insert into action_log(");
			strSql.Append("action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message)");
			strSql.Append(" values (");
			strSql.Append("@p_action_time,@p_user_id,@p_content_type_id,@p_object_id,@p_object_repr,@p_action_flag,@p_change_message)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_action_time", SqlDbType.DateTime),
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_content_type_id", SqlDbType.Int,4),
					new SqlParameter("@p_object_id", SqlDbType.Int,4),
					new SqlParameter("@p_object_repr", SqlDbType.NVarChar,50),
					new SqlParameter("@p_action_flag", SqlDbType.Int,4),
					new SqlParameter("@p_change_message", SqlDbType.NVarChar,50)};
			// Values are assigned by index, so the order here must follow the declarations above;
			// object_repr and change_message are both bound as NVarChar(50).
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.ActionLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update action_log set ");
			strSql.Append("action_time=@p_action_time,");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("content_type_id=@p_content_type_id,");
			strSql.Append("object_id=@p_object_id,");
			strSql.Append("object_repr=@p_object_repr,");
			strSql.Append("action_flag=@p_action_flag,");
			strSql.Append("change_message=@p_change_message");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_action_time", SqlDbType.DateTime),
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_content_type_id", SqlDbType.Int,4),
					new SqlParameter("@p_object_id", SqlDbType.Int,4),
					new SqlParameter("@p_object_repr", SqlDbType.NVarChar,50),
					new SqlParameter("@p_action_flag", SqlDbType.Int,4),
					new SqlParameter("@p_change_message", SqlDbType.NVarChar,50),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.action_time;
			parameters[1].Value = model.user_id;
			parameters[2].Value = model.content_type_id;
			parameters[3].Value = model.object_id;
			parameters[4].Value = model.object_repr;
			parameters[5].Value = model.action_flag;
			parameters[6].Value = model.change_message;
			// @p_id comes last, at index 7, and only selects the row; the other seven columns,
			// action_time included, are all overwritten from the model.
			parameters[7].Value = model.id;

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
			strSql.Append("delete from action_log ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// A missing id yields a count of 0 and so returns false.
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
			// Each item is trimmed of spaces and single quotes and kept only if it parses as an
			// int, so "12,'15', ,abc" becomes "12,15". A null or all-invalid list returns false
			// with no delete run.
			StringBuilder ids=new StringBuilder();
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim().Trim('\''), out value))
				{
					if (ids.Length > 0) ids.Append(",");
					ids.Append(value);
				}
			}
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from action_log ");
			strSql.Append(" where id in ("+ids + ")  ");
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
        /// dateTime is appended as the whole SQL condition after where, not as a date value. Null,
        /// empty or whitespace leaves no where clause and so deletes every row. The helper's count
        /// is returned unchanged.
        /// </summary>
        public int DeleteDateTime(string dateTime)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from action_log ");
            if (!string.IsNullOrWhiteSpace(dateTime)) strSql.Append(" where " + dateTime);
            return DbHelperSQL.ExecuteSql(strSql.ToString());

        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog DataConvert(DataRow dr)
		{
			// DBNull columns give an empty ToString and are skipped, keeping the model's defaults,
			// while a non-empty value that will not parse throws. action_time round-trips through
			// its string form under the current culture.
			OBMEVAN.Data.Model.ActionLog model=new OBMEVAN.Data.Model.ActionLog();
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["action_time"]!=null && dr["action_time"].ToString()!="")
			{
				model.action_time=DateTime.Parse(dr["action_time"].ToString());
			}
			if(dr["user_id"]!=null && dr["user_id"].ToString()!="")
			{
				model.user_id=int.Parse(dr["user_id"].ToString());
			}
			if(dr["content_type_id"]!=null && dr["content_type_id"].ToString()!="")
			{
				model.content_type_id=int.Parse(dr["content_type_id"].ToString());
			}
			if(dr["object_id"]!=null && dr["object_id"].ToString()!="")
			{
				model.object_id=int.Parse(dr["object_id"].ToString());
			}
			if(dr["object_repr"]!=null && dr["object_repr"].ToString()!="")
			{
				model.object_repr=dr["object_repr"].ToString();
			}
			if(dr["action_flag"]!=null && dr["action_flag"].ToString()!="")
			{
				model.action_flag=int.Parse(dr["action_flag"].ToString());
			}
			if(dr["change_message"]!=null && dr["change_message"].ToString()!="")
			{
				model.change_message=dr["change_message"].ToString();
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ActionLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" from action_log ");
			// id is an int, so only a number is joined into the text. Only the first row returned
			// is converted, and null means there was no DataSet, table or row.
			strSql.Append(" where id="+id);
			DataSet ds = DbHelperSQL.Query(strSql.ToString());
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
			strSql.Append("select id,action_time,user_id,content_type_id,object_id,object_repr,action_flag,change_message ");
			strSql.Append(" FROM action_log ");
			// strWhere goes in as raw condition text; an empty or whitespace string selects all
			// rows, and a null strWhere throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            // The order by is appended after the optional where, so results always come back with
            // the newest action_time first.
            strSql.Append(" order by action_time desc  ");
			return DbHelperSQL.Query(strSql.ToString());
		}

					 
		/// <summary>
		/// 清空表
		/// </summary>
		public void InitTable()
		{

			StringBuilder strSql=new StringBuilder();
			// Truncate removes every row; the helper's count is discarded.
			strSql.Append("truncate table action_log");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			return;
		}
		#endregion  BasicMethod
	}
}
