/*
 * Reads and writes rows of the acc_reader table and maps each one to an AccReader model holding
 * door_id, reader_no, reader_name, reader_state and the id key. Single-row operations send
 * parameterized OleDb SQL through DbHelperOleDb. The list overload of Add appends rows through one
 * ADODB recordset inside a transaction that commits after the last row. GetModel builds its result
 * with DataConvert, and the comma-separated deletes by id or door go through ToIdList, which
 * normalizes each entry to a whole number before it is placed in the SQL.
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
	/// 数据访问类:AccReader
	/// </summary>
	public class AccReaderDal:IDAL.IAccReader
	{
		public int GetMaxId()
		{
			return OBMEVAN.Data.DBUtility.DbHelperOleDb.GetMaxID("id", "acc_reader"); 
		}

		public bool Exists(int ID)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select count(1) from acc_reader");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// Inserts one reader without an id, so the table assigns the key. The parameter array
		/// follows the placeholder order, because OleDb binds by position and not by name.
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.AccReader model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_reader([door_id],[reader_no],[reader_name],[reader_state])");
			strSql.Append(" values (@p_door_id,@p_reader_no,@p_reader_name,@p_reader_state)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_no", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_reader_state", OleDbType.Integer,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.ReaderNo;
			parameters[2].Value = model.ReaderName;
			parameters[3].Value = model.ReaderState;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Adds every model through one table recordset and commits once after the loop. If any row
        /// fails, the exception skips the commit and propagates, and the finally block disposes the
        /// helper either way. The return value is the number of rows written, and 0 for an empty
        /// list.
        /// </summary>
        public int Add(System.Collections.Generic.List<OBMEVAN.Data.Model.AccReader> lstModel)
        {
            int ret = 0;
            ADODB.Recordset objRs;

            ADODB._Recordset _Rs;
            object objNull = Type.Missing;

            DBUtility.DbHelperADODB objDb = new DBUtility.DbHelperADODB();

            try
            {
                objDb.Open();

                objDb.BeginTransaction();

                objRs = objDb.GetRecordSet("acc_reader", ADODB.CommandTypeEnum.adCmdTable);

                _Rs = objRs;


                for (int i = 0; i < lstModel.Count; i++)
                {
                    _Rs.AddNew(objNull, objNull);
                    _Rs.Fields["door_id"].Value = lstModel[i].DoorId;
                    // Fields are set by column name, so their order here does not have to match
                    // the single-row insert.
                    _Rs.Fields["reader_name"].Value = lstModel[i].ReaderName;
                    _Rs.Fields["reader_no"].Value = lstModel[i].ReaderNo;
                    _Rs.Fields["reader_state"].Value = lstModel[i].ReaderState;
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

		public bool Update(OBMEVAN.Data.Model.AccReader model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [acc_reader] set ");
			strSql.Append("[door_id]=@p_door_id,");
			strSql.Append("[reader_no]=@p_reader_no,");
			strSql.Append("[reader_name]=@p_reader_name,");
			strSql.Append("[reader_state]=@p_reader_state ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_no", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_reader_state", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.BigInt,8)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.ReaderNo;
			parameters[2].Value = model.ReaderName;
			parameters[3].Value = model.ReaderState;
			parameters[4].Value = model.Id;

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
		/// Deletes the row with this ID and returns true only when a row was removed.
		/// </summary>
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_reader ");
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
		/// IDlist such as "4,9" is normalized by ToIdList into "where ID in (4,9)". An entry that
		/// is not a number throws before the delete runs.
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_reader ");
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
        /// Deletes every reader whose door_id is in the list, which clears all readers of those
        /// doors in one statement.
        /// </summary>
        public bool DeleteByDoorIdList(string strIDs)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_reader ");
            strSql.Append(" where [door_id] in (" + ToIdList(strIDs) + ")");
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
        /// An empty column text, as produced by DBNull, leaves the matching property at its
        /// default. The numeric columns go through int.Parse, so id values beyond int range throw
        /// before they are widened to long.
        /// </summary>
        public OBMEVAN.Data.Model.AccReader DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccReader model=new OBMEVAN.Data.Model.AccReader();
			if (dr["id"] != null && dr["id"].ToString() != "")
			{
				model.Id=(long)(int.Parse(dr["id"].ToString()));
			}
			if (dr["door_id"] != null && dr["door_id"].ToString() != "")
			{
				model.DoorId=int.Parse(dr["door_id"].ToString());
			}
			if (dr["reader_no"] != null && dr["reader_no"].ToString() != "")
			{
				model.ReaderNo=int.Parse(dr["reader_no"].ToString());
			}
			if (dr["reader_name"] != null && dr["reader_name"].ToString() != "")
			{
				model.ReaderName=dr["reader_name"].ToString();
			}
			if (dr["reader_state"] != null && dr["reader_state"].ToString() != "")
			{
				// The integer state is cast to AccReaderState as is, without a check against the
				// enum's defined members.
				model.ReaderState=(OBMEVAN.Data.Model.AccReader.AccReaderState)(int.Parse(dr["reader_state"].ToString()));
			}
			return model;
		}


		/// <summary>
		/// Puts the integer ID straight into the SQL text and converts the first row only. It
		/// returns null when there is no DataSet, table or row.
		/// </summary>
		public OBMEVAN.Data.Model.AccReader GetModel(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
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
			strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
			// The filter is appended unchanged after "where". A blank filter returns all rows, and
			// a null one throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化门禁读卡器参数
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no where clause, so every row goes, and the affected-row count is not used.
            strSql.Append("delete from acc_reader");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// For example, "1, 02,3" becomes "1,2,3". Empty or non-numeric parts throw
        /// FormatException, and values outside long throw OverflowException.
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
