/*
 * Reads and writes the devcmds command table through three access paths. Single-row work builds
 * SQL text and passes it, sometimes with an OleDbParameter array, to the static DbHelperOleDb
 * helper; AddEx uses DbHelperOleDbEx instead. The batch insert and batch update open ADODB
 * recordsets and write field by field. Rows read back come out as DataSets or pass through
 * DataConvert into DevCmds models. The class keeps no state between calls, and several methods
 * append a caller-written condition string after "where" exactly as given.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Reflection;
using System.Collections.Generic;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:DevCmds
	/// </summary>
	public class DevCmdsDal:IDevCmds
	{
		#region
		/// <summary>
		/// Builds nothing; every method creates its own SQL, parameters and connection use.
		/// </summary>
		public DevCmdsDal()
		{}

		/// <summary>
		/// Passes the key column "id" and the table name to the shared helper; how the returned
		/// number is worked out is decided inside that helper.
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperOleDb.GetMaxID("id","devcmds"); 
		}

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts rows with the given id; the helper turns that count query into the boolean
            // returned.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from devcmds");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_id",OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
		#endregion


		#region 与DAL交互 ==================

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(OBMEVAN.Data.Model.DevCmds model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append(
                "change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append(
                "@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
            // OLE DB commands bind parameters by position rather than by name, so this array's
            // order must match the placeholder order in the values list above, not just the names.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)};
            // Each index matches the array entry above, so 9 is CmdContent and 15 is
            // CmdImmediately. Adding a column means changing the column list, the placeholder
            // list, the parameter array and these assignments together.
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
            // The row count returned by the helper is discarded, so callers get no success flag
            // from Add.
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 根据表和字段名进行添加 业务
        /// </summary>
        /// <param name="model"></param>
        public void AddEx(OBMEVAN.Data.Model.DevCmds model)
        {
            // Same statement and parameter set as Add; the only difference is that it is sent
            // through DbHelperOleDbEx, so a column change must be made in both methods.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append(
                "change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append(
                "@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)};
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
            DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量插入数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.DevCmds> modelList)
        {
            // A null or empty list returns 0 before any connection is opened.
            if (modelList == null || modelList.Count <= 0)
            {
                return 0;
            }
            // This path uses the ADODB connection string and a COM recordset instead of the OLE DB
            // helper. In the open call below, the final option 2 is ADO's adCmdTable, so "devcmds"
            // is read as a table name with a keyset cursor and optimistic locking.
            string connStr = DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset ors = new ADODB.Recordset();
            int rtv = 0;
            try
            {
                conn.Open(connStr, "", "", 0);
                ors.Open("devcmds", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                foreach (var model in modelList)
                {
                    // AddNew with Missing arguments starts a blank row, the fields are filled in,
                    // and Update writes that one row before the loop moves on.
                    ors.AddNew(Missing.Value, Missing.Value);

                    ors.Fields["change_operator"].Value = model.change_operator;
                    ors.Fields["change_time"].Value = model.change_time;
                    ors.Fields["create_operator"].Value = model.create_operator;
                    ors.Fields["create_time"].Value = model.create_time;
                    ors.Fields["delete_operator"].Value = model.delete_operator;
                    ors.Fields["delete_time"].Value = model.delete_time;
                    ors.Fields["status"].Value = model.status;
                    ors.Fields["SN_id"].Value = model.SN_id;
                    ors.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
                    ors.Fields["CmdContent"].Value = model.CmdContent;
                    ors.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
                    ors.Fields["CmdTransTime"].Value = model.CmdTransTime;
                    ors.Fields["CmdOverTime"].Value = model.CmdOverTime;
                    ors.Fields["CmdReturn"].Value = model.CmdReturn;
                    ors.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
                    ors.Fields["CmdImmediately"].Value = model.CmdImmediately;
                    ors.Update(Missing.Value, Missing.Value);
                    // rtv counts rows already written, so it is the number returned whether the
                    // loop finishes or fails partway.
                    rtv += 1;
                }
                ors.Close();
                conn.Close();
                return rtv;
            }
            catch
            {
                // Any exception ends the loop and returns the rows written so far. For example, if
                // the third of five models fails, the first two stay in the table and 2 is
                // returned.
                return rtv;
            }
        }


        /// <summary>
        /// 更新一条数据  ----业务
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.DevCmds model)
        {
            // Changes only status, the three command timing and result columns and the return text
            // of the row matching model.id; the operator, creation and content columns keep their
            // stored values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");
            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),

					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;

            parameters[5].Value = model.id;

            // Returns true when at least one row changed, so an id that matches no row gives
            // false.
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
        /// 更新数据
        /// </summary>
        public bool UpdateEx(OBMEVAN.Data.Model.DevCmds model)
		{
			// Same five columns as Update(model), but rows are matched by SN_id and only while
			// their status is 0, so one call can change several rows and model.id is ignored.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update devcmds set ");
			strSql.Append("status=@p_status,");
			strSql.Append("CmdTransTime=@p_CmdTransTime,");
			strSql.Append("CmdOverTime=@p_CmdOverTime,");
			strSql.Append("CmdReturn=@p_CmdReturn,");
			strSql.Append("CmdReturnContent=@p_CmdReturnContent");
			strSql.Append(" where SN_id=@p_id ");
			strSql.Append(" and status = 0 ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),

					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.status;
			parameters[1].Value = model.CmdTransTime;
			parameters[2].Value = model.CmdOverTime;
			parameters[3].Value = model.CmdReturn;
			parameters[4].Value = model.CmdReturnContent;

			

			// The parameter named @p_id carries SN_id here. For example, with three status-0 rows
			// for SN_id 7, all three get the same values and true is returned; with none at status
			// 0, false is returned.
			parameters[5].Value = model.SN_id;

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
        /// 更新一组数据
        /// </summary>
        public bool Update(List<OBMEVAN.Data.Model.DevCmds> lstModel)
        {
            // A null or empty list counts as success and the database is not touched.
            if (lstModel == null || lstModel.Count <= 0)
            {
                return true;
            }
            ADODB.Recordset recordset = null;
            DbHelperADODB dbHelper = null;
            try
            {
                dbHelper = new DbHelperADODB();
                dbHelper.Open();
                // Loads the whole table into one recordset; each model is then located in it by
                // id.
                recordset = dbHelper.GetRecordSet("devcmds", ADODB.CommandTypeEnum.adCmdTable);
                // An empty table also returns true, since no model can match.
                if (recordset.RecordCount <= 0)
                {
                    dbHelper.Dispose();
                    return true;
                }
                foreach (var model in lstModel)
                {
                    // Find only searches forward from the current row, so the cursor returns to
                    // the first row for each model; without this, a model whose row lies before
                    // the previous match would not be found.
                    recordset.MoveFirst();
                    recordset.Find("id="+model.id,0,ADODB.SearchDirectionEnum.adSearchForward,Type.Missing);
                    // EOF after Find means no row has this id; the model is skipped silently and
                    // still does not change the true result.
                    if (recordset.EOF)
                    {
                        continue;
                    }

                    // Unlike Update(model), this writes all sixteen non-key columns from the
                    // model, including the creation and deletion fields.
                    recordset.Fields["change_operator"].Value = model.change_operator;
                    recordset.Fields["change_time"].Value = model.change_time;
                    recordset.Fields["create_operator"].Value = model.create_operator;
                    recordset.Fields["create_time"].Value = model.create_time;
                    recordset.Fields["delete_operator"].Value = model.delete_operator;
                    recordset.Fields["delete_time"].Value = model.delete_time;
                    recordset.Fields["status"].Value = model.status;
                    recordset.Fields["SN_id"].Value = model.SN_id;
                    recordset.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
                    recordset.Fields["CmdContent"].Value = model.CmdContent;
                    recordset.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
                    recordset.Fields["CmdTransTime"].Value = model.CmdTransTime;
                    recordset.Fields["CmdOverTime"].Value = model.CmdOverTime;
                    recordset.Fields["CmdReturn"].Value = model.CmdReturn;
                    recordset.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
                    recordset.Fields["CmdImmediately"].Value = model.CmdImmediately;
                    recordset.Update(Type.Missing, Type.Missing);
                }
                dbHelper.Dispose();
                return true;
            }
            catch
            {
                // Any failure disposes the helper and returns false, but rows already written
                // earlier in the loop keep their new values.
                if (dbHelper != null)
                {
                    dbHelper.Dispose();
                }
                return false;
            }
        }


        /// <summary>
        /// 更新status
        /// </summary>
        public int UpdateStatus(int status,string strWhere)
		{
            int rows;
            // The where clause is added only for non-null, non-blank text; otherwise every row
            // gets the new status. For example, status 1 with "SN_id=5" gives "Update devcmds set
            // status=1 where SN_id=5". The helper's result is returned as the changed-row count.
            string strSql = string.Format("Update devcmds set status={0} {1}", status, (strWhere!=null&&strWhere.Trim()!="")?("where "+strWhere):"");
            rows = DbHelperOleDb.ExecuteSql(strSql);
            return rows;
        }
        #endregion  ==========

		#region  成员方法

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            // Removes the row with this id; true only if the helper reports at least one affected
            // row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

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
        public bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            // The caller's text goes between the parentheses unchanged, so it must already be a
            // comma-separated id list such as 3,5,8.
            strSql.Append(" where id in (" + idlist + ")  ");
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
        /// 按条件删除记录
        /// </summary>
        public int DeleteDateTime(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            // Despite the name, any condition text is accepted; a null or blank condition deletes
            // every row. The helper's count is returned.
            if (where != null && where.Trim() != "")
            {
                strSql.Append(" where " + where);
            }
            return DbHelperOleDb.ExecuteSql(strSql.ToString());
        }


        /// <summary>
        /// 批量删除数据--根据机器编号
        /// </summary>
        public int  DeleteByMachineId(string idList)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from devcmds ");
			// Same pattern as DeleteList but matched on SN_id, returning the count instead of a
			// flag.
			strSql.Append(" where SN_id in ("+idList+")  ");
		    int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			return rows;
		}

		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.DevCmds DataConvert(DataRow dr)
		{
			// Each column is copied only when its value's text is non-empty. A database null is
			// DBNull, whose ToString is empty, so null columns are skipped and the model keeps its
			// defaults for them.
			OBMEVAN.Data.Model.DevCmds model=new OBMEVAN.Data.Model.DevCmds();
         
               // The row must contain every column named here, or the DataRow indexer throws.
               // GetModel and GetList both select the full column list for this reason.
               if(dr["id"]!=null && dr["id"].ToString()!="")
               {
               			// Numbers and dates are reparsed from their text form, so text that does
               			// not parse, such as a date string in a format the current culture
               			// rejects, throws a FormatException.
               			model.id=int.Parse(dr["id"].ToString());
               }
                if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
                {
               			model.change_operator=dr["change_operator"].ToString();
               }
                if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
                {
               			model.change_time=DateTime.Parse(dr["change_time"].ToString());
                }
                if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
                {
               			model.create_operator=dr["create_operator"].ToString();
               }
                if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
                {
               			model.create_time=DateTime.Parse(dr["create_time"].ToString());
                }
                if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
                {
               			model.delete_operator=dr["delete_operator"].ToString();
               }
                if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
                {
               			model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
                }
                if(dr["status"]!=null && dr["status"].ToString()!="")
                {
               			model.status=int.Parse(dr["status"].ToString());
               }
               if(dr["SN_id"]!=null && dr["SN_id"].ToString()!="")
               {
               			model.SN_id=int.Parse(dr["SN_id"].ToString());
               }
               if(dr["CmdOperate_id"]!=null && dr["CmdOperate_id"].ToString()!="")
               {
               			model.CmdOperate_id=int.Parse(dr["CmdOperate_id"].ToString());
               }
                if(dr["CmdContent"]!=null && dr["CmdContent"].ToString()!="")
                {
               			model.CmdContent=dr["CmdContent"].ToString();
               }
                if(dr["CmdCommitTime"]!=null && dr["CmdCommitTime"].ToString()!="")
                {
               			model.CmdCommitTime=DateTime.Parse(dr["CmdCommitTime"].ToString());
                }
                if(dr["CmdTransTime"]!=null && dr["CmdTransTime"].ToString()!="")
                {
                    model.CmdTransTime = DateTime.Parse(dr["CmdTransTime"].ToString());
                }
                if(dr["CmdOverTime"]!=null && dr["CmdOverTime"].ToString()!="")
                {
                    model.CmdOverTime = DateTime.Parse(dr["CmdOverTime"].ToString());
                }
                if(dr["CmdReturn"]!=null && dr["CmdReturn"].ToString()!="")
                {
               			model.CmdReturn=int.Parse(dr["CmdReturn"].ToString());
               }
                if(dr["CmdReturnContent"]!=null && dr["CmdReturnContent"].ToString()!="")
                {
               			model.CmdReturnContent=dr["CmdReturnContent"].ToString();
               }
               if(dr["CmdImmediately"]!=null && dr["CmdImmediately"].ToString()!="")
               {
                    // True for "1" or "true" in any letter case, for example a boolean column's
                    // "True". Any other non-empty text, such as "0", gives false.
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
        /// 获取单个 DevCmds 实体
        /// </summary>
        public OBMEVAN.Data.Model.DevCmds GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(
                " id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" from devcmds ");
            // The integer id is joined into the SQL text; only the first returned row is
            // converted, and null is returned when there is none.
            strSql.Append(" where id=" + id + "");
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" FROM devcmds ");
            // Trim is called on strWhere directly, so null throws here; pass an empty string to
            // list every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        /// <summary>
        /// 初始化整个命令表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row in the table; the returned count is not used.
            strSql.Append("delete from devcmds");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 清除一个月以前的命令
        /// </summary>
        public void Clear()
        {
            StringBuilder strSql = new StringBuilder();
            // The cutoff is midnight at the start of the same day one month ago; AddMonths moves a
            // day past the end of the shorter month back to that month's last day.
            DateTime t = System.DateTime.Now.AddMonths(-1);
            // Month and day are not zero-padded, so the fifth of March is written with "-3-5". The
            // # delimiters around it mark a date literal in Access SQL.
            string ntime = t.Year.ToString() + "-" + t.Month.ToString() + "-" + t.Day.ToString() + " 00:00:00";
            // Only commands with status 1 and a commit time on or before the cutoff are removed;
            // other statuses stay no matter how old they are.
            strSql.Append("delete from devcmds where status=1 and CmdCommitTime<=#"+ntime+"# ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 获取总记录数(按条件)
        /// </summary>
        public long GetCount(string strWhere)
        {
            long result;
            // The fixed "1=1" lets an optional filter always be joined with "and" without checking
            // whether a where clause already exists.
            string cmdText = "Select Count(*) From devcmds where 1=1 ";
            if (strWhere != null && strWhere.Trim() != "")
            {
                cmdText = cmdText + " and " + strWhere;
            }

            DataTable dt = DbHelperOleDb.Query(cmdText).Tables[0];
            // If the count text does not parse, TryParse leaves result at 0 and 0 is returned.
            long.TryParse(dt.Rows[0][0].ToString(), out result);
            return result;
        }

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		/// <param name="pageSize">页大小</param>
		/// <param name="currentPage">页索引</param>
		/// <param name="strWhere">sql条件字符串</param>
		/// <returns></returns>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
        {
            // Page numbers of 0 or below are treated as page 1. As in GetList, a null strWhere
            // throws at the Trim call below.
            if (currentPage <= 1)
            {
                currentPage = 1;
            }
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            strSql2.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql2.Append(" FROM devcmds ");
            if (strWhere.Trim() != "")
            {
                strSql2.Append(" where " + strWhere);
            }
            // The inner query is ordered by id because the paging below picks page boundaries by
            // id value.
            strSql2.Append(" order by id ");

            if (currentPage <= 1)
            {
                // Page 1 is simply the first pageSize rows of the filtered, id-ordered list.
                strSql.AppendFormat("select top {0} * from  ", pageSize);
                strSql.Append("(");
                strSql.Append(strSql2.ToString());
                strSql.Append(") order by id ");
            }
            else
            {
                // For later pages, the first pageSize*(currentPage-1) rows are taken, the highest
                // id among them is found, and the next pageSize rows with a larger id are
                // returned. For example, with pageSize 10 and page 3, the first 20 rows are
                // scanned; if the highest id among them is 47, the rows after id 47 are returned.
                // The filtered query appears twice so both parts see the same filter.
                strSql.AppendFormat(" select top {0} * from (select M.* from ({1}) as M order by M.id ) where id >(select top 1 id  from (select top {2} * from (select M.* from ({3}) as M order by M.id )) order by  id desc)", pageSize, strSql2.ToString(), pageSize * (currentPage - 1), strSql2.ToString());
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数---业务
        /// </summary>
        public int GetRecordsCount(string filter)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(id) as CountNum from DevCmds");
            // Only a null or empty filter omits the where clause; any other text is appended as
            // given.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            int CountNum;
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    // The count is read through the CountNum alias set in the select. Text that
                    // does not parse returns 0, and any exception while reading is swallowed so
                    // that the method falls through to 0.
                    bool b = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out CountNum);
                    if (b)
                    {
                        return CountNum;
                    }

                    return 0;
                }
                catch
                {
                }
            }

            return 0;
        }

        #endregion  成员方法
    }
}
