/*
 * Reads and writes rows of the acc_auxiliary table and maps each one to an AccAuxiliary model
 * holding device_id, aux_no, printer_number, aux_name, aux_state and the id key. Single-row
 * inserts, updates, deletes and the existence check build parameterized OleDb SQL and pass it to
 * DbHelperOleDb. The list overload of Add instead writes through an ADODB recordset inside one
 * transaction. GetModel and GetList return query results, and GetModel turns its first row into a
 * model through DataConvert. The two list deletes pass their comma-separated input through
 * ToIdList, which re-formats each entry as a whole number before it goes into the SQL text.
 */
using OBMEVAN.Data.Model;
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccAuxiliary
	/// </summary>
	public class AccAuxiliaryDal:IDAL.IAccAuxiliary
	{
		public int GetMaxId()
		{
			return OBMEVAN.Data.DBUtility.DbHelperOleDb.GetMaxID("id", "acc_auxiliary"); 
		}

		public bool Exists(int ID)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(1) from acc_auxiliary");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// Inserts one row without an id column, so the key is left to the table, and returns the
		/// count that ExecuteSql reports. OleDb binds parameters by position, so the array order
		/// must match the placeholder order in the values list whenever a column is added or moved.
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_auxiliary([device_id],[aux_no],[printer_number],[aux_name],[aux_state])");
			strSql.Append(" values (@p_device_id,@p_aux_no,@p_printer_number,@p_aux_name,@p_aux_state)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_no", OleDbType.Integer,4),
					new OleDbParameter("@p_printer_number", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_state", OleDbType.Integer,4)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Appends each model in lstModel through one recordset opened on the whole table, and
        /// commits only after the loop ends. If AddNew, a field assignment or Update throws,
        /// CommitTransaction is skipped, the exception propagates, and the finally block still
        /// disposes the helper. An empty list opens and commits a transaction with no rows and
        /// returns 0.
        /// </summary>
        public int Add(System.Collections.Generic.List<OBMEVAN.Data.Model.AccAuxiliary> lstModel)
        {
            int ret = 0;
            ADODB.Recordset objRs;

            ADODB._Recordset _Rs;
            // Type.Missing fills the optional COM arguments of AddNew and Update, so each call
            // uses its defaults and fields are set one by one afterwards.
            object objNull = Type.Missing;

            DBUtility.DbHelperADODB objDb = new DBUtility.DbHelperADODB();

            try
            {
                objDb.Open();

                objDb.BeginTransaction();

                objRs = objDb.GetRecordSet("acc_auxiliary", ADODB.CommandTypeEnum.adCmdTable);
            
                _Rs = objRs;


                for (int i = 0; i < lstModel.Count; i++)
                {
                    _Rs.AddNew(objNull, objNull);
                    _Rs.Fields["device_id"].Value = lstModel[i].DeviceId;
                    _Rs.Fields["aux_no"].Value = lstModel[i].AuxNo;
                    _Rs.Fields["printer_number"].Value = lstModel[i].PrinterNumber;
                    _Rs.Fields["aux_name"].Value = lstModel[i].AuxName;
                    _Rs.Fields["aux_state"].Value = lstModel[i].AuxState;
                    // Update writes the pending row before the next AddNew starts another; ret
                    // counts the rows written and is returned only when the whole loop commits.
                    _Rs.Update(objNull, objNull);
                    ret++;
                }

                objDb.CommitTransaction();
            }
            finally
            {
                objDb.Dispose();
            }

            return ret;
        }

		public bool Update(OBMEVAN.Data.Model.AccAuxiliary model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [acc_auxiliary] set ");
			strSql.Append("[device_id]=@p_device_id,");
			strSql.Append("[aux_no]=@p_aux_no,");
			strSql.Append("[printer_number]=@p_printer_number,");
			strSql.Append("[aux_name]=@p_aux_name,");
			strSql.Append("[aux_state]=@p_aux_state ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_no", OleDbType.Integer,4),
					new OleDbParameter("@p_printer_number", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_state", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.BigInt,8)};
			parameters[0].Value = model.DeviceId;
			parameters[1].Value = model.AuxNo;
			parameters[2].Value = model.PrinterNumber;
			parameters[3].Value = model.AuxName;
			parameters[4].Value = model.AuxState;
			parameters[5].Value = model.Id;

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
		/// Removes the row with this ID and returns false when no row matched.
		/// </summary>
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_auxiliary ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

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
		/// Deletes every row whose ID appears in IDlist; for example, "3, 7,12" becomes "where ID
		/// in (3,7,12)". An entry that is not a whole number makes ToIdList throw before any SQL
		/// runs.
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_auxiliary ");
			strSql.Append(" where ID in ("+ToIdList(IDlist) + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
        /// Works like DeleteList but matches device_id, so it removes every auxiliary row of each
        /// listed device.
        /// </summary>
        public bool DeleteByMachineIdList(string strIDs)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            strSql.Append(" where [device_id] in (" + ToIdList(strIDs) + ")");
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
		/// Builds a model from a row carrying the columns that GetModel and GetList select. A
		/// column whose text is empty, which is what DBNull gives, leaves that property at its
		/// default. Numbers are re-parsed from their text with int.Parse, so a value outside the
		/// int range throws.
		/// </summary>
		public OBMEVAN.Data.Model.AccAuxiliary DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccAuxiliary model=new OBMEVAN.Data.Model.AccAuxiliary();
			if (dr["id"] != null && dr["id"].ToString() != "")
			{
                model.Id = (long)(int.Parse(dr["id"].ToString()));
			}
			if (dr["device_id"] != null && dr["device_id"].ToString() != "")
			{
				model.DeviceId=int.Parse(dr["device_id"].ToString());
			}
			if (dr["aux_no"] != null && dr["aux_no"].ToString() != "")
			{
				model.AuxNo=int.Parse(dr["aux_no"].ToString());
			}
			if (dr["printer_number"] != null && dr["printer_number"].ToString() != "")
			{
				model.PrinterNumber=dr["printer_number"].ToString();
			}
			if (dr["aux_name"] != null && dr["aux_name"].ToString() != "")
			{
				model.AuxName=dr["aux_name"].ToString();
			}
			if (dr["aux_state"] != null && dr["aux_state"].ToString() != "")
			{
				// The stored integer is cast to AccAuxiliaryState without a check that it is a
				// defined member.
				model.AuxState=(OBMEVAN.Data.Model.AccAuxiliary.AccAuxiliaryState)(int.Parse(dr["aux_state"].ToString()));
			}
			return model;
		}


		/// <summary>
		/// The integer ID is appended to the SQL text. The method returns null when the query
		/// yields no DataSet, no table or no row, and otherwise converts only the first row.
		/// </summary>
		public OBMEVAN.Data.Model.AccAuxiliary GetModel(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			strSql.Append((" where ID="+ ID)+"");
			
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

		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
			// strWhere is appended unchanged after "where". A blank string selects every row, and
			// a null one throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// Deletes every row of acc_auxiliary and ignores the affected-row count.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Delete From acc_auxiliary");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// Splits on commas, trims each part, parses it as a long in the invariant culture and
        /// writes it back, so " 5,06" becomes "5,6". An empty part or a non-number throws
        /// FormatException, and a value out of long range throws OverflowException.
        /// </summary>
        private static string ToIdList(string strIDs)
        {
            string[] parts = strIDs.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
	} // end
}
