/*
 * Reads and writes rows of the CHECKINOUT table through the static DbHelperSQL helper. Each method
 * builds its statement as text and passes values as named SqlParameter objects, except GetModel
 * and GetList, which put the id or filter straight into the text. Writers map a CheckInOut model
 * onto parameters by index. Readers run a query and hand a row to DataConvert to rebuild a model.
 * The batch Add calls the single-row Add with isCloseConnection false for each item, then calls
 * DbHelperSQL.Close once after the loop. The class has no fields of its own.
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
	/// 数据访问类:CheckInOut
	/// </summary>
	public class CheckInOutDal:ICheckInOut
	{
		public CheckInOutDal()
		{}

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the key column and table name to DbHelperSQL.GetMaxID and returns its result
		// unchanged.
		return DbHelperSQL.GetMaxID("USERID", "CHECKINOUT"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int USERID)
		{
			StringBuilder strSql=new StringBuilder();
			// Counts rows with the given USERID and hands that query to DbHelperSQL.Exists, whose
			// result is returned as is.
			strSql.Append("select count(1) from CHECKINOUT");
			strSql.Append(" where USERID=@p_USERID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)			};
			parameters[0].Value = USERID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

				/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.CheckInOut model)
        {
            // Inserts one row with all nine columns. Values are set into the parameter array by
            // index while SQL binds them by name, so each index below must match its position in
            // the array.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CHECKINOUT(");
            strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
            strSql.Append(" values (");
            strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt)");
            // Text sizes follow the column widths used everywhere in this class: CHECKTYPE 1,
            // SENSORID 5, Memoinfo 30, sn 20.
            SqlParameter[] parameters = {
                new SqlParameter("@p_USERID", SqlDbType.Int,4),
                new SqlParameter("@p_CHECKTIME", SqlDbType.DateTime),
                new SqlParameter("@p_CHECKTYPE", SqlDbType.NVarChar,1),
                new SqlParameter("@p_VERIFYCODE", SqlDbType.Int,4),
                new SqlParameter("@p_SENSORID", SqlDbType.NVarChar,5),
                new SqlParameter("@p_Memoinfo", SqlDbType.NVarChar,30),
                new SqlParameter("@p_WorkCode", SqlDbType.Int,4),
                new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
                new SqlParameter("@p_UserExtFmt", SqlDbType.SmallInt)};
            parameters[0].Value = model.USERID;
            parameters[1].Value = model.CHECKTIME;
            parameters[2].Value = model.CHECKTYPE;
            parameters[3].Value = model.VERIFYCODE;
            parameters[4].Value = model.SENSORID;
            parameters[5].Value = model.Memoinfo;
            parameters[6].Value = model.WorkCode;
            parameters[7].Value = model.sn;
            parameters[8].Value = model.UserExtFmt;

            // Returns the count from DbHelperSQL.ExecuteSql; the batch Add counts an item as
            // stored when this is above zero.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.CheckInOut model,bool isCloseConnection)
		{
			// Builds the same statement and parameters as the other single-row Add, so both must
			// change together when columns change.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CHECKINOUT(");
			strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
			strSql.Append(" values (");
			strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.Int,4),
					new SqlParameter("@p_CHECKTIME", SqlDbType.DateTime),
					new SqlParameter("@p_CHECKTYPE", SqlDbType.NVarChar,1),
					new SqlParameter("@p_VERIFYCODE", SqlDbType.Int,4),
					new SqlParameter("@p_SENSORID", SqlDbType.NVarChar,5),
					new SqlParameter("@p_Memoinfo", SqlDbType.NVarChar,30),
					new SqlParameter("@p_WorkCode", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_UserExtFmt", SqlDbType.SmallInt)};
			parameters[0].Value = model.USERID;
			parameters[1].Value = model.CHECKTIME;
			parameters[2].Value = model.CHECKTYPE;
			parameters[3].Value = model.VERIFYCODE;
			parameters[4].Value = model.SENSORID;
			parameters[5].Value = model.Memoinfo;
			parameters[6].Value = model.WorkCode;
			parameters[7].Value = model.sn;
			parameters[8].Value = model.UserExtFmt;

			// isCloseConnection is forwarded to DbHelperSQL.ExecuteSql. The batch Add passes false
			// for every row and closes the connection once at the end.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),isCloseConnection,parameters);
		}

        /// <summary>
        /// 增加一批数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.CheckInOut> list, out List<OBMEVAN.Data.Model.CheckInOut> lstCheckInOut)
        {
			int result = 0;
			// lstCheckInOut is set before the null check, so callers get an empty list rather than
			// null when list is null or empty.
			lstCheckInOut = new List<OBMEVAN.Data.Model.CheckInOut>();
			StringBuilder strSql=new StringBuilder();
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
					OBMEVAN.Data.Model.CheckInOut item = list[i];
					// An item whose insert throws is caught and skipped, so one bad row neither
					// stops the loop nor reaches lstCheckInOut.
					try
					{
						// result is overwritten for each item and is only used by the test just
						// below.
						result = Add(item, false);
						if (result > 0)
						{
							lstCheckInOut.Add(item);
						}
					}
					catch { }
                }
				// Close runs once after all inserts, and only when the list had items. It pairs
				// with the false passed to Add above.
				DbHelperSQL.Close();
            }
            return 1;
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.CheckInOut model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CHECKINOUT set ");
			strSql.Append("CHECKTIME=@p_CHECKTIME,");
			strSql.Append("CHECKTYPE=@p_CHECKTYPE,");
			strSql.Append("VERIFYCODE=@p_VERIFYCODE,");
			strSql.Append("SENSORID=@p_SENSORID,");
			strSql.Append("Memoinfo=@p_Memoinfo,");
			strSql.Append("WorkCode=@p_WorkCode,");
			strSql.Append("sn=@p_sn,");
			strSql.Append("UserExtFmt=@p_UserExtFmt");
			// CHECKTIME appears in both SET and WHERE with the same value. The row is found by
			// USERID plus CHECKTIME and its time stays as it was. A model whose CHECKTIME differs
			// from the stored one matches nothing, and the method returns false.
			strSql.Append(" where USERID=@p_USERID and CHECKTIME=@p_CHECKTIME");
			// The array order differs from the SQL text. SqlClient binds by parameter name, so
			// only the index assignments below need to follow this array.
			SqlParameter[] parameters = {
					new SqlParameter("@p_CHECKTIME", SqlDbType.DateTime),
					new SqlParameter("@p_CHECKTYPE", SqlDbType.NVarChar,1),
					new SqlParameter("@p_VERIFYCODE", SqlDbType.Int,4),
					new SqlParameter("@p_SENSORID", SqlDbType.NVarChar,5),
					new SqlParameter("@p_Memoinfo", SqlDbType.NVarChar,30),
					new SqlParameter("@p_WorkCode", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_UserExtFmt", SqlDbType.SmallInt),
					new SqlParameter("@p_USERID", SqlDbType.Int,4)};
			parameters[0].Value = model.CHECKTIME;
			parameters[1].Value = model.CHECKTYPE;
			parameters[2].Value = model.VERIFYCODE;
			parameters[3].Value = model.SENSORID;
			parameters[4].Value = model.Memoinfo;
			parameters[5].Value = model.WorkCode;
			parameters[6].Value = model.sn;
			parameters[7].Value = model.UserExtFmt;
			parameters[8].Value = model.USERID;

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
		public bool Delete(int USERID)
		{
			
			StringBuilder strSql=new StringBuilder();
			// USERID is the only condition, so every row for that user is removed, not one check
			// record.
			strSql.Append("delete from CHECKINOUT ");
			strSql.Append(" where USERID=@p_USERID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)			};
			parameters[0].Value = USERID;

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
		public bool DeleteList(string USERIDlist )
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder names = new StringBuilder();
			if (USERIDlist != null)
			{
				// Each comma-separated piece is trimmed of spaces and then of single quotes;
				// pieces that are not whole ints are skipped. For example, "3, '7',x" gives
				// @p_USERID0=3 and @p_USERID1=7.
				foreach (string part in USERIDlist.Split(','))
				{
					int value;
					if (int.TryParse(part.Trim().Trim('\''), out value))
					{
						// Names are numbered by parameters.Count so they stay unique, giving the
						// IN list "@p_USERID0,@p_USERID1".
						string name = "@p_USERID" + parameters.Count;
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
			// With no usable id the method returns false without running a query, since an empty
			// IN () list is not valid SQL.
			if (parameters.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CHECKINOUT ");
			strSql.Append(" where USERID in ("+names + ")  ");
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
		public OBMEVAN.Data.Model.CheckInOut DataConvert(DataRow dr)
		{
				OBMEVAN.Data.Model.CheckInOut model=new OBMEVAN.Data.Model.CheckInOut();
				// A DBNull column gives "" from ToString, so missing values leave the model's
				// default instead of being parsed.
				if (dr["USERID"]!=null && dr["USERID"].ToString()!="")
				{
					model.USERID=int.Parse(dr["USERID"].ToString());
				}
				if (dr["CHECKTIME"]!=null && dr["CHECKTIME"].ToString()!="")
				{
					// The time goes through ToString and DateTime.Parse in the current culture.
					// The default format has no fractional seconds, so those are lost on the way.
					model.CHECKTIME=DateTime.Parse(dr["CHECKTIME"].ToString());
				}
				if (dr["CHECKTYPE"]!=null && dr["CHECKTYPE"].ToString()!="")
				{
					model.CHECKTYPE=dr["CHECKTYPE"].ToString();
				}
				if (dr["VERIFYCODE"]!=null && dr["VERIFYCODE"].ToString()!="")
				{
					model.VERIFYCODE=int.Parse(dr["VERIFYCODE"].ToString());
				}
				if (dr["SENSORID"]!=null && dr["SENSORID"].ToString()!="")
				{
					model.SENSORID=dr["SENSORID"].ToString();
				}
				if (dr["Memoinfo"]!=null && dr["Memoinfo"].ToString()!="")
				{
					model.Memoinfo=dr["Memoinfo"].ToString();
				}
				if (dr["WorkCode"]!=null && dr["WorkCode"].ToString()!="")
				{
					model.WorkCode=int.Parse(dr["WorkCode"].ToString());
				}
				if (dr["sn"]!=null && dr["sn"].ToString()!="")
				{
					model.sn=dr["sn"].ToString();
				}
				if (dr["UserExtFmt"]!=null && dr["UserExtFmt"].ToString()!="")
				{
					model.UserExtFmt=short.Parse(dr["UserExtFmt"].ToString());
				}
				return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.CheckInOut GetModel(int USERID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt ");
			strSql.Append(" from CHECKINOUT ");
			// USERID is an int, so appending it to the text cannot change the shape of the
			// statement.
			strSql.Append(" where USERID="+USERID+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds != null)
			{
				if (ds.Tables.Count > 0)
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						// Only the first row is converted, and other rows with the same USERID are
						// ignored. null is returned when the query yields no dataset, table or
						// row.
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
			strSql.Append("select USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt ");
			strSql.Append(" FROM CHECKINOUT ");
			// strWhere is appended as given after " where ", so it must be a complete SQL
			// condition. A blank string lists the whole table, and a null one throws at Trim.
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
			StringBuilder strSql=new StringBuilder();
			// truncate removes every row of CHECKINOUT at once, with no condition.
			strSql.Append("truncate table CHECKINOUT");

			int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
			
		}
	}
}
