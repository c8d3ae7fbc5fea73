/*
 * Reads and writes acc_reader rows, each a numbered, named reader with a state, attached to a
 * door_id. Single-row writes and deletes go through DbHelperSQL with typed parameters. The list
 * overload of Add inserts many readers through an ADODB recordset inside one transaction.
 * Comma-separated id strings become numbered Int parameters through BuildIdParameters for
 * DeleteList and DeleteByDoorIdList. DataConvert maps rows from GetModel and GetList into
 * AccReader models, casting reader_state to its enum.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
using ADODB;
//Please add references
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccReaderDal
	/// </summary>
    public class AccReaderDal : IAccReader
	{
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID("id", "acc_reader"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			// Count query; the bool from DbHelperSQL.Exists on it is returned unchanged.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_reader");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccReader model)
		{
			// Only door_id, reader_no, reader_name and reader_state are inserted; id is not
			// supplied, and the ExecuteSql result is returned instead of the new id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_reader(");
			strSql.Append("[door_id],[reader_no],[reader_name],[reader_state])");
			strSql.Append(" values (");
			strSql.Append("@p_door_id,@p_reader_no,@p_reader_name,@p_reader_state)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_door_id", SqlDbType.Int,4),
					new SqlParameter("@p_reader_no", SqlDbType.Int,4),
					new SqlParameter("@p_reader_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_reader_state", SqlDbType.Int,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.ReaderNo;
			parameters[2].Value = model.ReaderName;
			// ReaderState is the model's enum, bound here through an Int parameter; DataConvert
			// casts it back on read.
			parameters[3].Value = model.ReaderState;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 批量增加记录
        /// </summary>
        /// <param name="lstModel"></param>
        /// <returns></returns>
        public int Add(List<OBMEVAN.Data.Model.AccReader> lstModel)
        {
            // Incremented once per added row, so on success it equals lstModel.Count; an empty
            // list still opens, begins and commits the transaction and returns 0.
            int total = 0;
            Recordset rs;
            DbHelperADODB dbhelper = new DbHelperADODB();
            try
            {
                dbhelper.Open();
                dbhelper.BeginTransaction();

                // Opens the acc_reader table as a recordset; each AddNew, field assignments and
                // Update sequence below writes one new row inside the open transaction.
                rs = dbhelper.GetRecordSet("acc_reader", CommandTypeEnum.adCmdTable);
                for (int i = 0; i < lstModel.Count; i++)
                {
                    rs.AddNew(Type.Missing, Type.Missing);
                    rs.Fields["door_id"].Value   = lstModel[i].DoorId;
                    rs.Fields["reader_name"].Value = lstModel[i].ReaderName;
                    rs.Fields["reader_no"].Value = lstModel[i].ReaderNo;
                    rs.Fields["reader_state"].Value = lstModel[i].ReaderState;
                    rs.Update(Type.Missing, Type.Missing);
                    total += 1;
                }
                // The commit is reached only when every row was added; an exception in the loop
                // skips it and goes straight to Dispose, which leaves the outcome of the open
                // transaction to DbHelperADODB.
                dbhelper.CommitTransaction();
            }
            finally
            {
                // Runs whether or not the work succeeded, so the helper is released even when Open
                // or a field write throws.
                dbhelper.Dispose();
            }
            return total;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccReader model)
		{
			// Overwrites all four data columns from the model and selects the row by ID, which is
			// bound as BigInt here while the other methods bind it as Int.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [acc_reader] set ");
			strSql.Append("[door_id]=@p_door_id,");
			strSql.Append("[reader_no]=@p_reader_no,");
			strSql.Append("[reader_name]=@p_reader_name,");
			strSql.Append("[reader_state]=@p_reader_state ");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_door_id", SqlDbType.Int,4),
					new SqlParameter("@p_reader_no", SqlDbType.Int,4),
					new SqlParameter("@p_reader_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_reader_state", SqlDbType.Int,4),
					new SqlParameter("@p_ID", SqlDbType.BigInt,8)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.ReaderNo;
			parameters[2].Value = model.ReaderName;
			parameters[3].Value = model.ReaderState;
			parameters[4].Value = model.Id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// Returns true only when a row with that ID existed.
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
			strSql.Append("delete from acc_reader ");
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
			StringBuilder strSql=new StringBuilder();
			List<SqlParameter> parameters = new List<SqlParameter>();
			strSql.Append("delete from acc_reader ");
			// Uses the same numbered-parameter expansion, so for example "5,6" gives "ID in
			// (@p_ID0,@p_ID1)".
			strSql.Append(" where ID in ("+BuildIdParameters(IDlist, "@p_ID", parameters) + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters.ToArray());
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
        /// 删除读头：根据门ID,即房门读头
        /// </summary>
        /// <param name="strIDs"></param>
        /// <returns></returns>
        public bool DeleteByDoorIdList(string strIDs)
        {
            // Matches on door_id, so every reader of each listed door is removed; false means none
            // of those doors had a reader.
            StringBuilder strSql = new StringBuilder();
            List<SqlParameter> parameters = new List<SqlParameter>();
            strSql.Append("delete from acc_reader ");
            strSql.Append(" where [door_id] in (" + BuildIdParameters(strIDs, "@p_door_id", parameters) + ")");

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters.ToArray());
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
        /// Same behavior as the helper in AccMorecardsetDal: one Int parameter per comma-separated
        /// item, named prefix plus index. Empty, non-numeric or out-of-range items throw before the
        /// SQL runs.
        /// </summary>
        private static string BuildIdParameters(string idList, string prefix, List<SqlParameter> parameters)
        {
            string[] items = idList.Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = prefix + i;
                SqlParameter p = new SqlParameter(names[i], SqlDbType.Int, 4);
                p.Value = int.Parse(items[i].Trim());
                parameters.Add(p);
            }
            return string.Join(",", names);
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Data.Model.AccReader DataConvert(DataRow dr)
        {
            // Each column is copied only when not null or empty; DBNull gives "", so those fields
            // keep their defaults. All five columns must be present in the row.
            Data.Model.AccReader model = new Data.Model.AccReader();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.Id = int.Parse(dr["id"].ToString());
            }
            if (dr["door_id"] != null && dr["door_id"].ToString() != "")
            {
                model.DoorId = int.Parse(dr["door_id"].ToString());
            }
            if (dr["reader_no"] != null && dr["reader_no"].ToString() != "")
            {
                model.ReaderNo = int.Parse(dr["reader_no"].ToString());
            }
            if (dr["reader_name"] != null && dr["reader_name"].ToString() != "")
            {
                model.ReaderName = dr["reader_name"].ToString();
            }

            if (dr["reader_state"] != null && dr["reader_state"].ToString() != "")
            {
                // The integer is cast to AccReaderState without checking it against the enum's
                // defined members, so an unknown number is kept as is.
                model.ReaderState = (OBMEVAN.Data.Model.AccReader.AccReaderState)int.Parse(dr["reader_state"].ToString());
            }
            return model;
               
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Data.Model.AccReader GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
			// ID is an int, so only a number enters the query text; only the first returned row is
			// converted.
			strSql.Append(" where ID="+ID+"" );
			DataSet ds= DbHelperSQL.Query(strSql.ToString());
            // A null DataSet, no table or no row all return null.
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
			strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
			// A blank strWhere lists every reader; other text is appended after "where" as a full
			// condition. A null strWhere throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化表记录
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row with delete, unlike the truncate used in
            // AccMorecardsetDal.InitTable.
            strSql.Append("delete from acc_reader");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

		#endregion  BasicMethod
	}
}
