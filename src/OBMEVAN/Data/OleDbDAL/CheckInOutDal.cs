/*
 * Reads and writes attendance check records in the CHECKINOUT table through OleDb, mapping each
 * row to and from the CheckInOut model. Single-record calls go through DbHelperOleDb, while the
 * batch Add opens one DbHelperOleDbEx connection, inserts every record on it and closes it
 * afterwards. Inserts and updates build parameter arrays whose order must match the placeholders
 * in the SQL text, because OleDb binds parameters by position. Queries return DataSets, and
 * DataConvert turns a DataRow into a model, which GetModel uses for the first matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
namespace OBMEVAN.Data.OleDbDAL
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
			// Passes the USERID column and CHECKINOUT table to the shared helper and returns its
			// value unchanged.
			return DbHelperOleDb.GetMaxID("USERID", "CHECKINOUT"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int USERID)
		{
			// Counts rows with this USERID; the helper turns that count query into the boolean
			// returned here.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from CHECKINOUT");
			strSql.Append(" where USERID=@p_USERID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
			parameters[0].Value = USERID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.CheckInOut model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CHECKINOUT(");
			strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
			strSql.Append(" values (");
			strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt)");
			// The nine parameters follow the column list above in the same order, since OleDb
			// binds by position; the sizes declare text lengths such as 1 for CHECKTYPE and 5 for
			// SENSORID.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt)};
			parameters[0].Value = model.USERID;
			parameters[1].Value = model.CHECKTIME;
			parameters[2].Value = model.CHECKTYPE;
			parameters[3].Value = model.VERIFYCODE;
			parameters[4].Value = model.SENSORID;
			parameters[5].Value = model.Memoinfo;
			parameters[6].Value = model.WorkCode;
			parameters[7].Value = model.sn;
			parameters[8].Value = model.UserExtFmt;

            // Returns whatever affected-row count the helper reports for the insert.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);

		}

        /// <summary>
        /// 一次增加多条数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.CheckInOut> list, out List<OBMEVAN.Data.Model.CheckInOut> lstCheckInOut)
        {
            // The out list is created before the null or empty check, so callers always get a
            // non-null list, left empty when nothing was passed or inserted.
            lstCheckInOut = new List<OBMEVAN.Data.Model.CheckInOut>();
            if (list != null && list.Count > 0)
            {
                // One connection is opened for the whole batch and used by each ExecuteSql call in
                // the loop, then closed after the last record.
                DbHelperOleDbEx.Open();
                int m = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    // Each record is inserted on its own; an exception for one record is swallowed
                    // and the loop moves on, so one bad record does not stop the rest.
                    try
                    {
                        OBMEVAN.Data.Model.CheckInOut model = list[i];
                        StringBuilder strSql = new StringBuilder();
                        strSql.Append("insert into CHECKINOUT(");
                        strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
                        strSql.Append(" values (");
                        strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt) ");
                        // Same positional order as the single-record insert: parameters must line
                        // up with the placeholders one for one.
                        OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt)};
                        parameters[0].Value = model.USERID;
                        parameters[1].Value = model.CHECKTIME;
                        parameters[2].Value = model.CHECKTYPE;
                        parameters[3].Value = model.VERIFYCODE;
                        parameters[4].Value = model.SENSORID;
                        parameters[5].Value = model.Memoinfo;
                        parameters[6].Value = model.WorkCode;
                        parameters[7].Value = model.sn;
                        parameters[8].Value = model.UserExtFmt;

                        m = DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
                        // Only records whose insert reported at least one affected row are copied
                        // to the out list; for example, 5 inputs with 2 failing leave 3 models in
                        // lstCheckInOut.
                        if (m > 0)
                        {
                            lstCheckInOut.Add(model);
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                   
                }
                DbHelperOleDbEx.Close();

            }

            // The return value is 1 whether the list was null, empty or fully inserted, so callers
            // must read lstCheckInOut to learn which records went in.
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
			// Rows are matched on USERID and CHECKTIME together, so the update targets one check
			// time of one user rather than every row for that user.
			strSql.Append(" where USERID=@p_USERID and CHECKTIME=@p_CHECKTIME");
			// The USERID parameter comes last because it is the last new placeholder in the SQL text;
			// positional binding depends on this order.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt),
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)};
			parameters[0].Value = model.CHECKTIME;
			parameters[1].Value = model.CHECKTYPE;
			parameters[2].Value = model.VERIFYCODE;
			parameters[3].Value = model.SENSORID;
			parameters[4].Value = model.Memoinfo;
			parameters[5].Value = model.WorkCode;
			parameters[6].Value = model.sn;
			parameters[7].Value = model.UserExtFmt;
			parameters[8].Value = model.USERID;
            
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
			// True when at least one row was changed, false when no row matched.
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
			
			// Removes every CHECKINOUT row carrying this USERID, not just one check record; true
			// if at least one row was deleted.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CHECKINOUT ");
			strSql.Append(" where USERID=@p_USERID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
			parameters[0].Value = USERID;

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
		public bool DeleteList(string USERIDlist )
		{
			// Every comma-separated entry must parse as an integer after trimming, else false is
			// returned without touching the database; null or empty input splits to one empty
			// entry and so also returns false. For example "3, 7" passes while "3,,7" fails on its
			// empty middle entry.
			foreach (string idText in (USERIDlist ?? "").Split(','))
			{
				int idValue;
				if (!int.TryParse(idText.Trim(), out idValue))
				{
					return false;
				}
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CHECKINOUT ");
			// The validated list goes into the IN clause as written, so "3, 7" yields where USERID
			// in (3, 7).
			strSql.Append(" where USERID in ("+USERIDlist + ")  ");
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
		public OBMEVAN.Data.Model.CheckInOut DataConvert(System.Data.DataRow dr)
		{
			// Columns whose value is null or prints as an empty string, which covers DBNull, are
			// skipped and keep the model's default; the row must contain every column read below,
			// and numeric or date text that fails to parse throws.
			OBMEVAN.Data.Model.CheckInOut model=new OBMEVAN.Data.Model.CheckInOut();
			
			if (dr["USERID"]!=null && dr["USERID"].ToString()!="")
			{
				model.USERID=int.Parse(dr["USERID"].ToString());
			}
			if (dr["CHECKTIME"] != null && dr["CHECKTIME"].ToString() != "")
			{
				// The date is turned to text and parsed back under the current culture.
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
			// USERID is an int, so the appended text is only digits and an optional minus sign; 42
			// gives where USERID=42.
			strSql.Append(" where USERID="+USERID+"" );
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// Returns the first row as a model, or null when there is no DataSet, no table or no
			// row; further matching rows are ignored.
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
			strSql.Append("select USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt ");
			strSql.Append(" FROM CHECKINOUT ");
			// strWhere must not be null because Trim is called on it; an empty or blank string
			// returns every row, anything else is appended as raw SQL after where.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化考勤记录表，删除所有记录
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();

            // Deletes all attendance rows; the affected-row count is discarded, so callers get no
            // feedback.
            strSql.Append("delete from CHECKINOUT");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
