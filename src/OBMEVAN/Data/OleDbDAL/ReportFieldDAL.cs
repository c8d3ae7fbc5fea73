/*
 * Stores and reads rows of the ReportField table, each of which ties a report id (CRId) to a table
 * name, a field name and a display position. Single-row inserts and deletes go through
 * DbHelperOleDb with parameter arrays, while the list insert writes through an ADODB recordset
 * inside one transaction. Reads return a DataSet, and DataConvert turns one DataRow into a
 * ReportField model; GetModel uses it for the first row found. InitTable empties the whole table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using ADODB;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 自定义报表明细字段
    /// </summary>
    public class ReportFieldDAL : OBMEVAN.Data.IDAL.IReportField
    {

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ReportField model)
        {
            // Inserts one row and passes back whatever DbHelperOleDb.ExecuteSql returns.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into ReportField([CRId],[TableName],[FieldName],[ShowIndex])");
            strSql.Append(" values (@p_CRId,@p_TableName,@p_FieldName,@p_ShowIndex)");
            // Keep this array in the same order as the placeholders in the VALUES list, because
            // OleDb binds parameters by position, not by name.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_CRId", OleDbType.Integer,4),
					new OleDbParameter("@p_TableName", OleDbType.VarChar,50),
					new OleDbParameter("@p_FieldName", OleDbType.VarChar,50),
					new OleDbParameter("@p_ShowIndex", OleDbType.Integer,4)};
            parameters[0].Value = model.CRId;
            parameters[1].Value = model.TableName;
            parameters[2].Value = model.FieldName;
            parameters[3].Value = model.ShowIndex;
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(List<ReportField> lstModel)
        {
            // Counts the records written, so it equals lstModel.Count once the loop finishes, and
            // 0 for an empty list.
            int Count = 0;
            ADODB.Recordset rs;
            DbHelperADODB DBAccess = new DbHelperADODB();
            // The transaction starts before the recordset is opened, so every AddNew/Update below
            // is committed together.
            DBAccess.Open();
            DBAccess.BeginTransaction();
            rs = DBAccess.GetRecordSet("ReportField", CommandTypeEnum.adCmdTable);

            for (int i = 0; i < lstModel.Count; i++)
            {
                // AddNew starts a blank record; the field values are set on it and then saved by
                // the Update call at the end of the loop body.
                rs.AddNew(Type.Missing, Type.Missing);
                rs.Fields["CRId"].Value = lstModel[i].CRId;
                rs.Fields["TableName"].Value = lstModel[i].TableName;
                rs.Fields["FieldName"].Value = lstModel[i].FieldName;
                rs.Fields["ShowIndex"].Value = lstModel[i].ShowIndex;
                rs.Update(Type.Missing, Type.Missing);//更新记录
                Count++;
            }
            // Commit comes before Dispose so that it runs while the connection is still open.
            DBAccess.CommitTransaction();
            DBAccess.Dispose();
            return Count;
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int CRId, string TableName, string FieldName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReportField ");
            strSql.Append(" where CRId=@p_CRId and TableName=@p_TableName and FieldName=@p_FieldName");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_CRId", OleDbType.Integer,4),
					new OleDbParameter("@p_TableName", OleDbType.VarChar,50),
					new OleDbParameter("@p_FieldName", OleDbType.VarChar,50)};
            parameters[0].Value = CRId;
            parameters[1].Value = TableName;
            parameters[2].Value = FieldName;

            // Returns true when at least one row matched all three key columns.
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
        /// 删除一条数据
        /// </summary>
        public bool DeleteByReportIdList(string Idlist)
        {
            // Keeps only the parts that parse as integers and rejoins them with commas, so "3,
            // x,7," becomes "3,7".
            StringBuilder ids = new StringBuilder();
            foreach (string part in (Idlist ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(id);
                }
            }
            // If no usable id remains, returns false without running any query.
            if (ids.Length == 0)
            {
                return false;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReportField ");
            // ids holds only integers joined by commas, as built by the loop above.
            strSql.Append(" where CRId in (" + ids.ToString() + ")  ");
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
        public ReportField DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.ReportField model = new OBMEVAN.Data.Model.ReportField();

            // Each column is copied only when it is non-empty, so missing values leave the model's
            // defaults in place. int.Parse throws if the text is not an integer.
            if (dr["CRId"] != null && dr["CRId"].ToString() != "")
            {
                model.CRId = int.Parse(dr["CRId"].ToString());
            }
            if (dr["TableName"] != null && dr["TableName"].ToString() != "")
            {
                model.TableName = dr["TableName"].ToString();
            }
            if (dr["FieldName"] != null && dr["FieldName"].ToString() != "")
            {
                model.FieldName = dr["FieldName"].ToString();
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
        public ReportField GetModel(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
            strSql.Append(" where Id=" + Id + "" + "");
            // Returns null when the query gives no DataSet, no table or no rows. Otherwise it
            // converts only the first row.
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [CRId],[TableName],[FieldName],[ShowIndex] FROM [ReportField] ");
            // An empty or whitespace-only filter selects every row. Any other text is appended
            // after WHERE exactly as given.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row, with no condition. The affected-row count is not used.
            strSql.Append("Delete From ReportField");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

    }
}
