/*
 * Stores AccAuxiliary models in the acc_auxiliary table, mostly through parameterised DbHelperSQL
 * commands, with DataConvert turning result rows back into models for GetModel. The list overload
 * of Add takes a different route: inside a DbHelperADODB transaction it opens an ADODB recordset
 * on the table and appends one record per model. Both id-list deletes run their input through
 * SafeIdList and return false without a query when no numeric id remains. The class holds no
 * fields, so calls share nothing but the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using ADODB;

namespace OBMEVAN.Data.SqlDbDAL
{
	public class AccAuxiliaryDal : IAccAuxiliary
	{
        #region  BasicMethod

		/// <summary>
		/// 获取最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes acc_auxiliary's id column to DbHelperSQL.GetMaxID and returns the result as is.
		return DbHelperSQL.GetMaxID("id", "acc_auxiliary"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_auxiliary");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			// id is left out of the column list, so model.Id is not written. The bracketed column
			// names pair with the @p_ values by position.
			strSql.Append("insert into acc_auxiliary([device_id],[aux_no],[printer_number],[aux_name],[aux_state])");
			strSql.Append(" values (@p_device_id,@p_aux_no,@p_printer_number,@p_aux_name,@p_aux_state)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_aux_no", SqlDbType.Int,4),
					new SqlParameter("@p_printer_number", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_state", SqlDbType.Int,4)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;

			// Returns the ExecuteSql result, which Update and the deletes read as an affected-row
			// count.
			return  DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


        /// <summary>
        /// Saves every model in the list as a new row within one ADODB transaction and returns how
        /// many were added, which equals lstModel.Count once the commit is reached. An empty list
        /// still opens, begins and commits a transaction and returns 0. If any row throws, the
        /// commit is skipped, Dispose in finally still runs, and the exception propagates instead
        /// of a count being returned.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.AccAuxiliary> lstModel)
        {
            int result = 0;
            ADODB.Recordset reord;
            DbHelperADODB dnHelper = new DbHelperADODB();

            try
            {
                dnHelper.Open();
                dnHelper.BeginTransaction();

                // adCmdTable makes the helper treat the name as a table, so the recordset covers
                // acc_auxiliary directly and AddNew appends rows to it.
                reord = dnHelper.GetRecordSet("acc_auxiliary", CommandTypeEnum.adCmdTable);
                for (int i = 0; i < lstModel.Count; i++)
                {
                    // AddNew with Type.Missing for both arguments starts an empty record. Its
                    // fields are then set by name, and Update saves it before the next iteration
                    // starts another record.
                    reord.AddNew(Type.Missing, Type.Missing);
                    reord.Fields["device_id"].Value = lstModel[i].DeviceId;
                    reord.Fields["aux_no"].Value = lstModel[i].AuxNo;
                    reord.Fields["printer_number"].Value = lstModel[i].PrinterNumber;
                    reord.Fields["aux_name"].Value = lstModel[i].AuxName;
                    reord.Fields["aux_state"].Value = lstModel[i].AuxState;
                    reord.Update(Type.Missing, Type.Missing);
                    result++;
                }

                // On success Dispose is called only after the commit, so closing does not end the
                // transaction before it is committed.
                dnHelper.CommitTransaction();
            }
            finally
            {
                dnHelper.Dispose();
            }

            return result;
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [acc_auxiliary] set ");
			strSql.Append("[device_id]=@p_device_id,");
			strSql.Append("[aux_no]=@p_aux_no,");
			strSql.Append("[printer_number]=@p_printer_number,");
			strSql.Append("[aux_name]=@p_aux_name,");
			strSql.Append("[aux_state]=@p_aux_state ");
			// Matches on ID only and overwrites every other column; an unknown Id changes nothing
			// and returns false.
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_aux_no", SqlDbType.Int,4),
					new SqlParameter("@p_printer_number", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_aux_state", SqlDbType.Int,4),
					new SqlParameter("@p_ID", SqlDbType.BigInt,8)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;
			parameters[5].Value = model.Id;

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
			strSql.Append("delete from acc_auxiliary ");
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
			// Only the numeric list rebuilt by SafeIdList reaches the SQL; if that list is empty,
			// the method returns false without running a query.
			string ids = SafeIdList(IDlist);
			if (ids == "")
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_auxiliary ");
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
        /// 根据设备ID删除辅助数据
        /// </summary>
        public bool DeleteByMachineIdList(string strIDs)
        {
            // Filters like DeleteList but matches against device_id, so every auxiliary row of
            // each listed device is removed. For example, "4,9" deletes all rows whose device_id
            // is 4 or 9.
            string ids = SafeIdList(strIDs);
            if (ids == "")
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            strSql.Append(" where [device_id] in (" + ids + ")");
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
        /// Keeps each comma-separated piece that parses as a long after trimming spaces and single
        /// quotes. For example, "'5', a ,6" becomes "5,6", while null or all-invalid input becomes
        /// "".
        /// </summary>
        private static string SafeIdList(string idlist)
        {
            StringBuilder ids = new StringBuilder();
            foreach (string part in (idlist ?? "").Split(','))
            {
                long value;
                if (long.TryParse(part.Trim().Trim('\''), out value))
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(value);
                }
            }
            return ids.ToString();
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.AccAuxiliary DataConvert(DataRow dr)
        {
            // Null or empty-string values, including DBNull, leave the model default. All six
            // columns must be present in the row, and both selects below provide them.
            OBMEVAN.Data.Model.AccAuxiliary model = new OBMEVAN.Data.Model.AccAuxiliary();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.Id = int.Parse(dr["id"].ToString());
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.DeviceId = int.Parse(dr["device_id"].ToString());
            }
            if (dr["aux_no"] != null && dr["aux_no"].ToString() != "")
            {
                model.AuxNo = int.Parse(dr["aux_no"].ToString());
            }
            if (dr["printer_number"] != null && dr["printer_number"].ToString() != "")
            {
                model.PrinterNumber = dr["printer_number"].ToString();
            }
            if (dr["aux_name"] != null && dr["aux_name"].ToString() != "")
            {
                model.AuxName = dr["aux_name"].ToString();
            }
            if (dr["aux_state"] != null && dr["aux_state"].ToString() != "")
            {
                // aux_state is parsed as an int and cast to AccAuxiliaryState. The cast does not
                // check that the value names a member, so a stored 7 becomes (AccAuxiliaryState)7
                // whether or not such a member exists.
                model.AuxState = (OBMEVAN.Data.Model.AccAuxiliary.AccAuxiliaryState)(int.Parse(dr["aux_state"].ToString()));
            }
            return model;
        }
        /// <summary>
        /// Selects by ID with the int written into the SQL text, then returns the first row
        /// converted by DataConvert, or null when nothing comes back.
        /// </summary>
        public OBMEVAN.Data.Model.AccAuxiliary GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			strSql.Append(" where ID="+ID+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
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
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			// strWhere is inserted verbatim after WHERE; a blank string returns all rows, and null
			// throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 初始化表，只清空数据，不改变主键
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // DELETE with no WHERE removes every row, and DELETE does not reset the column's
            // identity seed if it has one.
            strSql.Append("delete from acc_auxiliary");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
