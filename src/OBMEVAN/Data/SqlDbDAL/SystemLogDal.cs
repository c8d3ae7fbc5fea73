/*
 * Stores and reads operator log entries in the SystemLog table, building SQL text and passing it
 * to DbHelperSQL. Add and Update send the SystemLog model's fields as typed parameters. Deletes go
 * by ID or by a comma-separated ID list. GetModel runs a select whose first row DataConvert maps
 * back into a SystemLog. The two GetList overloads return raw DataSets: one is only filtered, the
 * other is also sorted and can be limited to a top count.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// SystemLogDAL is component for SystemLog business entity management  
	/// </summary>
	public class SystemLogDal:ISystemLog
	{
		#region Constructors and Destructor
        /// <summary>
        /// Constructor of the SystemLogDAL class
        /// </summary>
		public SystemLogDal()
		{
		}    

		#endregion
        #region  成员方法
        /// <summary>
        /// 取得最大的ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
		{
			// Delegates to DbHelperSQL.GetMaxID with the ID column; nothing here reserves that
			// value for a later Add.
			return DbHelperSQL.GetMaxID("ID", "SystemLog"); 
		}
        /// <summary>
        /// 是否存在该记录
        /// </summary>
		public bool Exists(int ID)
		{
			// Parameterized check; the count(1) result is judged by DbHelperSQL.Exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from SystemLog");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SystemLog model)
		{
			// ID is not in the column list, so the database must assign it; the returned int is
			// ExecuteSql's result, not the new ID.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into SystemLog(");
			strSql.Append("Operator,LogTime,MachineAlias,LogTag,LogDescr)");
			strSql.Append(" values (");
			strSql.Append("@p_Operator,@p_LogTime,@p_MachineAlias,@p_LogTag,@p_LogDescr)");
			// This order must match the index assignments below; LogTag is SmallInt to match the
			// model's short property.
			SqlParameter[] parameters = {
					new SqlParameter("@p_Operator", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LogTime", SqlDbType.DateTime),
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LogTag", SqlDbType.SmallInt),
					new SqlParameter("@p_LogDescr", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.LogTime;
			parameters[2].Value = model.MachineAlias;
			parameters[3].Value = model.LogTag;
			parameters[4].Value = model.LogDescr;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SystemLog model)
		{
			// Overwrites all five data columns of the row with the given ID, so any field left
			// unset on the model is written as it stands.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update SystemLog set ");
			strSql.Append("Operator=@p_Operator,");
			strSql.Append("LogTime=@p_LogTime,");
			strSql.Append("MachineAlias=@p_MachineAlias,");
			strSql.Append("LogTag=@p_LogTag,");
			strSql.Append("LogDescr=@p_LogDescr");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_Operator", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LogTime", SqlDbType.DateTime),
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LogTag", SqlDbType.SmallInt),
					new SqlParameter("@p_LogDescr", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ID", SqlDbType.Int,4)};
			parameters[0].Value = model.Operator;
			parameters[1].Value = model.LogTime;
			parameters[2].Value = model.MachineAlias;
			parameters[3].Value = model.LogTag;
			parameters[4].Value = model.LogDescr;
			parameters[5].Value = model.ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// Zero affected rows, for example when the ID no longer exists, yields false.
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
			strSql.Append("delete from SystemLog ");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;
			
			// An absent ID gives false rather than an exception.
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from SystemLog ");
			// For example, "12,15" becomes where ID in (@p_ID0,@p_ID1). An empty or non-numeric
			// entry makes int.Parse throw before the delete runs.
			string[] ids = IDlist.Split(',');
			SqlParameter[] parameters = new SqlParameter[ids.Length];
			StringBuilder names = new StringBuilder();
			for (int i = 0; i < ids.Length; i++)
			{
				if (i > 0)
				{
					names.Append(",");
				}
				names.Append("@p_ID" + i);
				parameters[i] = new SqlParameter("@p_ID" + i, SqlDbType.Int, 4);
				parameters[i].Value = int.Parse(ids[i].Trim());
			}
			strSql.Append(" where ID in (" + names.ToString() + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public SystemLog DataConvert(DataRow dr)
		{
            SystemLog model=new SystemLog();
			// A missing value, including a database NULL (whose ToString is empty), leaves the
			// property at its default, so LogTime stays null and LogTag stays 0.
			if (dr["ID"]!=null && dr["ID"].ToString()!="")
			{
				model.ID=int.Parse(dr["ID"].ToString());
			}
			if (dr["Operator"]!=null && dr["Operator"].ToString()!="")
			{
				model.Operator=dr["Operator"].ToString();
			}
			if (dr["LogTime"]!=null && dr["LogTime"].ToString()!="")
			{
				// LogTime is parsed back from its string form, and both ToString and
				// DateTime.Parse use the current culture.
				model.LogTime=DateTime.Parse(dr["LogTime"].ToString());
			}
			if (dr["MachineAlias"]!=null && dr["MachineAlias"].ToString()!="")
			{
				model.MachineAlias=dr["MachineAlias"].ToString();
			}
			if (dr["LogTag"]!=null && dr["LogTag"].ToString()!="")
			{
				model.LogTag=short.Parse(dr["LogTag"].ToString());
			}
			if (dr["LogDescr"]!=null && dr["LogDescr"].ToString()!="")
			{
				model.LogDescr=dr["LogDescr"].ToString();
			}
			return model;
		}
        /// <summary>
        /// 得到一个对象实体  通过ID
        /// </summary>
		public SystemLog GetModel(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" ID,Operator,LogTime,MachineAlias,LogTag,LogDescr ");
			strSql.Append(" from SystemLog ");
			// ID is an int, so the literal, such as where ID=42, is always well formed; a missing
			// row makes the method return null below.
			strSql.Append(" where ID="+ID+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds!=null){
				if(ds.Tables.Count>0){
					if(ds.Tables[0].Rows.Count>0){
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
			strSql.Append("select ID,Operator,LogTime,MachineAlias,LogTag,LogDescr ");
			strSql.Append(" FROM SystemLog ");
			// Pass an empty string for no filter; a null strWhere throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
            // A Top of zero or less drops the limit. For example, with Top=10, strWhere "LogTag=1"
            // and filedOrder "LogTime desc", the text becomes select top 10 ID,... FROM SystemLog
            // where LogTag=1 order by LogTime desc.
            if (Top > 0)
			{
                strSql.Append(" top " + Top.ToString());
			}
			strSql.Append(" ID,Operator,LogTime,MachineAlias,LogTag,LogDescr ");
			strSql.Append(" FROM SystemLog ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The order by clause is always added, so filedOrder must be a non-empty sort
			// expression.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 清空表数据
		/// </summary>
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			// Truncate removes every log row in one statement, with no where clause.
			strSql.Append("truncate table SystemLog");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());           
        }
		#endregion  成员方法
	}
}
