/*
 * Maps the AlarmLog table to AlarmLog models through the shared DbHelperSQL helper, keyed by an ID
 * column. Add and Update bind the five data columns as named parameters filled by array index.
 * Delete, DeleteList and InitTable remove one row, a parsed list of rows, or all rows. GetModel
 * selects one row by key and hands it to DataConvert, and GetList returns raw rows for a
 * caller-supplied condition with no ordering.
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
	/// 数据访问类:AlarmLogDal
	/// </summary>
	public class AlarmLogDal:IAlarmLog
	{
		public AlarmLogDal()
		{}
		#region BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
        return DbHelperSQL.GetMaxID("ID", "AlarmLog"); 
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from AlarmLog");
			strSql.Append(" where ID=@p_ID");
			// ID is bound as an int parameter, and the helper reduces the count(1) query to a
			// bool.
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AlarmLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into AlarmLog(");
			// ID is left out of the column list and model.ID is not read. Operator and
			// MachineAlias are bound as NVarChar(20) and EnrollNumber as NVarChar(30).
			strSql.Append("Operator,EnrollNumber,LogTime,MachineAlias,AlarmType)");
			strSql.Append(" values (");
			strSql.Append("@p_Operator,@p_EnrollNumber,@p_LogTime,@p_MachineAlias,@p_AlarmType)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_Operator", SqlDbType.NVarChar,20),
					new SqlParameter("@p_EnrollNumber", SqlDbType.NVarChar,30),
					new SqlParameter("@p_LogTime", SqlDbType.DateTime),
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_AlarmType", SqlDbType.Int,4)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.EnrollNumber;
			parameters[2].Value = model.LogTime;
			parameters[3].Value = model.MachineAlias;
			parameters[4].Value = model.AlarmType;

			// Returns the helper's count rather than the new ID.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AlarmLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update AlarmLog set ");
			strSql.Append("Operator=@p_Operator,");
			strSql.Append("EnrollNumber=@p_EnrollNumber,");
			strSql.Append("LogTime=@p_LogTime,");
			strSql.Append("MachineAlias=@p_MachineAlias,");
			strSql.Append("AlarmType=@p_AlarmType");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_Operator", SqlDbType.NVarChar,20),
					new SqlParameter("@p_EnrollNumber", SqlDbType.NVarChar,30),
					new SqlParameter("@p_LogTime", SqlDbType.DateTime),
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_AlarmType", SqlDbType.Int,4),
					new SqlParameter("@p_ID", SqlDbType.Int,4)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.EnrollNumber;
			parameters[2].Value = model.LogTime;
			parameters[3].Value = model.MachineAlias;
			parameters[4].Value = model.AlarmType;
			// @p_ID is last, at index 5, and selects the row; false means the count was 0, for
			// example when no row has that ID.
			parameters[5].Value = model.ID;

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
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from AlarmLog ");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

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
		public bool DeleteList(string IDlist )
		{
			// A null list becomes one empty item. Each item is trimmed of spaces and single quotes
			// and kept only if it parses, so "4,'9'," becomes "4,9", and an all-invalid list
			// returns false before any SQL runs.
			StringBuilder ids=new StringBuilder();
			foreach (string item in (IDlist ?? "").Split(','))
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
			strSql.Append("delete from AlarmLog ");
			// Only the re-rendered ints are joined here, since an in list takes no single
			// parameter.
			strSql.Append(" where ID in ("+ids + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AlarmLog DataConvert(DataRow dr)
		{
			// DBNull columns give an empty ToString and leave the model's defaults. LogTime is
			// parsed from its string form, so it round-trips under the culture that formatted it.
			OBMEVAN.Data.Model.AlarmLog model=new OBMEVAN.Data.Model.AlarmLog();
			if(dr["ID"]!=null && dr["ID"].ToString()!="")
			{
				model.ID=int.Parse(dr["ID"].ToString());
			}
			if(dr["Operator"]!=null && dr["Operator"].ToString()!="")
			{
				model.Operator=dr["Operator"].ToString();
			}
			if(dr["EnrollNumber"]!=null && dr["EnrollNumber"].ToString()!="")
			{
				model.EnrollNumber=dr["EnrollNumber"].ToString();
			}
			if(dr["LogTime"]!=null && dr["LogTime"].ToString()!="")
			{
				model.LogTime=DateTime.Parse(dr["LogTime"].ToString());
			}
			if(dr["MachineAlias"]!=null && dr["MachineAlias"].ToString()!="")
			{
				model.MachineAlias=dr["MachineAlias"].ToString();
			}
			if(dr["AlarmType"]!=null && dr["AlarmType"].ToString()!="")
			{
				model.AlarmType=int.Parse(dr["AlarmType"].ToString());
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AlarmLog GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" ID,Operator,EnrollNumber,LogTime,MachineAlias,AlarmType ");
			strSql.Append(" from AlarmLog ");
			// ID is an int, so only a number is joined into the text. Only the first row is
			// converted, and null is returned when there is no DataSet, table or row.
			strSql.Append(" where ID="+ID);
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
			strSql.Append("select ID,Operator,EnrollNumber,LogTime,MachineAlias,AlarmType ");
			strSql.Append(" FROM AlarmLog ");
			// strWhere is raw SQL condition text: an empty one selects all rows and a null one
			// throws at Trim. With no order by, row order is left to the database.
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
			// Truncate empties the table; the count is not passed back to the caller.
			strSql.Append("truncate table AlarmLog");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			return;
		}
		#endregion  BasicMethod
	}
}
