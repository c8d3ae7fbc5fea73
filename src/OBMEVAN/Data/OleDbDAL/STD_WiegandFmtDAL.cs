/*
 * Reads and writes rows of the STD_WiegandFmt table through the static DbHelperOleDb helper,
 * mapping each row to an STD_WiegandFmt model of twelve columns plus its id. Exists, ExistsDoorId,
 * Add, Update and Delete pass their values as OleDb parameters, while DeleteList, GetModel and
 * GetList build their SQL text directly. DataConvert is the one place a row becomes a model, and
 * GetModel relies on it after selecting every column, so a renamed column must be changed both in
 * the SQL strings and there. The class keeps no state between calls, and InitTable empties the
 * table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using System.Collections.Generic;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:STD_WiegandFmtDAL
	/// </summary>
	public class STD_WiegandFmtDAL:ISTD_WiegandFmt
	{


        /// <summary>
        /// 得到一个最大的ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Passes the key column and table name to the shared helper; the result is whatever
            // DbHelperOleDb.GetMaxID computes.
            return DbHelperOleDb.GetMaxID("id", "STD_WiegandFmt");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Matches on the id key only, and DbHelperOleDb.Exists interprets the count.
			StringBuilder strSql=new StringBuilder();
				strSql.Append("select count(1) from STD_WiegandFmt");
				strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 是否存在DoorId重复的记录
        /// </summary>
        public bool ExistsDoorId(int DoorId)
        {
            // Unlike Exists, this matches on DoorId rather than the key, so it can be checked
            // before Add, which does not test for an existing row itself.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from STD_WiegandFmt");
            strSql.Append(" where DoorId=@p_DoorId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_DoorId", OleDbType.Integer)			};
            parameters[0].Value = DoorId;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			// The id column is not in the insert list, so its value comes from the table itself,
			// and the method returns the ExecuteSql result rather than the new id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into STD_WiegandFmt(");
			strSql.Append("DoorId,OutWiegandFmt,OutFailureId,OutAreaCode,OutPulseWidth,OutPulseInterval,OutContent,InWiegandFmt,InBitCount,InPulseWidth,InPulseInterval,InContent) ");
			strSql.Append(" values (");
			strSql.Append("@DoorId,@OutWiegandFmt,@OutFailureId,@OutAreaCode,@OutPulseWidth,@OutPulseInterval,@OutContent,@InWiegandFmt,@InBitCount,@InPulseWidth,@InPulseInterval,@InContent)");
			// OleDb binds parameters by position, not by name, so this array must list values in
			// the same order as the placeholders in the VALUES clause; both format strings are
			// declared as VarChar of size 100.
			OleDbParameter[] parameters = {
					new OleDbParameter("@DoorId", OleDbType.Integer,4),
					new OleDbParameter("@OutWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@OutFailureId", OleDbType.Integer,4),
					new OleDbParameter("@OutAreaCode", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@OutContent", OleDbType.Integer,4),
					new OleDbParameter("@InWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@InBitCount", OleDbType.Integer,4),
					new OleDbParameter("@InPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@InPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@InContent", OleDbType.Integer,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;

			// Update and Delete treat this same ExecuteSql result as an affected-row count.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);

		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			// Overwrites all twelve data columns of the row whose id equals model.Id, so every
			// field of the model is written, including ones the caller did not change.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update STD_WiegandFmt set ");
			strSql.Append("[DoorId] = @DoorId");
			strSql.Append(",[OutWiegandFmt] = @OutWiegandFmt");
			strSql.Append(",[OutFailureId] = @OutFailureId");
			strSql.Append(",[OutAreaCode] = @OutAreaCode");
			strSql.Append(",[OutPulseWidth] = @OutPulseWidth");
			strSql.Append(",[OutPulseInterval] = @OutPulseInterval");
			strSql.Append(",[OutContent] = @OutContent");
			strSql.Append(",[InWiegandFmt] = @InWiegandFmt");
			strSql.Append(",[InBitCount] = @InBitCount");
			strSql.Append(",[InPulseWidth] = @InPulseWidth");
			strSql.Append(",[InPulseInterval] = @InPulseInterval");
			strSql.Append(",[InContent] = @InContent");
			strSql.Append(" WHERE id=@id");
			// @id comes last because the WHERE clause is last in the SQL and OleDb matches
			// parameters by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@DoorId", OleDbType.Integer,4),
					new OleDbParameter("@OutWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@OutFailureId", OleDbType.Integer,4),
					new OleDbParameter("@OutAreaCode", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@OutContent", OleDbType.Integer,4),
					new OleDbParameter("@InWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@InBitCount", OleDbType.Integer,4),
					new OleDbParameter("@InPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@InPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@InContent", OleDbType.Integer,4),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;
			parameters[12].Value = model.Id;

			// False when no row has model.Id, since nothing is updated then.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
			strSql.Append("delete from STD_WiegandFmt ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// False means no row had this id.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
			// Keeps only pieces that parse as integers after trimming spaces and single quotes,
			// and rebuilds each from the parsed number, so for " 3, '7',x,,12" the clause becomes
			// id in (3,7,12); duplicates are kept.
			List<string> ids = new List<string>();
			foreach (string part in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(part.Trim().Trim('\''), out value))
				{
					ids.Add(value.ToString());
				}
			}
			// A null, empty or wholly non-numeric list returns false without touching the
			// database.
			if (ids.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from STD_WiegandFmt ");
			strSql.Append(" where id in ("+string.Join(",", ids.ToArray()) + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		public OBMEVAN.Data.Model.STD_WiegandFmt DataConvert(System.Data.DataRow dr) 
        {
            // Each column is copied only when its text is non-empty; a database NULL arrives as
            // DBNull, whose string is empty, so NULL columns leave the model's default value.
            // int.Parse throws if a numeric column holds non-integer text, and the row must
            // contain every named column or the indexer throws.
            OBMEVAN.Data.Model.STD_WiegandFmt model = new OBMEVAN.Data.Model.STD_WiegandFmt();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.Id = int.Parse(dr["id"].ToString());
            }
            if (dr["DoorId"] != null && dr["DoorId"].ToString() != "")
            {
                model.DoorId = int.Parse(dr["DoorId"].ToString());
            }
            if (dr["OutWiegandFmt"] != null && dr["OutWiegandFmt"].ToString() != "")
            {
                model.OutWiegandFmt = dr["OutWiegandFmt"].ToString();
            }
            if (dr["OutFailureId"] != null && dr["OutFailureId"].ToString() != "")
            {
                model.OutFailureId = int.Parse(dr["OutFailureId"].ToString());
            }
            if (dr["OutAreaCode"] != null && dr["OutAreaCode"].ToString() != "")
            {
                model.OutAreaCode = int.Parse(dr["OutAreaCode"].ToString());
            }
            if (dr["OutPulseWidth"] != null && dr["OutPulseWidth"].ToString() != "")
            {
                model.OutPulseWidth = int.Parse(dr["OutPulseWidth"].ToString());
            }
            if (dr["OutPulseInterval"] != null && dr["OutPulseInterval"].ToString() != "")
            {
                model.OutPulseInterval = int.Parse(dr["OutPulseInterval"].ToString());
            }
            if (dr["OutContent"] != null && dr["OutContent"].ToString() != "")
            {
                model.OutContent = int.Parse(dr["OutContent"].ToString());
            }
            if (dr["InWiegandFmt"] != null && dr["InWiegandFmt"].ToString() != "")
            {
                model.InWiegandFmt = dr["InWiegandFmt"].ToString();
            }
            if (dr["InBitCount"] != null && dr["InBitCount"].ToString() != "")
            {
                model.InBitCount = int.Parse(dr["InBitCount"].ToString());
            }
            if (dr["InPulseWidth"] != null && dr["InPulseWidth"].ToString() != "")
            {
                model.InPulseWidth = int.Parse(dr["InPulseWidth"].ToString());
            }
            if (dr["InPulseInterval"] != null && dr["InPulseInterval"].ToString() != "")
            {
                model.InPulseInterval = int.Parse(dr["InPulseInterval"].ToString());
            }
            if (dr["InContent"] != null && dr["InContent"].ToString() != "")
            {
                model.InContent = int.Parse(dr["InContent"].ToString());
            }

            return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.STD_WiegandFmt GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// select * gives DataConvert all the columns it reads, and the int id concatenates
			// into plain digits.
			strSql.Append("select * ");
			strSql.Append(" from STD_WiegandFmt ");
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
					{
						// Only the first returned row is converted.
						return DataConvert(ds.Tables[0].Rows[0]);
					}
				}
			}
			// Null is returned when the query yields no DataSet, no table or no row for this id.
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select *");
			strSql.Append(" FROM STD_WiegandFmt ");
			// An empty or whitespace-only filter returns every row; otherwise strWhere is appended
			// after " where " as given, and a null value throws at Trim.
			if(strWhere.Trim()!="")
			{
					strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        #region 数据库系统日志相关
        public void InitTable()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Deletes every row of the table; the affected count is not passed back to the caller.
            strSql.Append("delete from STD_WiegandFmt ");
             int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
          
        }
        #endregion
	}
}
