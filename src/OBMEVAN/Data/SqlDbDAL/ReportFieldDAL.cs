/*
 * Stores which fields of which tables belong to a report, keyed by CRId together with TableName
 * and FieldName, each with a ShowIndex value. Single inserts, deletes and queries run as SQL
 * through DbHelperSQL. The list insert writes through an ADODB recordset inside one transaction
 * opened by DbHelperADODB. DataConvert maps a DataRow from GetModel into a ReportField model.
 */
using System; 
using System.Data;
using System.Text;
using System.Reflection;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using ADODB;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:ReportField
	/// </summary>
	public class ReportFieldDAL:IReportField
	{
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.ReportField model)
        {
            StringBuilder strSql = new StringBuilder();
            // The @p_ names in the values list must match the parameter names below, since the
            // values are bound by name.
            strSql.Append("insert into ReportField([CRId],[TableName],[FieldName],[ShowIndex])");
            strSql.Append(" values (@p_CRId,@p_TableName,@p_FieldName,@p_ShowIndex)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_CRId", SqlDbType.Int,4),
					new SqlParameter("@p_TableName", SqlDbType.NVarChar,50),
					new SqlParameter("@p_FieldName", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ShowIndex", SqlDbType.Int,4)};
            parameters[0].Value = model.CRId;
            parameters[1].Value = model.TableName;
            parameters[2].Value = model.FieldName;
            parameters[3].Value = model.ShowIndex;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// lstModel must not be null, since its Count is read without a check. All rows are added
        /// inside one transaction that is committed after the loop. The return value is the number
        /// of rows written, equal to lstModel.Count on success; an empty list commits nothing and
        /// returns 0.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.ReportField> lstModel)
        {
            int result = 0;
            DbHelperADODB dbHelper = new DbHelperADODB();
            dbHelper.Open();
            dbHelper.BeginTransaction();
            // The table is opened as a recordset only to append to it; AddNew plus Update writes
            // each row within the open transaction.
            Recordset rs = dbHelper.GetRecordSet("ReportField", CommandTypeEnum.adCmdTable);
            for (int i = 0; i < lstModel.Count; i++)
            {
                rs.AddNew(Missing.Value, Missing.Value);
                rs.Fields["CRId"].Value = lstModel[i].CRId;
                rs.Fields["TableName"].Value = lstModel[i].TableName;
                rs.Fields["FieldName"].Value = lstModel[i].FieldName;
                rs.Fields["ShowIndex"].Value = lstModel[i].ShowIndex;
                rs.Update(Missing.Value, Missing.Value);
                result++;
            }
            // The commit runs only after every row has been appended, so the list is saved as one
            // unit.
            dbHelper.CommitTransaction();
            dbHelper.Dispose();
            return result;
        }

		
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int CRId,string TableName,string FieldName)
        {
            
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from ReportField ");
            // A row is identified by the three columns together; the method returns true only when
            // at least one row matched.
            strSql.Append(" where CRId=@p_CRId and TableName=@p_TableName and FieldName=@p_FieldName");
            SqlParameter[] parameters = {
					new SqlParameter("@p_CRId", SqlDbType.Int,4),
					new SqlParameter("@p_TableName", SqlDbType.NVarChar,50),
					new SqlParameter("@p_FieldName", SqlDbType.NVarChar,50)};
            parameters[0].Value = CRId;
            parameters[1].Value = TableName;
            parameters[2].Value = FieldName;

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
        /// 根据报表ID列表批量删除数据
        /// </summary>
        public bool DeleteByReportIdList(string Idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReportField ");
            // Idlist is placed verbatim in the IN list, e.g. "2,5" deletes the fields of reports 2
            // and 5. The method returns false when nothing matched.
            strSql.Append(" where CRId in (" + Idlist + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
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
		public OBMEVAN.Data.Model.ReportField DataConvert(DataRow dr)
		{
            OBMEVAN.Data.Model.ReportField model = new OBMEVAN.Data.Model.ReportField();
			// Columns that are DBNull or empty keep the model's defaults. CRId and ShowIndex must
			// hold integer text or int.Parse throws.
			if (dr["CRId"]!=null && dr["CRId"].ToString()!="")
			{
                model.CRId = int.Parse(dr["CRId"].ToString());
			}
			if (dr["TableName"]!=null && dr["TableName"].ToString()!="")
			{
				model.TableName=dr["TableName"].ToString();
			}
			if (dr["FieldName"]!=null && dr["FieldName"].ToString()!="")
			{
				model.FieldName=dr["FieldName"].ToString();
			}
            if (dr["ShowIndex"] != null && dr["ShowIndex"].ToString() != "")
            {
                model.ShowIndex = int.Parse(dr["ShowIndex"].ToString());
            }
			return model;
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.ReportField GetModel(int Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
			// Filters on an Id column that is not selected, so the returned model carries only
			// CRId, TableName, FieldName and ShowIndex. The method returns null when no row
			// matches.
			strSql.Append(" where Id="+Id+"" );
			DataSet ds = DbHelperSQL.Query(strSql.ToString());
			if (ds != null)
			{
				if (ds.Tables.Count > 0)
				{
					if (ds.Tables[0].Rows.Count > 0)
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
            strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
            // strWhere must not be null; a blank string lists every row.
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where " + strWhere);
            }
			return DbHelperSQL.Query(strSql.ToString());
		}


        /// <summary>
        /// 初始化报表字段表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Empties the whole ReportField table at once; the returned row count is not used.
            strSql.Append("Truncate Table ReportField");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
	}
}
