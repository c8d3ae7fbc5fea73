/*
 * Maps rows of the acc_wiegandfmt table to and from the AccWiegandfmt model through the shared
 * DbHelperSQL helper. Each write method builds parameterised SQL and fills a SqlParameter array by
 * index. Update and Delete then reduce the helper's count to a bool, while Add returns that count
 * as it is. Reads go through GetModel or GetList, and GetModel passes its first row to
 * DataConvert, which copies each non-empty column into a new model. The class keeps no state
 * between calls, so every method stands alone and the methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccWiegandfmtDal
	/// </summary>
	public class AccWiegandfmtDal:IAccWiegandfmt
	{
		/// <summary>
		/// Holds no fields; every method makes its own round trip through DbHelperSQL.
		/// </summary>
		public AccWiegandfmtDal()
		{}
		#region BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
        // Passes the key column and table name to the shared helper and returns whatever it
        // yields.
        return DbHelperSQL.GetMaxID("id", "acc_wiegandfmt"); 
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_wiegandfmt");
			strSql.Append(" where id=@p_id");
			// The id is bound as a 4-byte int parameter rather than joined into the text, and the
			// helper turns the count(1) query into the bool.
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string wiegand_name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_wiegandfmt");
			// This is the same count(1) check as the id overload, but keyed on wiegand_name, which
			// is bound as NVarChar(50) to match the width used in Add and Update.
			strSql.Append(" where wiegand_name=@p_wiegand_name");
			SqlParameter[] parameters = {
					new SqlParameter("@p_wiegand_name", SqlDbType.NVarChar,50)			};
			parameters[0].Value = wiegand_name;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccWiegandfmt model)
		{
			StringBuilder strSql=new StringBuilder();
			// id is left out of the column list and model.id is never read, so the insert does not
			// set the key from the model.
			strSql.Append("insert into acc_wiegandfmt(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_wiegand_name,@p_wiegand_count,@p_odd_start,@p_odd_count,@p_even_start,@p_even_count,@p_cid_start,@p_cid_count,@p_comp_start,@p_comp_count)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_wiegand_count", SqlDbType.Int,4),
					new SqlParameter("@p_odd_start", SqlDbType.Int,4),
					new SqlParameter("@p_odd_count", SqlDbType.Int,4),
					new SqlParameter("@p_even_start", SqlDbType.Int,4),
					new SqlParameter("@p_even_count", SqlDbType.Int,4),
					new SqlParameter("@p_cid_start", SqlDbType.Int,4),
					new SqlParameter("@p_cid_count", SqlDbType.Int,4),
					new SqlParameter("@p_comp_start", SqlDbType.Int,4),
					new SqlParameter("@p_comp_count", SqlDbType.Int,4)};
			// Values are assigned by array index, so indexes 0 to 16 must line up with the
			// declaration order above; a shifted index would put a value under the wrong @p_ name.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.wiegand_name;
			parameters[8].Value = model.wiegand_count;
			parameters[9].Value = model.odd_start;
			parameters[10].Value = model.odd_count;
			parameters[11].Value = model.even_start;
			parameters[12].Value = model.even_count;
			parameters[13].Value = model.cid_start;
			parameters[14].Value = model.cid_count;
			parameters[15].Value = model.comp_start;
			parameters[16].Value = model.comp_count;

			// The caller gets ExecuteSql's count unchanged, not the new row's id, while Update and
			// Delete reduce the count to a bool.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccWiegandfmt model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column, including the create and delete audit fields, is overwritten from the
			// model, so any field the model leaves at its default is written back as that default.
			strSql.Append("update acc_wiegandfmt set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("wiegand_name=@p_wiegand_name,");
			strSql.Append("wiegand_count=@p_wiegand_count,");
			strSql.Append("odd_start=@p_odd_start,");
			strSql.Append("odd_count=@p_odd_count,");
			strSql.Append("even_start=@p_even_start,");
			strSql.Append("even_count=@p_even_count,");
			strSql.Append("cid_start=@p_cid_start,");
			strSql.Append("cid_count=@p_cid_count,");
			strSql.Append("comp_start=@p_comp_start,");
			strSql.Append("comp_count=@p_comp_count");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_wiegand_count", SqlDbType.Int,4),
					new SqlParameter("@p_odd_start", SqlDbType.Int,4),
					new SqlParameter("@p_odd_count", SqlDbType.Int,4),
					new SqlParameter("@p_even_start", SqlDbType.Int,4),
					new SqlParameter("@p_even_count", SqlDbType.Int,4),
					new SqlParameter("@p_cid_start", SqlDbType.Int,4),
					new SqlParameter("@p_cid_count", SqlDbType.Int,4),
					new SqlParameter("@p_comp_start", SqlDbType.Int,4),
					new SqlParameter("@p_comp_count", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.wiegand_name;
			parameters[8].Value = model.wiegand_count;
			parameters[9].Value = model.odd_start;
			parameters[10].Value = model.odd_count;
			parameters[11].Value = model.even_start;
			parameters[12].Value = model.even_count;
			parameters[13].Value = model.cid_start;
			parameters[14].Value = model.cid_count;
			parameters[15].Value = model.comp_start;
			parameters[16].Value = model.comp_count;
			// @p_id is the last parameter, at index 17, and only selects the row; the key column
			// itself is not in the set list.
			parameters[17].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// A count of 0, for example an id with no matching row, yields false.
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
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_wiegandfmt ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// An id that matches nothing gives a count of 0 and so returns false.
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
		public bool DeleteList(string idlist )
		{
			// Rebuilds the id list from parsed ints, so only numbers reach the in (...) text. Each
			// item is trimmed of spaces and single quotes, and items that do not parse are
			// dropped; for example "3, '7',x" becomes "3,7".
			StringBuilder ids=new StringBuilder();
			// A null list is treated as empty, which splits into one empty item that fails to
			// parse.
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim().Trim('\''), out value))
				{
					if (ids.Length > 0) ids.Append(",");
					ids.Append(value);
				}
			}
			// With nothing valid left, the method returns false without running a delete, which
			// also avoids an empty in () clause.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_wiegandfmt ");
			// The ids are joined straight into the text because an in list takes no single
			// parameter; a duplicate such as "3,3" still removes that row once.
			strSql.Append(" where id in ("+ids + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccWiegandfmt DataConvert(DataRow dr)
		{
			// Starts from a new model, so columns that are null or DBNull (whose ToString is
			// empty) keep the model's default values. Every column named below must exist in the
			// row or the DataRow indexer throws; the select in GetModel supplies all of them.
			OBMEVAN.Data.Model.AccWiegandfmt model=new OBMEVAN.Data.Model.AccWiegandfmt();
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				// Numbers are parsed back from their ToString text, so a non-empty value that does
				// not parse throws FormatException.
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// Dates go through ToString and DateTime.Parse, so they round-trip under the
				// culture that formatted them.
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
			if(dr["wiegand_name"]!=null && dr["wiegand_name"].ToString()!="")
			{
				model.wiegand_name=dr["wiegand_name"].ToString();
			}
			if(dr["wiegand_count"]!=null && dr["wiegand_count"].ToString()!="")
			{
				model.wiegand_count=int.Parse(dr["wiegand_count"].ToString());
			}
			if(dr["odd_start"]!=null && dr["odd_start"].ToString()!="")
			{
				model.odd_start=int.Parse(dr["odd_start"].ToString());
			}
			if(dr["odd_count"]!=null && dr["odd_count"].ToString()!="")
			{
				model.odd_count=int.Parse(dr["odd_count"].ToString());
			}
			if(dr["even_start"]!=null && dr["even_start"].ToString()!="")
			{
				model.even_start=int.Parse(dr["even_start"].ToString());
			}
			if(dr["even_count"]!=null && dr["even_count"].ToString()!="")
			{
				model.even_count=int.Parse(dr["even_count"].ToString());
			}
			if(dr["cid_start"]!=null && dr["cid_start"].ToString()!="")
			{
				model.cid_start=int.Parse(dr["cid_start"].ToString());
			}
			if(dr["cid_count"]!=null && dr["cid_count"].ToString()!="")
			{
				model.cid_count=int.Parse(dr["cid_count"].ToString());
			}
			if(dr["comp_start"]!=null && dr["comp_start"].ToString()!="")
			{
				model.comp_start=int.Parse(dr["comp_start"].ToString());
			}
			if(dr["comp_count"]!=null && dr["comp_count"].ToString()!="")
			{
				model.comp_count=int.Parse(dr["comp_count"].ToString());
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccWiegandfmt GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count ");
			strSql.Append(" from acc_wiegandfmt ");
			// id is an int, so joining it into the text can only add digits and a sign.
			strSql.Append(" where id="+id);
			DataSet ds = DbHelperSQL.Query(strSql.ToString());
			// null is returned when the helper gives no DataSet, no table or no row; if more than
			// one row comes back, only the first is converted.
			if(ds!=null)
			{
			    if(ds.Tables.Count>0)
			    {
			         if(ds.Tables[0].Rows.Count>0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,wiegand_name,wiegand_count,odd_start,odd_count,even_start,even_count,cid_start,cid_count,comp_start,comp_count ");
			strSql.Append(" FROM acc_wiegandfmt ");
			// strWhere is appended as raw SQL after where, so it must be a complete condition. An
			// empty or whitespace string returns every row, and a null strWhere throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// There is no order by, so row order is left to the database.
			return DbHelperSQL.Query(strSql.ToString());
		}

					 
		/// <summary>
		/// 清空表
		/// </summary>
		public void InitTable()
		{

			StringBuilder strSql=new StringBuilder();
			// Truncate removes every row at once; the count is stored in rows but never used, so
			// callers learn nothing about how many rows went.
			strSql.Append("truncate table acc_wiegandfmt");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			return;
		}
		#endregion  BasicMethod
	}
}
