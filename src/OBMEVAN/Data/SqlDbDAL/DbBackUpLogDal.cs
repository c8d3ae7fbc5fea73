/*
 * Reads and writes rows of the dbbackuplog table through DbHelperSQL in the same pattern as
 * CheckInOutDal. Writers map a DbBackUpLog model onto named SqlParameter objects by index, and
 * readers pass a returned row to DataConvert. Rows are keyed by the int id column. Add never
 * supplies id, while Update, Delete, Exists, GetModel and DeleteList all select by it. imflag is
 * sent as an Int parameter on writes and read back into a bool by DataConvert.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:DbBackUpLog
	/// </summary>
	public class DbBackUpLogDal:IDbBackUpLog
	{
		public DbBackUpLogDal()
		{}

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the id column and table name to DbHelperSQL.GetMaxID and returns its result
		// unchanged.
		return DbHelperSQL.GetMaxID("id", "dbbackuplog"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from dbbackuplog");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The count query with the id parameter goes to DbHelperSQL.Exists, whose result is
			// returned as is.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.DbBackUpLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into dbbackuplog(");
			// The column list leaves out id, so this insert never sets it. The eleven columns,
			// eleven placeholders and eleven parameters are kept in the same order so the index
			// assignments below line up.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_user_id,@p_starttime,@p_imflag,@p_successflag)");
			// imflag is declared here as Int with size 1, while DataConvert reads the stored value
			// back as true or false.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_starttime", SqlDbType.DateTime),
					new SqlParameter("@p_imflag", SqlDbType.Int,1),
					new SqlParameter("@p_successflag", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.user_id;
			parameters[8].Value = model.starttime;
			parameters[9].Value = model.imflag;
			parameters[10].Value = model.successflag;

			// Returns the affected-row count from DbHelperSQL.ExecuteSql, not the id of the new
			// row.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.DbBackUpLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update dbbackuplog set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("user_id=@p_user_id,");
			strSql.Append("starttime=@p_starttime,");
			strSql.Append("imflag=@p_imflag,");
			strSql.Append("successflag=@p_successflag");
			// Every column except id is written from the model, so the model must carry all
			// current values, not only the changed ones; id alone picks the row.
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_user_id", SqlDbType.Int,4),
					new SqlParameter("@p_starttime", SqlDbType.DateTime),
					new SqlParameter("@p_imflag", SqlDbType.Int,1),
					new SqlParameter("@p_successflag", SqlDbType.NVarChar,50),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.user_id;
			parameters[8].Value = model.starttime;
			parameters[9].Value = model.imflag;
			parameters[10].Value = model.successflag;
			parameters[11].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// Returns true when at least one row matched the id.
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
			strSql.Append("delete from dbbackuplog ");
			// Only the row with this id is removed, since id is the sole condition.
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder names = new StringBuilder();
			if (idlist != null)
			{
				// Parses ids the same way as CheckInOutDal.DeleteList: pieces are trimmed of
				// spaces and single quotes, and non-ints are skipped. For example, "5,'9', "
				// yields @p_id0=5 and @p_id1=9, and the blank last piece is dropped.
				foreach (string part in idlist.Split(','))
				{
					int value;
					if (int.TryParse(part.Trim().Trim('\''), out value))
					{
						string name = "@p_id" + parameters.Count;
						if (names.Length > 0)
						{
							names.Append(",");
						}
						names.Append(name);
						SqlParameter parameter = new SqlParameter(name, SqlDbType.Int, 4);
						parameter.Value = value;
						parameters.Add(parameter);
					}
				}
			}
			// Returns false with no query when nothing parsed, which also covers a null idlist.
			if (parameters.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from dbbackuplog ");
			strSql.Append(" where id in ("+names + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters.ToArray());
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
		public OBMEVAN.Data.Model.DbBackUpLog DataConvert(DataRow dr)
		{
				OBMEVAN.Data.Model.DbBackUpLog model=new OBMEVAN.Data.Model.DbBackUpLog();
				// Columns that are missing or DBNull give "" from ToString and keep the model's
				// defaults; the others are parsed from their string form.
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
					// Times go through ToString and DateTime.Parse in the current culture, which
					// drops fractional seconds.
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
				if (dr["user_id"]!=null && dr["user_id"].ToString()!="")
				{
					model.user_id=int.Parse(dr["user_id"].ToString());
				}
				if (dr["starttime"]!=null && dr["starttime"].ToString()!="")
				{
					model.starttime=DateTime.Parse(dr["starttime"].ToString());
				}
				if (dr["imflag"]!=null && dr["imflag"].ToString()!="")
				{
					// imflag is true for "1" or any casing of "true". A bit column read as True
					// becomes "True" and matches; any other non-empty value gives false.
					if((dr["imflag"].ToString()=="1")||(dr["imflag"].ToString().ToLower()=="true"))
					{
					model.imflag=true;
					}
					else
					{
						model.imflag=false;
					}
				}
				if (dr["successflag"]!=null && dr["successflag"].ToString()!="")
				{
					model.successflag=dr["successflag"].ToString();
				}
				return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DbBackUpLog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag ");
			strSql.Append(" from dbbackuplog ");
			// id is an int, so appending it to the text cannot change the shape of the statement.
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds != null)
			{
				if (ds.Tables.Count > 0)
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						// Only the first row is converted. null comes back when the query yields
						// no dataset, table or row.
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag ");
			strSql.Append(" FROM dbbackuplog ");
			// strWhere is raw SQL appended after " where ". A blank string means all rows, and a
			// null one throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 清空表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // truncate clears every row of dbbackuplog at once, with no condition.
            strSql.Append("truncate table dbbackuplog");

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());

        }
	}
}
