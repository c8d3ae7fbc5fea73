/*
 * Reads and writes the CustomReport table through its Id, ReportName and Memo columns. Single-row
 * inserts, updates, deletes and queries go through the static DbHelperOleDb helper with parameters
 * named @p_.... The list overload of Add instead opens its own DbHelperADODB connection and
 * appends rows through an ADODB Recordset inside one transaction. DataConvert turns a row selected
 * by GetModel or GetList into a CustomReport model.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
using ADODB;

using System.Text;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:CustomReport
	/// </summary>
	public class CustomReportDAL:OBMEVAN.Data.IDAL.ICustomReport
	{

        #region  BasicMethod
         
        /// <summary>
        /// 得到数据表中最大的Id
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("Id", "CustomReport");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CustomReport");
            strSql.Append(" where Id=@p_Id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)			
            };
            parameters[0].Value = Id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.CustomReport model)
        {
            // Id is left out of the insert so the database supplies it; ExecuteSql's result is
            // returned directly.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CustomReport(");
            strSql.Append("[ReportName],[Memo]");
            strSql.Append(") values (");
            strSql.Append("@p_ReportName,@p_Memo");
            strSql.Append(")");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50)
                                        };
            parameters[0].Value = model.ReportName;
            parameters[1].Value = model.Memo;
            
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(List<Model.CustomReport> lstModel)
        {
            // Order matters: the connection is opened, then the transaction begun, then the table
            // recordset fetched, so every AddNew/Update pair below runs inside that transaction
            // until CommitTransaction.
            int c = 0;
            Recordset rs = null;
            DbHelperADODB dbOperator = new DbHelperADODB();
            dbOperator.Open();
            dbOperator.BeginTransaction();
            rs = dbOperator.GetRecordSet("CustomReport", ADODB.CommandTypeEnum.adCmdTable);

            for (int i = 0; i < lstModel.Count; i++)
            {
                // Missing.Value stands for omitted optional COM arguments, so AddNew starts an
                // empty row and Update writes the fields set in between.
                rs.AddNew(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                rs.Fields["ReportName"].Value = lstModel[i].ReportName;
                rs.Fields["Memo"].Value = lstModel[i].Memo;
                rs.Update(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                // c counts the models written; an empty list returns 0 after committing an empty
                // transaction.
                c++;
            }

            dbOperator.CommitTransaction();
            dbOperator.Dispose();

            return c;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.CustomReport model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [CustomReport] set ");
            strSql.Append("[ReportName]=@p_ReportName,");
            strSql.Append("[Memo]=@p_Memo");
            // Parameters follow the placeholder order, with @p_Id last, as positional OleDb
            // binding requires.
            strSql.Append(" where Id=@p_Id");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ReportName", OleDbType.VarChar,50),
					new OleDbParameter("@p_Memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_Id", OleDbType.Integer,4)};
            parameters[0].Value = model.ReportName;
            parameters[1].Value = model.Memo;
            parameters[2].Value = model.Id;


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
        public bool Delete(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CustomReport ");
            strSql.Append(" where Id=@p_Id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_Id", OleDbType.Integer,4)			
            };
            parameters[0].Value = Id;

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
        public bool DeleteList(string Idlist )
        {
            List<string> ids = new List<string>();
            // A null list is treated as empty. Each comma-separated part that parses as int is
            // kept and rewritten from the parsed number, so for "3, x,7" only 3 and 7 remain and
            // the SQL becomes "where Id in (3,7)".
            foreach (string part in (Idlist ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            // With no valid IDs, no statement is run and false is returned.
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CustomReport ");
            strSql.Append(" where Id in (" + string.Join(",", ids.ToArray()) + ")  ");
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
        public Model.CustomReport DataConvert(DataRow dr)
        {
            Model.CustomReport model = new Model.CustomReport();
            // DBNull reads as an empty string, so NULL or empty columns leave the matching model
            // property unassigned.
            if (dr["Id"] != null && dr["Id"].ToString() != "")
            {
                model.Id = int.Parse(dr["Id"].ToString());
            }
            if (dr["ReportName"] != null && dr["ReportName"].ToString() != "")
            {
                model.ReportName = dr["ReportName"].ToString();
            }
            if (dr["Memo"] != null && dr["Memo"].ToString() != "")
            {
                model.Memo = dr["Memo"].ToString();
            }

            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.CustomReport GetModel(int Id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            // Id is an int, so the concatenation adds only a number, e.g. Id 5 gives "where Id=5".
            strSql.Append(" where Id=" + Id + "" );
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Each level is checked in turn, so a null DataSet, no tables or no rows all return
            // null.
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
            strSql.Append("SELECT [Id],[ReportName],[Memo] FROM [CustomReport] ");
            // strWhere is appended after WHERE as given; it must be non-null because Trim is
            // called on it.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Delete From CustomReport");
            // The affected-row count is stored but not returned.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
	}
}
