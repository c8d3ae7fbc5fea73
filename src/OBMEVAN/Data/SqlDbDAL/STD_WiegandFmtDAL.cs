/*
 * Reads and writes rows of the STD_WiegandFmt table by building SQL text and handing it to
 * DbHelperSQL to run. Each row is keyed by id and tied to a DoorId. Add, Update, Delete and
 * DeleteList send typed SqlParameters. GetModel runs a select and maps its first row through
 * DataConvert, while GetList returns the raw DataSet. ExistsDoorId lets a caller check whether a
 * door already has a row before calling Add, since Add makes no such check itself. The class keeps
 * no state between calls, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//请先添加引用
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:STD_WiegandFmt
	/// </summary>
	public class STD_WiegandFmtDAL:ISTD_WiegandFmt
	{
		public int GetMaxId()
		{
			// Delegates to DbHelperSQL.GetMaxID with the id column and the table name; nothing
			// here reserves the returned value for a later Add.
			return DbHelperSQL.GetMaxID("id", "STD_WiegandFmt"); 
		}
        /// <summary>
        /// 验证id是否存在
        /// </summary>
		public bool Exists(int id)
		{
			// Parameterized lookup by primary key; the count(1) result goes to DbHelperSQL.Exists,
			// which decides the boolean.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from STD_WiegandFmt");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 验证门是否已经有格式
        /// </summary>
        public bool ExistsDoorId(int DoorId)
        {
            // Matches on DoorId rather than id, so it asks whether any row at all is linked to
            // that door, however many there are.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from STD_WiegandFmt");
            strSql.Append(" where DoorId=@p_DoorId");
            SqlParameter[] parameters = {
					new SqlParameter("@p_DoorId", SqlDbType.Int)			};
            parameters[0].Value = DoorId;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
		 
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			// The id column is left out of the insert list, so the database must supply it; the
			// statement does not read back the new id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into STD_WiegandFmt(");
			strSql.Append("DoorId,OutWiegandFmt,OutFailureId,OutAreaCode,OutPulseWidth,OutPulseInterval,OutContent,InWiegandFmt,InBitCount,InPulseWidth,InPulseInterval,InContent) ");
			strSql.Append(" values (");
			strSql.Append("@DoorId,@OutWiegandFmt,@OutFailureId,@OutAreaCode,@OutPulseWidth,@OutPulseInterval,@OutContent,@InWiegandFmt,@InBitCount,@InPulseWidth,@InPulseInterval,@InContent)");
			// Values are assigned by array index below, so this order must match those
			// assignments; a new column has to go here, in the column list and in the value list,
			// all at the same position.
			SqlParameter[] parameters = {
					new SqlParameter("@DoorId", SqlDbType.Int,4),
					new SqlParameter("@OutWiegandFmt", SqlDbType.NVarChar,100),
					new SqlParameter("@OutFailureId", SqlDbType.Int,4),
					new SqlParameter("@OutAreaCode", SqlDbType.Int,4),
					new SqlParameter("@OutPulseWidth", SqlDbType.Int,4),
					new SqlParameter("@OutPulseInterval", SqlDbType.Int,4),
					new SqlParameter("@OutContent", SqlDbType.Int,4),
					new SqlParameter("@InWiegandFmt", SqlDbType.NVarChar,100),
					new SqlParameter("@InBitCount", SqlDbType.Int,4),
					new SqlParameter("@InPulseWidth", SqlDbType.Int,4),
					new SqlParameter("@InPulseInterval", SqlDbType.Int,4),
					new SqlParameter("@InContent", SqlDbType.Int,4)
};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;
			// The insert selects nothing back, so the returned int is ExecuteSql's result, the
			// same value Update compares against zero as a row count.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			// Every column except id is overwritten with whatever the model holds, so a caller
			// should load the full row first, for example with GetModel, and then change only what
			// it needs.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update STD_WiegandFmt set ");
			strSql.Append("[DoorId] = @DoorId");
			strSql.Append(",[OutWiegandFmt] = @OutWiegandFmt");
			strSql.Append(",[OutFailureId] = @OutFailureId");
			strSql.Append(",[OutAreaCode] = @OutAreaCode");
			strSql.Append(",[OutPulseWidth] = @OutPulseWidth");
			strSql.Append(",[OutPulseInterval] = @OutPulseInterval");
			strSql.Append(",[OutContent] = @OutContent");
			strSql.Append(",[InWiegandFmt] = @InWiegandFmt");
			strSql.Append(",[InBitCount] = @InBitCount");
			strSql.Append(",[InPulseWidth] = @InPulseWidth");
			strSql.Append(",[InPulseInterval] = @InPulseInterval");
			strSql.Append(",[InContent] = @InContent");
			
			strSql.Append(" WHERE id=@id");
			// @id comes last, matching parameters[12] below; the where clause uses it to pick the
			// single row to overwrite.
			SqlParameter[] parameters = {
					new SqlParameter("@DoorId", SqlDbType.Int,4),
					new SqlParameter("@OutWiegandFmt", SqlDbType.NVarChar,100),
					new SqlParameter("@OutFailureId", SqlDbType.Int,4),
					new SqlParameter("@OutAreaCode", SqlDbType.Int,4),
					new SqlParameter("@OutPulseWidth", SqlDbType.Int,4),
					new SqlParameter("@OutPulseInterval", SqlDbType.Int,4),
					new SqlParameter("@OutContent", SqlDbType.Int,4),
					new SqlParameter("@InWiegandFmt", SqlDbType.NVarChar,100),
					new SqlParameter("@InBitCount", SqlDbType.Int,4),
					new SqlParameter("@InPulseWidth", SqlDbType.Int,4),
					new SqlParameter("@InPulseInterval", SqlDbType.Int,4),
					new SqlParameter("@InContent", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;
			parameters[12].Value = model.Id;
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// An id that matches no row gives zero affected rows, so false means nothing was
			// updated.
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
        /// 根据id删除一条记录
        /// </summary>
		public bool Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from STD_WiegandFmt ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;	
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// False when no row has that id.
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
        /// 批量通过id删除数据
        /// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from STD_WiegandFmt ");
			// Builds one named parameter per entry. For example, "3, 7" becomes where id in
			// (@p_id0,@p_id1) with the values 3 and 7; Trim allows spaces after the commas.
			string[] ids = idlist.Split(',');
			SqlParameter[] parameters = new SqlParameter[ids.Length];
			StringBuilder names = new StringBuilder();
			for (int i = 0; i < ids.Length; i++)
			{
				if (i > 0)
				{
					names.Append(",");
				}
				names.Append("@p_id" + i);
				parameters[i] = new SqlParameter("@p_id" + i, SqlDbType.Int, 4);
				// An empty or non-numeric entry, including the single empty entry produced by an
				// empty idlist or a trailing comma, makes int.Parse throw before any SQL runs.
				parameters[i].Value = int.Parse(ids[i].Trim());
			}
			strSql.Append(" where id in (" + names.ToString() + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one listed id was deleted; ids that match nothing are ignored.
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
		public OBMEVAN.Data.Model.STD_WiegandFmt DataConvert(DataRow dr)
		{
			// Each column is copied only when it is present and non-empty. A database NULL arrives
			// as DBNull, whose ToString is empty, so that property keeps the model's default. A
			// column name missing from the row makes the DataRow indexer throw, so the row must
			// carry every column read here.
			OBMEVAN.Data.Model.STD_WiegandFmt model=new OBMEVAN.Data.Model.STD_WiegandFmt();
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				
				model.Id=int.Parse(dr["id"].ToString());
				
			}
			if (dr["DoorId"]!=null && dr["DoorId"].ToString()!="")
			{
				
				model.DoorId=int.Parse(dr["DoorId"].ToString());
				
			}
			if (dr["OutWiegandFmt"]!=null && dr["OutWiegandFmt"].ToString()!="")
			{
				model.OutWiegandFmt=dr["OutWiegandFmt"].ToString();
			}
			if (dr["OutFailureId"]!=null && dr["OutFailureId"].ToString()!="")
			{
				
				model.OutFailureId=int.Parse(dr["OutFailureId"].ToString());
				
			}
			if (dr["OutAreaCode"]!=null && dr["OutAreaCode"].ToString()!="")
			{
				
				model.OutAreaCode=int.Parse(dr["OutAreaCode"].ToString());
				
			}
			if (dr["OutPulseWidth"]!=null && dr["OutPulseWidth"].ToString()!="")
			{
				
				model.OutPulseWidth=int.Parse(dr["OutPulseWidth"].ToString());
				
			}
			if (dr["OutPulseInterval"]!=null && dr["OutPulseInterval"].ToString()!="")
			{
				
				model.OutPulseInterval=int.Parse(dr["OutPulseInterval"].ToString());
				
			}
			if (dr["OutContent"]!=null && dr["OutContent"].ToString()!="")
			{
				
				model.OutContent=int.Parse(dr["OutContent"].ToString());
				
			}
			if (dr["InWiegandFmt"]!=null && dr["InWiegandFmt"].ToString()!="")
			{
				model.InWiegandFmt=dr["InWiegandFmt"].ToString();
			}
			if (dr["InBitCount"]!=null && dr["InBitCount"].ToString()!="")
			{
				
				model.InBitCount=int.Parse(dr["InBitCount"].ToString());
				
			}
			if (dr["InPulseWidth"]!=null && dr["InPulseWidth"].ToString()!="")
			{
				
				model.InPulseWidth=int.Parse(dr["InPulseWidth"].ToString());
				
			}
			if (dr["InPulseInterval"]!=null && dr["InPulseInterval"].ToString()!="")
			{
				
				model.InPulseInterval=int.Parse(dr["InPulseInterval"].ToString());
				
			}
			if (dr["InContent"]!=null && dr["InContent"].ToString()!="")
			{
				
				model.InContent=int.Parse(dr["InContent"].ToString());
				
			}
			return model;
		}
        /// <summary>
        /// 通过id得到一个对象实体
        /// </summary>
		public OBMEVAN.Data.Model.STD_WiegandFmt GetModel(int id)
		{
			// The id is an int, so appending it directly yields a well-formed literal such as
			// where id=5.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" from STD_WiegandFmt ");
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			// Returns null when the query yields no table or no row; only the first row is
			// converted.
			if(ds!=null){
				if(ds.Tables.Count>0){
					if(ds.Tables[0].Rows.Count>0){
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
			// strWhere is placed as SQL text after where. Pass an empty or blank string to get all
			// rows, not null, because Trim is called on it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select *");
			strSql.Append(" FROM STD_WiegandFmt ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The DataSet is returned unconverted; a caller can pass each row to DataConvert to
			// get model objects.
			return DbHelperSQL.Query(strSql.ToString());
		}
		public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			// Truncate removes every row in one statement, with no where clause.
			strSql.Append("truncate table STD_WiegandFmt ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
	}
}
