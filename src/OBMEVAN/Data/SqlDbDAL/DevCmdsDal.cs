/*
 * Reads and writes rows of the devcmds table, mapping each row to and from the DevCmds model.
 * Single-row inserts, updates, deletes and lookups build SQL through DbHelperSQL, mostly with
 * typed parameters; AddEx sends the same insert through DbHelperSqlDbEx. The list overloads of Add
 * and Update go through ADODB recordsets, writing one row at a time with no transaction around the
 * loop. Query methods return DataSets, and GetModel turns the first matching row into a model via
 * DataConvert. Several methods splice caller-supplied where clauses or id lists straight into the
 * SQL text, so that text must already be valid SQL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

using System.Collections.Generic;
namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:DevCmds
    /// </summary>
    public class DevCmdsDal : IDevCmds
    {
        /// <summary>
        /// The class declares no fields, so every instance behaves the same and no call depends on
        /// an earlier one.
        /// </summary>
        public DevCmdsDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The maximum is computed by DbHelperSQL.GetMaxID over the id column of devcmds; this
            // class adds no logic of its own.
            return DbHelperSQL.GetMaxID("id", "devcmds");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts rows with the given id; DbHelperSQL.Exists turns that count into the returned
            // bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from devcmds");
            strSql.Append(" where id=@p_id");
            // The id goes in as a typed Int parameter, so no value is spliced into the SQL text.
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(OBMEVAN.Data.Model.DevCmds model)
        {
            // The column list leaves out id, so the insert never supplies an id value.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
            // The order of this array fixes the indexes used below; adding or moving a parameter
            // means shifting every later index.
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time",SqlDbType.DateTime),
					new SqlParameter("@p_create_operator",SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time",SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator",SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time",SqlDbType.DateTime),
					new SqlParameter("@p_status",SqlDbType.Int,4),
					new SqlParameter("@p_SN_id",SqlDbType.Int,4),
					new SqlParameter("@p_CmdOperate_id",SqlDbType.Int,4),
					new SqlParameter("@p_CmdContent",SqlDbType.Text),
					new SqlParameter("@p_CmdCommitTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdTransTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdOverTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdReturn",SqlDbType.Int,4),
					new SqlParameter("@p_CmdReturnContent",SqlDbType.NVarChar,50),
					new SqlParameter("@p_CmdImmediately",SqlDbType.Bit,1)};
            // Indexes 0 to 15 match the parameter array one to one, e.g. index 7 is @p_SN_id and
            // takes model.SN_id.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.SN_id;
            parameters[8].Value = model.CmdOperate_id;
            parameters[9].Value = model.CmdContent;
            parameters[10].Value = model.CmdCommitTime;
            parameters[11].Value = model.CmdTransTime;
            parameters[12].Value = model.CmdOverTime;
            parameters[13].Value = model.CmdReturn;
            parameters[14].Value = model.CmdReturnContent;
            parameters[15].Value = model.CmdImmediately;
            // The affected-row count from ExecuteSql is discarded, so the caller gets no signal of
            // how many rows were written.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Same insert text, parameters and values as Add; the only difference is that it runs
        /// through DbHelperSqlDbEx instead of DbHelperSQL.
        /// </summary>
        public void AddEx(OBMEVAN.Data.Model.DevCmds model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time",SqlDbType.DateTime),
					new SqlParameter("@p_create_operator",SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time",SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator",SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time",SqlDbType.DateTime),
					new SqlParameter("@p_status",SqlDbType.Int,4),
					new SqlParameter("@p_SN_id",SqlDbType.Int,4),
					new SqlParameter("@p_CmdOperate_id",SqlDbType.Int,4),
					new SqlParameter("@p_CmdContent",SqlDbType.Text),
					new SqlParameter("@p_CmdCommitTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdTransTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdOverTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdReturn",SqlDbType.Int,4),
					new SqlParameter("@p_CmdReturnContent",SqlDbType.NVarChar,50),
					new SqlParameter("@p_CmdImmediately",SqlDbType.Bit,1)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.SN_id;
            parameters[8].Value = model.CmdOperate_id;
            parameters[9].Value = model.CmdContent;
            parameters[10].Value = model.CmdCommitTime;
            parameters[11].Value = model.CmdTransTime;
            parameters[12].Value = model.CmdOverTime;
            parameters[13].Value = model.CmdReturn;
            parameters[14].Value = model.CmdReturnContent;
            parameters[15].Value = model.CmdImmediately;
            // This helper call is what sets AddEx apart from Add.
            DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Inserts each model as a new row through an ADODB recordset and returns how many rows
        /// were written; a null or empty list returns 0 without opening a connection.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.DevCmds> modelList)
        {
            if (modelList == null || modelList.Count <= 0)
            {
                return 0;
            }

            #region ADODB

            // The connection string comes from DbHelperADODB, not from the SqlClient helper used
            // by the single-row methods.
            string connstr = DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.ConnectionClass();
            ADODB.Recordset rs = new ADODB.RecordsetClass();
            int iCount = 0;
            try
            {
                // User and password are passed empty, so any credentials must come from the
                // connection string itself.
                conn.Open(connstr, "", "", 0);
                // A keyset cursor with optimistic locking gives a recordset that accepts AddNew
                // and Update.
                rs.Open(@"devcmds", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                // Missing.Value fills the optional COM arguments of AddNew and Update, so fields
                // are assigned one by one instead of through those arguments.
                object missing = System.Reflection.Missing.Value;
                foreach (OBMEVAN.Data.Model.DevCmds model in modelList)
                {
                    // AddNew starts a blank row; the field assignments below fill it, and Update
                    // writes it to the table.
                    rs.AddNew(missing, missing);

                    rs.Fields["change_operator"].Value = model.change_operator;
                    rs.Fields["change_time"].Value = model.change_time;
                    rs.Fields["create_operator"].Value = model.create_operator;
                    rs.Fields["create_time"].Value = model.create_time;
                    rs.Fields["delete_operator"].Value = model.delete_operator;
                    rs.Fields["delete_time"].Value = model.delete_time;
                    rs.Fields["status"].Value = model.status;
                    rs.Fields["SN_id"].Value = model.SN_id;
                    rs.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
                    rs.Fields["CmdContent"].Value = model.CmdContent;
                    rs.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
                    rs.Fields["CmdTransTime"].Value = model.CmdTransTime;
                    rs.Fields["CmdOverTime"].Value = model.CmdOverTime;
                    rs.Fields["CmdReturn"].Value = model.CmdReturn;
                    rs.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
                    rs.Fields["CmdImmediately"].Value = model.CmdImmediately;
                    // Each Update writes its row at once, and iCount rises only after it returns,
                    // so it counts rows actually written.
                    rs.Update(missing, missing);
                    ++iCount;
                }
                // The recordset is closed before the connection it was opened on.
                rs.Close();
                conn.Close();
                return iCount;
            }
            catch
            {
                // On any exception the count so far is returned; with no transaction, rows written
                // before the failure stay. For 5 models failing on the 4th, the result is 3.
                return iCount;
            }

            #endregion
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.DevCmds model)
        {
            // Changes only status, CmdTransTime, CmdOverTime, CmdReturn and CmdReturnContent of
            // the row matched by id; all other model fields are ignored.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");

            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_status",SqlDbType.Int,4),
					new SqlParameter("@p_CmdTransTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdOverTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdReturn",SqlDbType.Int,4),
					new SqlParameter("@p_CmdReturnContent",SqlDbType.NVarChar,50),
					new SqlParameter("@p_id",SqlDbType.Int,4)};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;
            parameters[5].Value = model.id;

            // True when at least one row was changed, false when no row has that id.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        /// 更新一条数据
        /// </summary>
        public bool UpdateEx(OBMEVAN.Data.Model.DevCmds model)
        {
            // Same five columns as Update, but rows are matched by SN_id plus status 0, so one
            // call can change every pending row of that SN_id; model.id is ignored.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");

            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            strSql.Append(" where SN_id=@p_id ");
            // Only rows still at status 0 are touched. If the new status is not 0, a second
            // identical call finds no rows and returns false.
            strSql.Append(" and status = 0 ");
            SqlParameter[] parameters = {
					new SqlParameter("@p_status",SqlDbType.Int,4),
					new SqlParameter("@p_CmdTransTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdOverTime",SqlDbType.DateTime),
					new SqlParameter("@p_CmdReturn",SqlDbType.Int,4),
					new SqlParameter("@p_CmdReturnContent",SqlDbType.NVarChar,50),
					new SqlParameter("@p_id",SqlDbType.Int,4)};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;
            // The parameter named @p_id carries model.SN_id here, not model.id.
            parameters[5].Value = model.SN_id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        /// Overwrites every column except id for each model whose id is found, using an ADODB
        /// recordset over the whole table. A null or empty list returns true without touching the
        /// database.
        /// </summary>
        public bool Update(List<OBMEVAN.Data.Model.DevCmds> lstModel)
        {
            if (lstModel == null || lstModel.Count <= 0)
            {
                return true;
            }

            ADODB.Recordset rs = null;
            DbHelperADODB objDB = null;
            try
            {
                objDB = new DbHelperADODB();
                objDB.Open();

                rs = objDB.GetRecordSet(@"devcmds", ADODB.CommandTypeEnum.adCmdTable);
                // An empty table means no model can match, so true is returned with nothing
                // changed.
                if (rs.RecordCount <= 0)
                {
                    objDB.Dispose();
                    return true;
                }

                foreach (OBMEVAN.Data.Model.DevCmds model in lstModel)
                {
                    // Find searches forward from the current row, so the cursor is reset first;
                    // without it, a model whose row lies before the previous match would be
                    // missed.
                    rs.MoveFirst();
                    // The criterion is built as text, e.g. model.id 42 gives "id=42"; the skip
                    // count 0 lets the current row itself match.
                    rs.Find(@"id=" + model.id,
                        0,
                        ADODB.SearchDirectionEnum.adSearchForward,
                        System.Type.Missing);
                    // No match leaves the cursor at EOF; that model is skipped silently and does
                    // not change the returned value.
                    if (rs.EOF)
                    {
                        continue;
                    }

                    rs.Fields["change_operator"].Value = model.change_operator;
                    rs.Fields["change_time"].Value = model.change_time;
                    rs.Fields["create_operator"].Value = model.create_operator;
                    rs.Fields["create_time"].Value = model.create_time;
                    rs.Fields["delete_operator"].Value = model.delete_operator;
                    rs.Fields["delete_time"].Value = model.delete_time;
                    rs.Fields["status"].Value = model.status;
                    rs.Fields["SN_id"].Value = model.SN_id;
                    rs.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
                    rs.Fields["CmdContent"].Value = model.CmdContent;
                    rs.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
                    rs.Fields["CmdTransTime"].Value = model.CmdTransTime;
                    rs.Fields["CmdOverTime"].Value = model.CmdOverTime;
                    rs.Fields["CmdReturn"].Value = model.CmdReturn;
                    rs.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
                    rs.Fields["CmdImmediately"].Value = model.CmdImmediately;
                    // Each Update writes its row immediately, so rows changed before a later
                    // exception remain even though the method then returns false.
                    rs.Update(System.Type.Missing, System.Type.Missing);

                }
                // Disposing objDB releases its connection before success is reported.
                objDB.Dispose();
                return true;
            }
            catch
            {
                // objDB is null only if its constructor threw, so the check avoids a second
                // exception inside the handler.
                if (objDB != null)
                {
                    objDB.Dispose();
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the statement by formatting, e.g. status 1 and strWhere "SN_id=3" give "Update
        /// devcmds set status=1 where SN_id=3". A null or blank strWhere sets status on every row;
        /// the return value is the affected-row count.
        /// </summary>
        public int UpdateStatus(int status, string strWhere)
        {
            string sql = string.Format("Update {0} set {1}={2} {3}", "devcmds",
              "status", status,
                    (strWhere != null && strWhere.Trim() != "") ? "where " + strWhere : "");
            int result = DbHelperSQL.ExecuteSql(sql);
            return result;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            // Removes the row with this id using a typed parameter; true only if a row was
            // actually deleted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteList(string idlist)
        {
            // idlist is pasted into the IN list as-is, so it must be a comma-separated list such
            // as "1,2,3", giving "where id in (1,2,3)". True if any row was deleted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where id in (" + idlist + ")  ");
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
        /// 按条件删除数据，返回影响行数
        /// </summary>
        public int DeleteDateTime(string where)
        {
            // Deletes rows matching any caller-supplied condition and returns the count; a null or
            // blank condition adds no where clause and so deletes every row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            if (where != null && where.Trim() != "")
            {
                strSql.Append(" where " + where);
            }
            return DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteByMachineId(string idList)
        {
            // Same pattern as DeleteList but matched on SN_id; returns the deleted-row count,
            // which is 0 when nothing matched.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where SN_id in (" + idList + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            return rows;
        }

        /// <summary>
        /// Copies each column of a devcmds row into a new model by way of its string form. A NULL
        /// or empty column leaves the model's default value. The row must contain all seventeen
        /// columns, since reading a missing column throws.
        /// </summary>
        public OBMEVAN.Data.Model.DevCmds DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.DevCmds model = new OBMEVAN.Data.Model.DevCmds();
            // DBNull.Value.ToString() returns an empty string, so the second test is what skips
            // NULL columns; the null test guards the indexer result.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // The value makes a round trip through text: ToString and DateTime.Parse both use
                // the current culture, so they agree within one process.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["SN_id"] != null && dr["SN_id"].ToString() != "")
            {
                model.SN_id = int.Parse(dr["SN_id"].ToString());
            }
            if (dr["CmdOperate_id"] != null && dr["CmdOperate_id"].ToString() != "")
            {
                model.CmdOperate_id = int.Parse(dr["CmdOperate_id"].ToString());
            }
            if (dr["CmdContent"] != null && dr["CmdContent"].ToString() != "")
            {
                model.CmdContent = dr["CmdContent"].ToString();
            }
            if (dr["CmdCommitTime"] != null && dr["CmdCommitTime"].ToString() != "")
            {
                model.CmdCommitTime = DateTime.Parse(dr["CmdCommitTime"].ToString());
            }
            if (dr["CmdTransTime"] != null && dr["CmdTransTime"].ToString() != "")
            {
                model.CmdTransTime = DateTime.Parse(dr["CmdTransTime"].ToString());
            }
            if (dr["CmdOverTime"] != null && dr["CmdOverTime"].ToString() != "")
            {
                model.CmdOverTime = DateTime.Parse(dr["CmdOverTime"].ToString());
            }
            if (dr["CmdReturn"] != null && dr["CmdReturn"].ToString() != "")
            {
                model.CmdReturn = int.Parse(dr["CmdReturn"].ToString());
            }
            if (dr["CmdReturnContent"] != null && dr["CmdReturnContent"].ToString() != "")
            {
                model.CmdReturnContent = dr["CmdReturnContent"].ToString();
            }
            if (dr["CmdImmediately"] != null && dr["CmdImmediately"].ToString() != "")
            {
                // A bit column usually arrives as a bool whose text is "True", which the
                // lower-cased test accepts; "1" is accepted too. Any other non-empty text, such as
                // "False" or "0", gives false.
                if ((dr["CmdImmediately"].ToString() == "1") || (dr["CmdImmediately"].ToString().ToLower() == "true"))
                {
                    model.CmdImmediately = true;
                }
                else
                {
                    model.CmdImmediately = false;
                }
            }
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.DevCmds GetModel(int id)
        {

            // The integer id is concatenated into the SQL, so the text can only contain digits and
            // a minus sign.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" from devcmds ");
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // Only the first row is converted and any further rows are ignored; null is
                    // returned when the query finds nothing.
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
            // strWhere is trimmed without a null check, so it must not be null; a blank value
            // returns every row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" FROM devcmds ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            // Truncate empties the whole table; the returned row count is not used.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table devcmds");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        public void Clear()
        {
            // Deletes rows with status 1 whose CmdCommitTime is on or before midnight of the same
            // day one month ago. AddMonths clamps the day, so running on the 31st after a 30-day
            // month uses the 30th.
            StringBuilder strSql = new StringBuilder();
            DateTime dtNewDate = DateTime.Now.AddMonths(-1);
            // Month and day are not zero-padded, e.g. month 3 and day 5 produce "-3-5" in the
            // literal, which the database must parse as a date.
            string strError = dtNewDate.Year.ToString() + "-" + dtNewDate.Month.ToString() + "-" + dtNewDate.Day.ToString() + " 00:00:00";

            // The cutoff is compared as a quoted string literal, so the database converts it to a
            // date before comparing.
            strSql.Append("delete from devcmds where status=1 and CmdCommitTime<='" + strError + "' ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public long GetCount(string strWhere)
        {
            // The fixed "where 1=1" lets an optional filter always be appended with " and "
            // without checking whether a where clause exists yet.
            long result;
            string strSql = "Select Count(*) From devcmds where 1=1 ";
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql = strSql + " and " + strWhere;
            }
            DataTable dt = DbHelperSQL.Query(strSql).Tables[0];
            // TryParse leaves result at 0 if the count cannot be parsed, so 0 is returned in that
            // case.
            long.TryParse(dt.Rows[0][0].ToString(), out result);
            return result;
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
        {
            // Pages below 1 are clamped to 1. With pageSize 20 and page 3 the query asks for rows
            // 41 to 60; with pageSize 0 the range is 1 to 0 and no rows come back.
            if (currentPage <= 1)
            {
                currentPage = 1;
            }
            string strFilter = "";
            // strWhere is trimmed without a null check, so it must not be null.
            if (strWhere.Trim() != "")
            {
                strFilter = " where " + strWhere;
            }
            StringBuilder strSql = new StringBuilder();
            // The filter sits inside the subquery, so ROW_NUMBER numbers only matching rows in id
            // order and page bounds count filtered rows, not raw table rows.
            strSql.AppendFormat(@"select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately 
                                        from (select ROW_NUMBER() over(ORDER BY id) RowNum, id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately
	                                                from DevCmds {2}
                                              )A
                                    where RowNum between {0} and {1} order by id"
                                     , (currentPage - 1) * pageSize + 1, currentPage * pageSize, strFilter);

            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// SqlServer2005通用分页存储过程：GetRecordByPage 获取记录总数量
        /// </summary>
        public int GetRecordsCount(string filter)
        {
            // count(id) counts rows with a non-null id that match the filter; a null or empty
            // filter counts the whole table.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(id) as CountNum from DevCmds");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }

            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // Zero is returned whenever the table has no row or the count text fails to parse.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int num;
                    bool result = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out num);
                    if (result)
                    {
                        return num;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }


        #endregion  BasicMethod

    }
}
