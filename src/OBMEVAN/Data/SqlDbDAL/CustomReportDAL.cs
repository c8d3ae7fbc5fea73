/*
 * Provides create, read, update and delete operations on the CustomReport table. Most methods send
 * parameterised statements through DbHelperSQL. The batch Add instead writes rows through an ADODB
 * recordset inside one transaction, and DataConvert maps a result row to a CustomReport model.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using ADODB;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using System.Collections.Generic;
using System.Globalization;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:[CustomReport]
	/// </summary>
	public class CustomReportDAL:ICustomReport
	{
		#region  BasicMethod

		public int GetMaxId()
		{
			// Passes the column Id and the table CustomReport to DbHelperSQL.GetMaxID.
			return DbHelperSQL.GetMaxID("Id","CustomReport");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="Id">Id</param>
        public bool Exists(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CustomReport");
            strSql.Append(" where Id=@p_Id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_Id", SqlDbType.Int,4)
			};
            parameters[0].Value = Id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.CustomReport model)
        {
            // No identity query is appended, so the method returns what ExecuteSql reports for the
            // insert, not the new Id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CustomReport([ReportName],[Memo])");
            strSql.Append(" values (@p_ReportName,@p_Memo)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_ReportName", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Memo", SqlDbType.NVarChar,50)        
            };
            parameters[0].Value = model.ReportName;
            parameters[1].Value = model.Memo;

            int result = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            return result;
        }

        /// <summary>
		/// 增加多条数据（ADO.NET、ADODB单条增加方式）
		/// </summary>
		public int Add(List<OBMEVAN.Data.Model.CustomReport> lstModel)
		{
			// Opens the helper, starts a transaction, opens the whole table as a recordset, and
			// adds one record per model before committing and disposing. num counts loop passes,
			// so it equals lstModel.Count when the loop completes.
			int num=0;
			DbHelperADODB helper = new DbHelperADODB();
			helper.Open();
			helper.BeginTransaction();
			ADODB.Recordset rst = helper.GetRecordSet("CustomReport", ADODB.CommandTypeEnum.adCmdTable);
			for (int i = 0; i < lstModel.Count; i++)
			{
				rst.AddNew(Type.Missing, Type.Missing);
				rst.Fields["ReportName"].Value = lstModel[i].ReportName;
				rst.Fields["Memo"].Value = lstModel[i].Memo;
				rst.Update(Type.Missing, Type.Missing);
				num++;
			}
			helper.CommitTransaction();
			helper.Dispose();
			return num;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.CustomReport model)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [CustomReport] set ");
			strSql.Append("[ReportName]=@p_ReportName,");
			strSql.Append("[Memo]=@p_Memo");
			strSql.Append(" where Id=@p_Id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ReportName", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Memo", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Id", SqlDbType.Int,4)             
			};
			parameters[0].Value = model.ReportName;
			parameters[1].Value = model.Memo;
			parameters[2].Value = model.Id;

			int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
			// True when the Id matched at least one row.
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
		public bool Delete(int Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CustomReport ");
			strSql.Append(" where Id=@p_Id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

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
		public bool DeleteList(string Idlist )
		{
			// Each comma-separated part is trimmed, blanks are skipped, and the rest are parsed as
			// invariant-culture integers and rewritten. For example, " 3, ,12" becomes "3,12",
			// giving where Id in (3,12). A non-numeric part throws FormatException before any SQL
			// runs.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CustomReport ");
			StringBuilder ids = new StringBuilder();
			foreach (string part in Idlist.Split(','))
			{
				string item = part.Trim();
				if (item == "")
				{
					continue;
				}
				int id = int.Parse(item, NumberStyles.Integer, CultureInfo.InvariantCulture);
				if (ids.Length > 0)
				{
					ids.Append(",");
				}
				ids.Append(id.ToString(CultureInfo.InvariantCulture));
			}
			strSql.Append(" where Id in ("+ids.ToString() + ")  ");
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
        /// 数据转换
        /// </summary>
        public OBMEVAN.Data.Model.CustomReport DataConvert(DataRow dr)
        {
            // Columns that are NULL or empty leave the matching property at its default, so an
            // empty Memo is never copied.
            OBMEVAN.Data.Model.CustomReport model =new OBMEVAN.Data.Model.CustomReport();
             if (dr ["Id"]!=null && dr["Id"].ToString()!="")
                {
                    model.Id=int.Parse(dr["Id"].ToString());
                }
             if (dr ["ReportName"]!=null && dr["ReportName"].ToString()!="")
                {
                    model.ReportName=dr["ReportName"].ToString();
                }
             if (dr ["Memo"]!=null && dr["Memo"].ToString()!="")
                {
                    model.Memo=dr["Memo"].ToString();
                }
             return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.CustomReport GetModel(int Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
			// Id is an int, so the concatenated text contains only its digits.
			strSql.Append(" where Id="+Id+"" );
            DataSet dsResult = DbHelperSQL.Query(strSql.ToString());
            // Null is returned when the dataset, its first table or its first row is missing.
            if (dsResult != null)
            {
                if (dsResult.Tables.Count > 0)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(dsResult.Tables[0].Rows[0]);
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
			strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
			// strWhere is appended as written. Empty text returns every row, and null throws on
			// Trim().
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Truncate Table CustomReport");
            // The row count from the truncate is assigned but never returned.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion
	}

}
