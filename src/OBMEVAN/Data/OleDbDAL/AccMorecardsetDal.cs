/*
 * Reads and writes rows of the acc_morecardset table through OleDb and maps them to and from
 * AccMorecardset models, behind the IAccMorecardset interface. Each method builds its SQL text in
 * a StringBuilder and hands it, with any parameters, to DbHelperOleDb, which runs it. GetModel
 * reads the same column list as GetList and turns the first row it gets into a model through
 * DataConvert. Delete also clears the linked detail rows through AccMorecardGroupDal once the main
 * row is gone. The class keeps no fields, so calls can come in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMorecardset
	/// </summary>
	public class AccMorecardsetDal:IAccMorecardset
	{
		public AccMorecardsetDal()
		{}
		#region  BasicMethod

        /// <summary>
        /// Passes the column name and table name to the helper and returns its result unchanged.
        /// </summary>
        public int GetMaxId()
		{
            return DbHelperOleDb.GetMaxID("id", "acc_morecardset"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_morecardset");
			strSql.Append(" where id=@p_id");
			// The 4 is the parameter size in bytes for a 32-bit integer; the helper decides from
			// the count whether the row exists.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return  DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_morecardset");
			strSql.Append(" where comb_name=@p_comb_name");
			// No size is given, so the provider takes the length from the value that is assigned.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_comb_name", OleDbType.VarChar)			};
			parameters[0].Value = name;

			return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(AccMorecardset model)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into acc_morecardset(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name,CombNo)");
			strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_door_id,@p_comb_name,@p_CombNo)");
            // OleDb binds parameters by position, not by name, so this array must keep the same
            // order as the placeholders in the values list above. The same holds for the value
            // assignments below.
            OleDbParameter[] parameters ={
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_name", OleDbType.VarChar,50),
                    new OleDbParameter("@p_CombNo", OleDbType.Integer,4)};
            // Each index here matches the array slot above; assigning a model field to the wrong
            // index stores it in the wrong column without any error.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.door_id;
            parameters[8].Value = model.comb_name;
            parameters[9].Value = model.CombNo;

			// Returns the affected-row count from the helper, not the new id; callers needing the
			// id must look it up some other way.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(AccMorecardset model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_morecardset set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("door_id=@p_door_id,");
			strSql.Append("comb_name=@p_comb_name");
            strSql.Append(",CombNo=@p_CombNo");
			strSql.Append(" where id=@p_id");
			// The id parameter comes last because its placeholder is last in the statement, after
			// the SET list; binding is positional.
			OleDbParameter[] parameters ={
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_CombNo", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.door_id;
			parameters[8].Value = model.comb_name;
            parameters[9].Value = model.CombNo;
			parameters[10].Value = model.id;

			// A count of zero means no row had this id, so the method returns false rather than
			// throwing.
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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardset ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// The detail rows are removed only after the main row was actually deleted; if no row
			// matched, nothing else is touched.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                // 删除组合开门明细
                AccMorecardGroupDal dal = new AccMorecardGroupDal();
                // Uses the same id as the combination id to remove its group detail rows.
                dal.DeleteByCmbID(id);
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
			// Rebuilds the id list from entries that parse as integers, so only digits, commas and
			// signs reach the SQL text.
			StringBuilder ids=new StringBuilder();
			// A null list is treated as empty. Example: " 3, x,5 ,," keeps 3 and 5 and drops the
			// rest, giving "3,5".
			foreach (string item in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim(), out value))
				{
					if (ids.Length > 0)
					{
						ids.Append(",");
					}
					ids.Append(value);
				}
			}
			// If nothing parsed, the method returns false without running any statement.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardset ");
			// With the example above, the statement becomes "delete from acc_morecardset where id
			// in (3,5)".
			strSql.Append(" where id in ("+ids.ToString() + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public AccMorecardset DataConvert(DataRow dr)
		{
			AccMorecardset model=new AccMorecardset();
			// Every column read here must be present in the row, or the indexer throws. A DBNull
			// value prints as an empty string, so null columns are skipped and the model field
			// keeps its default.
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// The date is turned into text and parsed back, so the round trip relies on the
				// current culture reading its own format.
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
			if(dr["door_id"]!=null && dr["door_id"].ToString()!="")
			{
				model.door_id=int.Parse(dr["door_id"].ToString());
			}
			if(dr["comb_name"]!=null && dr["comb_name"].ToString()!="")
			{
				model.comb_name=dr["comb_name"].ToString();
			}
			if(dr["CombNo"]!=null && dr["CombNo"].ToString()!="")
			{
				model.CombNo=int.Parse(dr["CombNo"].ToString());
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public AccMorecardset GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
            // This column list must include every column DataConvert reads, including CombNo
            // below.
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
            strSql.Append(" ,CombNo ");
			strSql.Append(" from acc_morecardset ");
            // The id is an int, so joining it directly into the text only ever puts a number
            // there.
            strSql.Append(" where id=" + id + "" );
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// A null DataSet, no tables or no rows all lead to the null return at the end.
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
			strSql.Append(" ,CombNo ");
			strSql.Append(" FROM acc_morecardset ");
			// strWhere must not be null because Trim is called on it. A blank value returns all
			// rows; any other value is added after "where" exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 删除该表的所有记录
        /// </summary>
        public void InitTable()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardset");
			// Removes every row in the table. The row count is not checked, so an empty table is
			// not reported.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
