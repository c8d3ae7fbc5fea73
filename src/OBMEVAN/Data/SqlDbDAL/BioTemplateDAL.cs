/*
 * Reads and writes rows of the BioTemplate table through DbHelperSQL. Single-row writes and batch
 * writes share private static builders that each return a command text plus a matching
 * SqlParameter array. Single-row methods run that pair directly. List methods wrap each pair in a
 * SqlStatement and pass the whole list to DbHelperSQL.ExecuteMultiSql in one call, returning its
 * int result. Read methods return DataSets, DataTables or dictionaries, and DataRowToModel maps
 * one row to a BioTemplate. The class has no fields, so every call builds its own SQL and
 * parameters.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using System.Collections.Generic;
using ADODB;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;


namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:BioTemplate
    /// </summary>
    public class BioTemplateDAL : IBioTemplate
    {
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(BioTemplate model)
        {
            //向数据库里增加一条数据
            StringBuilder strSql;
            SqlParameter[] parameters;
            // The insert builder appends "select @@IDENTITY" to the statement, so the single value
            // GetSingle returns is the identity assigned to the new row.
            GetInsertSQLFromModel(model, out strSql, out parameters);

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result from GetSingle is reported as 0, so callers get 0 when no identity
            // value came back.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }


        /// <summary>
        /// Builds one parameterised insert of 13 columns, with ID left to the database. The column
        /// list, the values list, the parameter array and the index assignments below all follow
        /// the same order. Adding or moving a column means changing all four together.
        /// </summary>
        private static void GetInsertSQLFromModel(BioTemplate model, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            //向数据库里增加一条数据
            strSql = new StringBuilder();
            strSql.Append("insert into BioTemplate(");
            strSql.Append("UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@BadgeNumber,@CreateOperator,@CreateTime,@ValidFlag,@IsDuress,@BioType,@Version,@DataFormat,@TemplateNO,@TemplateNOIndex,@nOldType,@TemplateData)");
            // This second statement in the same batch returns the new identity. Add(BioTemplate)
            // reads it, and Add(List) sends it along with each insert.
            strSql.Append(";select @@IDENTITY");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@CreateOperator", SqlDbType.VarChar,30),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@ValidFlag", SqlDbType.VarChar,1),
					new SqlParameter("@IsDuress", SqlDbType.VarChar,1),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@DataFormat", SqlDbType.Int,4),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@nOldType", SqlDbType.Int,4),
					new SqlParameter("@TemplateData", SqlDbType.VarChar,3000)};
            // Indexes follow the array above: 0 is @UserID and 12 is @TemplateData. A shifted
            // index would put one model value into another column.
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.BadgeNumber;
            parameters[2].Value = model.CreateOperator;
            parameters[3].Value = model.CreateTime;
            parameters[4].Value = model.ValidFlag;
            parameters[5].Value = model.IsDuress;
            parameters[6].Value = model.BioType;
            parameters[7].Value = model.Version;
            parameters[8].Value = model.DataFormat;
            parameters[9].Value = model.TemplateNO;
            parameters[10].Value = model.TemplateNOIndex;
            parameters[11].Value = model.nOldType;
            parameters[12].Value = model.TemplateData;
        }

        /// <summary>
        /// 增加一批数据
        /// </summary>
        public int Add(List<BioTemplate> list)
        {
            // Each model gets its own insert, including the identity select, as one SqlStatement.
            // The list order is the order handed to ExecuteMultiSql. An empty list produces an
            // empty command list, which is still passed on.
            List<SqlStatement> cmdlist = new List<SqlStatement>();
            foreach (BioTemplate model in list)
            {
                SqlStatement sqlCmd = new SqlStatement();
                StringBuilder strSql;
                SqlParameter[] parameters;
                GetInsertSQLFromModel(model, out strSql, out parameters);
                sqlCmd.CommandText = strSql.ToString();
                sqlCmd.Parameters = parameters;
                cmdlist.Add(sqlCmd);
            }

            try
            {
                // The int returned here comes straight from ExecuteMultiSql. The catch below only
                // rethrows, so its exceptions reach the caller unchanged.
                return DbHelperSQL.ExecuteMultiSql(cmdlist);
            }
            catch (Exception)
            {
                throw;
            }

        }

        private static void GetUpdateSqlFromModel(BioTemplate model, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            //更新一条数据
            strSql = new StringBuilder();
            strSql.Append("update BioTemplate set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("CreateOperator=@CreateOperator,");
            strSql.Append("CreateTime=@CreateTime,");
            strSql.Append("ValidFlag=@ValidFlag,");
            strSql.Append("IsDuress=@IsDuress,");
            strSql.Append("DataFormat=@DataFormat,");
            strSql.Append("nOldType=@nOldType,");
            strSql.Append("TemplateData=@TemplateData,");
            strSql.Append("BadgeNumber=@BadgeNumber,");
            strSql.Append("BioType=@BioType,");
            strSql.Append("Version=@Version,");
            strSql.Append("TemplateNO=@TemplateNO,");
            strSql.Append("TemplateNOIndex=@TemplateNOIndex");
            // The model's ID must be the key of an existing row. An ID that matches no row changes
            // nothing and raises no error.
            strSql.Append(" where ID=@ID");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@CreateOperator", SqlDbType.VarChar,30),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@ValidFlag", SqlDbType.VarChar,1),
					new SqlParameter("@IsDuress", SqlDbType.VarChar,1),
					new SqlParameter("@DataFormat", SqlDbType.Int,4),
					new SqlParameter("@nOldType", SqlDbType.Int,4),
					new SqlParameter("@TemplateData", SqlDbType.VarChar,3000),
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@ID", SqlDbType.Int,4)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.CreateOperator;
            parameters[2].Value = model.CreateTime;
            parameters[3].Value = model.ValidFlag;
            parameters[4].Value = model.IsDuress;
            parameters[5].Value = model.DataFormat;
            parameters[6].Value = model.nOldType;
            parameters[7].Value = model.TemplateData;
            parameters[8].Value = model.BadgeNumber;
            parameters[9].Value = model.BioType;
            parameters[10].Value = model.Version;
            parameters[11].Value = model.TemplateNO;
            parameters[12].Value = model.TemplateNOIndex;
            parameters[13].Value = model.ID;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(BioTemplate model)
        {
            StringBuilder strSql;
            SqlParameter[] parameters;
            GetUpdateSqlFromModel(model, out strSql, out parameters);

            try
            {
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
                // True when at least one row changed. A missing ID yields false rather than an
                // exception.
                return (rows > 0);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// 更新一批数据
        /// </summary>
        public int Update(List<BioTemplate> list)
        {
            // Same batching pattern as Add(List): one update statement per model, all handed to
            // ExecuteMultiSql in list order.
            List<SqlStatement> cmdlist = new List<SqlStatement>();
            foreach (BioTemplate model in list)
            {
                SqlStatement sqlCmd = new SqlStatement();
                StringBuilder strSql;
                SqlParameter[] parameters;
                GetUpdateSqlFromModel(model, out strSql, out parameters);
                sqlCmd.CommandText = strSql.ToString();
                sqlCmd.Parameters = parameters;
                cmdlist.Add(sqlCmd);
            }

            try
            {
                return DbHelperSQL.ExecuteMultiSql(cmdlist);
            }
            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {

            StringBuilder strSql;
            SqlParameter[] parameters;
            // Builds a single-row delete keyed on ID through the same builder that DeleteList
            // uses.
            GetDeleteSqlByID(ID, out strSql, out parameters);

            try
            {
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
                // False when no row had that ID.
                return (rows > 0);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns a delete keyed on the primary ID with one Int parameter. The single delete and
        /// the batch delete both use it.
        /// </summary>
        private static void GetDeleteSqlByID(
            int ID,
            out StringBuilder strSql,
            out SqlParameter[] parameters
            )
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where ID=@ID");
            parameters = new SqlParameter[]{
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(List<int> list)
        {

            List<SqlStatement> cmdlist = new List<SqlStatement>();
            // One delete per ID in the list. A duplicate ID simply produces a second statement
            // that finds nothing to remove.
            foreach (int strID in list)
            {
                SqlStatement sqlCmd = new SqlStatement();
                StringBuilder strSql;
                SqlParameter[] parameters;
                GetDeleteSqlByID(strID, out strSql, out parameters);
                sqlCmd.CommandText = strSql.ToString();
                sqlCmd.Parameters = parameters;
                cmdlist.Add(sqlCmd);
            }

            try
            {
                return DbHelperSQL.ExecuteMultiSql(cmdlist);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Keys the delete on UserID instead of ID, so one statement can remove several templates
        /// belonging to the same user.
        /// </summary>
        private static void GetDeleteSqlByUserID(
           int ID,
           out StringBuilder strSql,
           out SqlParameter[] parameters
           )
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where UserID=@UserID");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            // Each user ID becomes its own delete statement. All of them are sent together through
            // ExecuteMultiSql.
            List<SqlStatement> cmdlist = new List<SqlStatement>();
            foreach (int strID in list)
            {
                SqlStatement sqlCmd = new SqlStatement();
                StringBuilder strSql;
                SqlParameter[] parameters;
                GetDeleteSqlByUserID(strID, out strSql, out parameters);
                sqlCmd.CommandText = strSql.ToString();
                sqlCmd.Parameters = parameters;
                cmdlist.Add(sqlCmd);
            }

            try
            {
                return DbHelperSQL.ExecuteMultiSql(cmdlist);
            }
            catch (Exception)
            {
                throw;
            }


        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeletePinList(List<string> list)
        {
            // Each entry is matched against BadgeNumber, so one entry can remove several rows that
            // share that badge number.
            List<SqlStatement> cmdlist = new List<SqlStatement>();
            foreach (string strID in list)
            {
                SqlStatement sqlCmd = new SqlStatement();
                StringBuilder strSql;
                SqlParameter[] parameters;
                GetDeleteSqlByPin(strID, out strSql, out parameters);
                sqlCmd.CommandText = strSql.ToString();
                sqlCmd.Parameters = parameters;
                cmdlist.Add(sqlCmd);
            }

            try
            {
                return DbHelperSQL.ExecuteMultiSql(cmdlist);
            }
            catch (Exception)
            {
                throw;
            }


        }

        /// <summary>
        /// The badge number is bound as VarChar with size 24, the same declared size the insert and
        /// update builders use for that column.
        /// </summary>
        private static void GetDeleteSqlByPin(
           string pinStr,
           out StringBuilder strSql,
           out SqlParameter[] parameters
           )
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where BadgeNumber=@BadgeNumber");
            parameters = new SqlParameter[]{
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24)			};
            parameters[0].Value = pinStr;
        }

        /// <summary>
        /// TRUNCATE removes every row of the table. The method returns whatever ExecuteSql reports
        /// for that statement.
        /// </summary>
        public int InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table BioTemplate");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            return rows;
        }

        /// <summary>
        /// Passes the column name ID and the table name to DbHelperSQL.GetMaxID and returns its
        /// result.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("ID", "BioTemplate");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            // count(1) filtered on ID; DbHelperSQL.Exists turns the count into a bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where  ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID)
        {
            // A row counts only when all six values match, ID included. This checks one known
            // row's key fields rather than searching for any row with those template values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where BadgeNumber=@BadgeNumber and BioType=@BioType and Version=@Version and TemplateNO=@TemplateNO and TemplateNOIndex=@TemplateNOIndex and ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = BadgeNumber;
            parameters[1].Value = BioType;
            parameters[2].Value = Version;
            parameters[3].Value = TemplateNO;
            parameters[4].Value = TemplateNOIndex;
            parameters[5].Value = ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BioTemplate GetModel(int ID)
        {

            // top 1 with the full column list that DataRowToModel expects, ID included.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID from BioTemplate ");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            BioTemplate model = new BioTemplate();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // An empty result table returns null, so callers must handle a missing ID.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BioTemplate DataRowToModel(DataRow row)
        {
            // A null row returns a BioTemplate with default property values instead of null. The
            // indexer returns DBNull.Value for SQL NULL, whose ToString() is "". Numeric and date
            // columns are therefore parsed only when the text is not empty, and a NULL keeps the
            // default. String columns take ToString() directly, so a NULL Version becomes "".
            BioTemplate model = new BioTemplate();
            if (row != null)
            {
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(row["UserID"].ToString());
                }
                if (row["BadgeNumber"] != null)
                {
                    model.BadgeNumber = row["BadgeNumber"].ToString();
                }
                if (row["CreateOperator"] != null)
                {
                    model.CreateOperator = row["CreateOperator"].ToString();
                }
                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    // The date is parsed back from its string form using the current culture.
                    model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
                }
                if (row["ValidFlag"] != null)
                {
                    model.ValidFlag = row["ValidFlag"].ToString();
                }
                if (row["IsDuress"] != null)
                {
                    model.IsDuress = row["IsDuress"].ToString();
                }
                if (row["BioType"] != null && row["BioType"].ToString() != "")
                {
                    model.BioType = int.Parse(row["BioType"].ToString());
                }
                if (row["Version"] != null)
                {
                    model.Version = row["Version"].ToString();
                }
                if (row["DataFormat"] != null && row["DataFormat"].ToString() != "")
                {
                    model.DataFormat = int.Parse(row["DataFormat"].ToString());
                }
                if (row["TemplateNO"] != null && row["TemplateNO"].ToString() != "")
                {
                    model.TemplateNO = int.Parse(row["TemplateNO"].ToString());
                }
                if (row["TemplateNOIndex"] != null && row["TemplateNOIndex"].ToString() != "")
                {
                    model.TemplateNOIndex = int.Parse(row["TemplateNOIndex"].ToString());
                }
                if (row["nOldType"] != null && row["nOldType"].ToString() != "")
                {
                    model.nOldType = int.Parse(row["nOldType"].ToString());
                }
                if (row["TemplateData"] != null)
                {
                    model.TemplateData = row["TemplateData"].ToString();
                }
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = int.Parse(row["ID"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended verbatim after " where ". Empty or whitespace text returns
            // every row, and a null strWhere throws on Trim().
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID ");
            strSql.Append(" FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// An explicit interface implementation, callable only through an IBioTemplate reference.
        /// It applies the same strWhere handling as GetList and maps a null scalar to 0.
        /// </summary>
        int IBioTemplate.GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 获取表的特定列
        /// </summary>
        /// <param name="Fields">特定列，可以是多列</param>
        /// <param name="strWhere">筛选条件</param>
        /// <returns>数据表信息</returns>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields goes straight into the select list, for example "UserID,BadgeNumber". Unlike
            // GetList, a null strWhere is allowed here and means no filter.
            string sqlStatement = String.Format("Select {0} From BioTemplate ", Fields);
            if (strWhere != null && strWhere.Trim() != "")
                sqlStatement += "Where " + strWhere;
            return DbHelperSQL.Query(sqlStatement).Tables[0];
        }

        /// <summary>
        /// 获取用户ID有效生物模板的数目
        /// </summary>
        /// <param name="BioType">生物模版类型</param>
        /// <param name="Version">指纹算法版本</param>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            // Returns one entry per UserID with that user's number of templates for the given type
            // and version.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            //生成用于读取BioTemplate模板信息的sql语句
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("Select Count(*) as TemplateCount,USERID From [BioTemplate] ");
            // "1=1" lets each later condition begin with " AND ".
            sqlBuilder.Append("Where 1=1");
            // The enum is cast to int and written into the text as a number, while Version stays a
            // parameter.
            sqlBuilder.Append(string.Format(" AND BioType={0}", (int)BioType));//BioType生物模版类型
            sqlBuilder.Append(" AND Version=@Version");
            sqlBuilder.Append(" Group by UserId ");
            SqlParameter[] parameters = {
					new SqlParameter("@Version", SqlDbType.VarChar,20)			};
            // A null Version is sent as "", so it matches only rows whose Version is the empty
            // string.
            parameters[0].Value = Version ?? "";

            //获取返回的数据集
            DataSet ds = DbHelperSQL.Query(sqlBuilder.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int templateCount = 0;
                // Groups whose count or user ID do not parse as Int32 are skipped. For example, a
                // group of rows with NULL UserID gives "" for USERID, fails TryParse and is left
                // out.
                if (!Int32.TryParse(dr["TemplateCount"].ToString(), out templateCount))
                {
                    continue;
                }
                int userid = 0;
                if (!Int32.TryParse(dr["USERID"].ToString(), out userid))
                {
                    continue;
                }
                // GROUP BY yields one row per UserId, so Add does not meet a repeated key here.
                dic.Add(userid, templateCount);
            }
            return dic;
        }

        /// <summary>
        /// 获取登记号有效生物模板的数目
        /// </summary>
        /// <param name="BioType">生物模版类型</param>
        /// <param name="Version">指纹算法版本</param>
        /// <returns>Dictionary<登记号,生物模板个数></returns>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            // Same query as the UserID version, but grouped by BadgeNumber and keyed by its string
            // value.
            Dictionary<string, int> dic = new Dictionary<string, int>();
            //生成用于读取BioTemplate模板信息的sql语句
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("Select Count(*) as TemplateCount,BadgeNumber From [BioTemplate] ");
            sqlBuilder.Append("Where 1=1");
            sqlBuilder.Append(string.Format(" AND BioType={0}", (int)BioType));//BioType生物模版类型
            sqlBuilder.Append(" AND Version=@Version");
            sqlBuilder.Append(" Group by BadgeNumber ");
            SqlParameter[] parameters = {
					new SqlParameter("@Version", SqlDbType.VarChar,20)			};
            parameters[0].Value = Version ?? "";

            //获取返回的数据集
            DataSet ds = DbHelperSQL.Query(sqlBuilder.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int templateCount = 0;
                if (!Int32.TryParse(dr["TemplateCount"].ToString(), out templateCount))
                {
                    continue;
                }
                // A group of NULL badge numbers becomes the key "". ContainsKey keeps the first
                // count seen for any repeated key instead of throwing.
                if (!dic.ContainsKey(dr["BadgeNumber"].ToString()))
                    dic.Add(dr["BadgeNumber"].ToString(), templateCount);
            }
            return dic;
        }
        /// <summary>
        /// 获取表的特定的信息
        /// </summary>
        /// <param name="SqlStatements">SQL语句</param>
        /// <returns>数据表</returns>
        public DataTable GetFields(string SqlStatements)
        {
            // Runs the caller's complete statement unchanged and returns its first table.
            return DbHelperSQL.Query(SqlStatements).Tables[0];
        }
        #endregion
    }
}
