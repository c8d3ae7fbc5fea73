/*
 * Maps BioTemplate model objects to rows of the BioTemplate table and back. Every statement goes
 * through the static DbHelperOleDb helper. Private static builders return insert, update and
 * delete command text together with a matching OleDbParameter array, so the single-item methods
 * and the list methods use the same statements. The list methods wrap each built pair in a
 * SqlStatement and pass the whole list to ExecuteMultiSql in one call. Reads return DataSets,
 * DataTables or dictionaries, and DataRowToModel turns a row that carries all fourteen selected
 * columns into a model; no state is kept between calls.
 */
namespace OBMEVAN.Data.OleDbDAL
{
    using System;
    using System.Text;
    using System.Data.OleDb;
    using System.Data;
    using System.Collections.Generic;
    using OBMEVAN.Data.Model;
    using OBMEVAN.Data.DBUtility;

    
	/// <summary>
	/// 数据访问类:BioTemplate
	/// </summary>
	public class BioTemplateDAL: OBMEVAN.Data.IDAL.IBioTemplate
	{
		
		#region BasicMethod

        #region 增加指纹模板
        /// <summary>
        /// 增加指纹模板
        /// </summary>
        public int Add(BioTemplate model)
        {
            System.Text.StringBuilder strSql;
            OleDbParameter[] parameters;
            // The builder fills both out values, giving the same insert text and parameter list
            // that the list overload of Add uses for each item.
            GetInsertSQLFromModel(model, out strSql, out parameters);
            object obj = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // ExecuteSql's result is converted to int and returned; the branch above maps a
                // null result to 0.
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// Builds a parameterized INSERT of thirteen columns; ID is not in the column list, so its
        /// value comes from the database rather than from model.ID. OleDb binds parameters by
        /// position, not by name, so the array order below must match the order of the @
        /// placeholders in the VALUES clause.
        /// </summary>
        private static void GetInsertSQLFromModel(BioTemplate model, out System.Text.StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new System.Text.StringBuilder();
            strSql.Append("insert into BioTemplate(");
            strSql.Append("UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@BadgeNumber,@CreateOperator,@CreateTime,@ValidFlag,@IsDuress,@BioType,@Version,@DataFormat,@TemplateNO,@TemplateNOIndex,@nOldType,@TemplateData);");

            // Declared sizes: BadgeNumber is sent as VarChar of 24, ValidFlag and IsDuress as a
            // single character, Version as 20 and TemplateData as VarChar of 3000.
            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000)};
            // Each index is tied to the declaration at the same position, so adding a column means
            // adding the placeholder, the parameter and this assignment at the same position in
            // all three places.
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
        /// 增加指纹模板
        /// </summary>
        public int Add(List<BioTemplate> list)
        {
            // One SqlStatement per model, in list order; an empty list gives an empty statement
            // list, which is still passed to ExecuteMultiSql.
            List<SqlStatement> lst = new List<SqlStatement>();
            foreach (var model in list)
            {
                SqlStatement item = new SqlStatement();
                System.Text.StringBuilder strSql;
                OleDbParameter[] parameters;
                GetInsertSQLFromModel(model, out strSql, out parameters);
                item.CommandText = strSql.ToString();
                item.Parameters = parameters;
                lst.Add(item);
            }
            try
            {
                // The count returned is whatever ExecuteMultiSql reports for the batch.
                return DbHelperOleDb.ExecuteMultiSql(lst);
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the helper's failure unchanged.
                throw;
            }
        }
        #endregion



        #region 更新指纹模板
        /// <summary>
        /// 更新指纹模板
        /// </summary>
        public bool Update(BioTemplate model)
        {
            System.Text.StringBuilder strSql;
            OleDbParameter[] parameters;
            GetUpdateSqlFromModel(model, out strSql, out parameters);

            try
            {
                int result = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
                // True only when WHERE ID=@ID matched at least one row; a model whose ID is not in
                // the table gives false rather than an exception.
                return result > 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void GetUpdateSqlFromModel(BioTemplate model, out System.Text.StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new System.Text.StringBuilder();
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
            strSql.Append(" where ID=@ID");

            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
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
            // ID is bound last because its placeholder is the last one in the text.
            parameters[13].Value = model.ID;
        }


        /// <summary>
        /// Batches updates the same way the list overload of Add batches inserts, building one
        /// update statement per model.
        /// </summary>
        public int Update(List<BioTemplate> list)
        {
            List<SqlStatement> lst = new List<SqlStatement>();
            foreach (var model in list)
            {
                SqlStatement item = new SqlStatement();
                System.Text.StringBuilder strSql;
                OleDbParameter[] parameters;
                GetUpdateSqlFromModel(model, out strSql, out parameters);
                item.CommandText = strSql.ToString();
                item.Parameters = parameters;
                lst.Add(item);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lst);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion



        #region 删除指纹模板
        /// <summary>
        /// 删除指纹模板
        /// </summary>
        public bool Delete(int ID)
        {
            System.Text.StringBuilder strSql;
            OleDbParameter[] parameters;
            GetDeleteSqlByID(ID, out strSql, out parameters);

            try
            {
                int result = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
                // True only when a row with that ID existed and was deleted; a missing ID gives
                // false.
                return result > 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by primary key ID; used by Delete and DeleteList.
        /// </summary>
        private static void GetDeleteSqlByID(int ID, out System.Text.StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new System.Text.StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where ID=@ID");

            parameters = new OleDbParameter[]{
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 批量删除指纹模板
        /// </summary>
        public int DeleteList(List<int> list)
        {
            // Each ID becomes its own DELETE statement, so a duplicate ID in the list produces a
            // repeated statement for the same key.
            List<SqlStatement> lst = new List<SqlStatement>();
            foreach (var item in list)
            {
                SqlStatement sstmt = new SqlStatement();
                System.Text.StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByID(item, out strSql, out parameters);
                sstmt.CommandText = strSql.ToString();
                sstmt.Parameters = parameters;
                lst.Add(sstmt);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lst);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes every template row of one user, matched on UserID rather than ID; the parameter
        /// named ID here carries a UserID value.
        /// </summary>
        private static void GetDeleteSqlByUserID(int ID, out System.Text.StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new System.Text.StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where UserID=@UserID");

            parameters = new OleDbParameter[]{
					new OleDbParameter("@UserID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 批量删除指纹模板，用户内码
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            // One DELETE per user ID, batched in one ExecuteMultiSql call like the other list
            // methods.
            List<SqlStatement> lst = new List<SqlStatement>();
            foreach (var item in list)
            {
                SqlStatement sstmt = new SqlStatement();
                System.Text.StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByUserID(item, out strSql, out parameters);
                sstmt.CommandText = strSql.ToString();
                sstmt.Parameters = parameters;
                lst.Add(sstmt);

            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lst);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by BadgeNumber strings, one statement per entry, through GetDeleteSqlByPin.
        /// </summary>
        public int DeletePinList(List<string> list)
        {
            List<SqlStatement> lst = new List<SqlStatement>();
            foreach (var item in list)
            {
                SqlStatement sstmt = new SqlStatement();
                System.Text.StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByPin(item, out strSql, out parameters);
                sstmt.CommandText = strSql.ToString();
                sstmt.Parameters = parameters;
                lst.Add(sstmt);

            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lst);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// The badge string is bound as VarChar of size 24, the same size used for BadgeNumber on
        /// insert and update.
        /// </summary>
        private static void GetDeleteSqlByPin(string pinStr, out System.Text.StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new System.Text.StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where BadgeNumber=@BadgeNumber");

            parameters = new OleDbParameter[]{
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24)};
            parameters[0].Value = pinStr;
        }

        /// <summary>
        /// 初始化表-删除全部
        /// </summary>
        /// <returns></returns>
        public int InitTable()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("delete from BioTemplate");

            // Unconditional delete of all rows; the result of ExecuteSql for the whole table is
            // returned.
            int result = DbHelperOleDb.ExecuteSql(strSql.ToString());

            return result;
        }
        #endregion

        #region 查询指纹模板



        /// <summary>
        /// 得到数据表中最大的Id
        /// </summary>
        public int GetMaxId()
        {
            // Passes the ID column and the BioTemplate table names to the helper.
            return DbHelperOleDb.GetMaxID("ID", "BioTemplate");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where  ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            // All six values must match, ID included, so this checks one specific row and not
            // whether any row has the same badge, type, version and template numbers.
            strSql.Append(" where BadgeNumber=@BadgeNumber and BioType=@BioType and Version=@Version and TemplateNO=@TemplateNO and TemplateNOIndex=@TemplateNOIndex and ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = BadgeNumber;
            parameters[1].Value = BioType;
            parameters[2].Value = Version;
            parameters[3].Value = TemplateNO;
            parameters[4].Value = TemplateNOIndex;
            parameters[5].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BioTemplate GetModel(int ID)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // This column list is exactly what DataRowToModel reads; the DataRow indexer throws
            // for a missing column, so dropping a column here breaks the conversion.
            strSql.Append("select  top 1 UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID from BioTemplate ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            // Tables[0] is read without a table count check; when no row matches, null is
            // returned.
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
            var model = new BioTemplate();
            // A null row gives an empty model rather than null.
            if (row != null)
            {
                // Database NULLs come back as DBNull.Value, not null, and DBNull.ToString() is an
                // empty string. The empty-string test is therefore what skips NULL numeric and
                // date columns, leaving the model's default.
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(row["UserID"].ToString());
                }
                if (row["BadgeNumber"] != null)
                {
                    // String columns get only the null test, so a NULL BadgeNumber is stored as an
                    // empty string rather than left at the model default.
                    model.BadgeNumber = row["BadgeNumber"].ToString();
                }
                if (row["CreateOperator"] != null)
                {
                    model.CreateOperator = row["CreateOperator"].ToString();
                }
                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    // DateTime.Parse reads the value's string form using the current culture.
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
                // ID has to be in the row because the indexer throws for a missing column;
                // GetModel and GetList both select it.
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
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID ");
            strSql.Append(" FROM BioTemplate ");
            // strWhere is appended after WHERE exactly as given. It must be non-null because Trim
            // is called on it, and a blank value returns every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得记录总数
        /// </summary>
        int OBMEVAN.Data.IDAL.IBioTemplate.GetRecordCount(string strWhere)
        {
            // Implemented explicitly, so this method can be called only through an IBioTemplate
            // reference, not through a BioTemplateDAL variable.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select count(1) FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // A null from GetSingle is reported as a count of 0.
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
        /// 获取特定字段列表数据
        /// </summary>
        /// <param name="Fields"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public System.Data.DataTable GetFields(string Fields, string strWhere)
        {
            // Fields is inserted verbatim as the column list, e.g. "UserID,BadgeNumber" gives
            // "Select UserID,BadgeNumber From BioTemplate "; the trailing space lets "Where"
            // follow directly.
            string strSql = string.Format("Select {0} From BioTemplate ", Fields);
            // Unlike GetList, a null strWhere is accepted here and means no filter.
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += "Where " + strWhere;
            }
            return DbHelperOleDb.Query(strSql).Tables[0];
        }
        /// <summary>
        /// 用户ID和指纹个数的字典
        /// </summary>
        /// <param name="BioType"></param>
        /// <param name="Version"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(Model.BioTemplateType BioType, string Version)
        {
            Dictionary<int, int> dirUserids = new Dictionary<int, int>();

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Count([TemplateData]) counts only rows whose TemplateData is not NULL, so a user's
            // count can be lower than their number of rows.
            strSql.Append("Select Count([TemplateData]) as TemplateCount,USERID From [BioTemplate] ");
            // Where 1=1 lets every following condition start with AND.
            strSql.Append("Where 1=1");
            //指纹机类型
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            //指纹算法版本
            strSql.Append(" AND Version=@Version");

            // Grouping by UserId gives one row per user, which keeps Dictionary.Add below from
            // meeting a duplicate key.
            strSql.Append(" Group by UserId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)};
            // A null Version is sent as DBNull.Value so the parameter still carries a value.
            parameters[0].Value = (object)Version ?? DBNull.Value;
            var list = DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0];


            foreach (DataRow item in list.Rows)
            {
                int count;
                // Rows whose count or user ID does not parse as int are skipped; for example, a
                // row with TemplateCount 3 and USERID 12 adds the entry 12 → 3.
                if (!int.TryParse(item["TemplateCount"].ToString(), out count))
                    continue;
                int id;
                if (!int.TryParse(item["USERID"].ToString(), out id))
                    continue;

                dirUserids.Add(id, count);
            }
            return dirUserids;

        }
        /// <summary>
        /// 用户工号和指纹个数的字典
        /// </summary>
        /// <param name="BioType"></param>
        /// <param name="Version"></param>
        /// <returns></returns>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version)
        {
            Dictionary<string, int> dirUserids = new Dictionary<string, int>();

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Same query shape as the user ID version, but grouped by BadgeNumber and keyed by its
            // string form.
            strSql.Append("Select Count([TemplateData]) as TemplateCount,BadgeNumber From [BioTemplate] ");
            strSql.Append("Where 1=1");
            //指纹机类型
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            //指纹算法版本
            strSql.Append(" AND Version=@Version");

            strSql.Append(" Group by BadgeNumber ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)};
            parameters[0].Value = (object)Version ?? DBNull.Value;
            var list = DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0];


            foreach (DataRow item in list.Rows)
            {
                int count;
                if (!int.TryParse(item["TemplateCount"].ToString(), out count))
                    continue;
                // ContainsKey guards Add; a NULL BadgeNumber group reads as the empty-string key.
                if (!dirUserids.ContainsKey(item["BadgeNumber"].ToString()))
                    dirUserids.Add(item["BadgeNumber"].ToString(), count);
            }
            return dirUserids;

        }


        #endregion


		#endregion  BasicMethod



        /// <summary>
        /// 执行查询语句返回结果集
        /// </summary>
        /// <param name="SqlStatements">查询语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetFields(string SqlStatements)
        {
            // Runs the given text unchanged and returns the first table of the result; this
            // overload is not limited to the BioTemplate table.
            return DbHelperOleDb.Query(SqlStatements).Tables[0];
        }

    }
}
