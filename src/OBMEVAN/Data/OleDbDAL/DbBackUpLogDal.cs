/*
 * Reads and writes database backup log entries in the dbbackuplog table through the DbHelperOleDb
 * helper, mapping rows to and from the DbBackUpLog model. Each method builds its SQL, binds typed
 * OleDb parameters in placeholder order and hands the statement to the helper. Queries return
 * DataSets; DataConvert turns one DataRow into a model, and GetModel uses it for the first row
 * matching an id. Rows are addressed by the integer id column.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
namespace OBMEVAN.Data.OleDbDAL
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
			// Passes the id column and dbbackuplog table to the shared helper and returns its
			// value unchanged.
			return DbHelperOleDb.GetMaxID("id", "dbbackuplog"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts rows with this id; the helper turns that count query into the boolean
			// returned here.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from dbbackuplog");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.DbBackUpLog model)
		{
			// model.id is not written here; only the eleven listed columns are inserted.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into dbbackuplog(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_user_id,@p_starttime,@p_imflag,@p_successflag)");
			// Order matches the column list because OleDb binds by position; imflag is sent as a
			// Boolean, status and user_id as 4-byte integers, and the three times as dates.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_starttime", OleDbType.Date),
					new OleDbParameter("@p_imflag", OleDbType.Boolean,1),
					new OleDbParameter("@p_successflag", OleDbType.VarChar,50)};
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

            // Returns whatever affected-row count the helper reports for the insert.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);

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
			strSql.Append(" where id=@p_id");
			// The id parameter is last because its placeholder comes last in the SQL; the other
			// eleven follow the set clause in order.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_user_id", OleDbType.Integer,4),
					new OleDbParameter("@p_starttime", OleDbType.Date),
					new OleDbParameter("@p_imflag", OleDbType.Boolean,1),
					new OleDbParameter("@p_successflag", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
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
			// model.id selects the row; every other column is overwritten from the model,
			// including the create and delete fields, so the caller must fill them all.
			parameters[11].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
			// True when at least one row was changed, false when no row had this id.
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
			
			// Removes the row or rows with this id; true if at least one row was deleted.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from dbbackuplog ");
			strSql.Append(" where id=@p_id");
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
		public bool DeleteList(string idlist )
		{
			// Every comma-separated entry must parse as an integer after trimming, else false is
			// returned without touching the database; null or empty input splits to one empty
			// entry and so also returns false. For example "4,9" passes while "4,x" fails.
			foreach (string idText in (idlist ?? "").Split(','))
			{
				int idValue;
				if (!int.TryParse(idText.Trim(), out idValue))
				{
					return false;
				}
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from dbbackuplog ");
			// The validated list goes into the IN clause as written, so "4,9" yields where id in
			// (4,9).
			strSql.Append(" where id in ("+idlist + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DbBackUpLog DataConvert(System.Data.DataRow dr)
		{
			// Columns whose value is null or prints as an empty string, which covers DBNull, are
			// skipped and keep the model's default; the row must contain every column read below,
			// and numeric or date text that fails to parse throws.
			OBMEVAN.Data.Model.DbBackUpLog model=new OBMEVAN.Data.Model.DbBackUpLog();
			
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
				// Accepts "1" or any casing of "true" as true and any other non-empty text as
				// false; a Boolean column prints as "True", which lowers to "true".
				if((dr["imflag"].ToString()=="1") || (dr["imflag"].ToString().ToLower()=="true"))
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
			// id is an int, so the appended text is only digits and an optional minus sign; 12
			// gives where id=12.
			strSql.Append(" where id="+id+"" );
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// Returns the first row as a model, or null when there is no DataSet, no table or no
			// row.
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count >0 )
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,user_id,starttime,imflag,successflag ");
			strSql.Append(" FROM dbbackuplog ");
			// strWhere must not be null because Trim is called on it; an empty or blank string
			// returns every row, anything else is appended as raw SQL after where.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化备份记录表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every backup log row; the affected-row count is discarded, so callers get no
            // feedback.
            strSql.Append("delete from dbbackuplog");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
