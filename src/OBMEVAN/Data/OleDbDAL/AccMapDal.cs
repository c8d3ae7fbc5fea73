/*
 * Reads and writes the acc_map table as AccMap models through the static DbHelperOleDb helper over
 * OLE DB. It covers existence checks by id or map name, insert, update, delete by id or id list,
 * single and list reads, and clearing the whole table. Writes put placeholders in the SQL text and
 * fill them from an OleDbParameter array. OLE DB binds these by position, not by name, so the
 * array order must follow the placeholder order. Reads go through GetModel or GetList, and
 * DataConvert turns one row into a model, so any select that feeds it must return all thirteen
 * columns it reads. The class has no fields, so nothing carries over between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMap
	/// </summary>
	public class AccMapDal:IAccMap
	{
		/// <summary>
		/// Sets nothing, because there are no fields; every method goes straight to the static
		/// helper.
		/// </summary>
		public AccMapDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
	    // Hands the key column and table name to the helper; the result comes from that helper,
	    // and nothing here caches it.
	    return DbHelperOleDb.GetMaxID("id", "acc_map"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) yields one number, which DbHelperOleDb.Exists turns into the boolean this
			// method returns.
			strSql.Append("select count(1) from acc_map");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_map");
            // The name is bound as a VarChar parameter with no declared size and matched exactly
            // as the provider compares text.
            strSql.Append(" where map_name=@p_map_name");
            OleDbParameter[] parameters = {
                    new OleDbParameter("@p_map_name", OleDbType.VarChar)         			};
            parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMap model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_map(");
			// id and status are not in the column list, so the insert leaves both to whatever the
			// table supplies.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,map_name,map_path,area_id,width,height)");
			strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_map_name,@p_map_path,@p_area_id,@p_width,@p_height)");
			// These are bound by position, so the array order must match the placeholder order in
			// the text above; moving one without the other shifts values into the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_name", OleDbType.VarChar,50),
                    new OleDbParameter("@p_map_path", OleDbType.VarChar),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
                    new OleDbParameter("@p_width", OleDbType.Integer,4),
                    new OleDbParameter("@p_height", OleDbType.Integer, 4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
            parameters[6].Value = model.map_name;
            parameters[7].Value = model.map_path;
            parameters[8].Value = model.area_id;
            parameters[9].Value = model.width;
            parameters[10].Value = model.height;

			// Returns the helper's ExecuteSql result unchanged, which Update and Delete treat as
			// an affected-row count; nothing here reads back the new id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMap model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_map set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("map_name=@p_map_name,");
			strSql.Append("map_path=@p_map_path,");
			strSql.Append("area_id=@p_area_id,");
            strSql.Append("width=@p_width,");
            strSql.Append("height=@p_height");
			// id comes last in the text, so its parameter must follow the eleven SET values in the
			// array.
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_name", OleDbType.VarChar,50),
                    new OleDbParameter("@p_map_path", OleDbType.VarChar),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
                    new OleDbParameter("@p_width", OleDbType.Integer,4),
					new OleDbParameter("@p_height", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4),
					new OleDbParameter("@p_status", OleDbType.Integer,4)};
					parameters[0].Value = model.change_operator;
					parameters[1].Value = model.change_time;
					parameters[2].Value = model.create_operator;
					parameters[3].Value = model.create_time;
					parameters[4].Value = model.delete_operator;
					parameters[5].Value = model.delete_time;
					parameters[6].Value = model.map_name;
                    parameters[7].Value = model.map_path;
                    parameters[8].Value = model.area_id;
                    parameters[9].Value = model.width;
					parameters[10].Value = model.height;
					parameters[11].Value = model.id;
					parameters[12].Value = model.status;

			// True only when at least one row with this id changed; an id with no row gives 0 and
			// so false.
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
			strSql.Append("delete from acc_map ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// An id that matches no row deletes nothing and returns false.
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder ids=new StringBuilder();
			// Rebuilds the id list from parsed integers. A null list counts as empty, blanks and
			// non-numbers are dropped, and each kept value is written back from its int, so " 3,
			// x,07" becomes "3,7".
			foreach (string part in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
				{
					if (ids.Length > 0)
					{
						ids.Append(",");
					}
					ids.Append(value);
				}
			}
			// With no usable id left, returns false without touching the database.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_map ");
			strSql.Append(" where id in ("+ids + ")  ");
			// Runs without parameters; the IN list holds only the integers and commas produced
			// above.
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
		public OBMEVAN.Data.Model.AccMap DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccMap model=new OBMEVAN.Data.Model.AccMap();
            // A DataRow gives DBNull for a null column, and its ToString is empty, so null columns
            // fail this test and keep the model's defaults; a column missing from the row makes
            // the indexer throw instead.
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
                // Goes through the value's text and DateTime.Parse rather than a cast, so the
                // stored value must render as a date that Parse accepts.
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
            if (dr["map_name"] != null && dr["map_name"].ToString() != "")
            {
                model.map_name = dr["map_name"].ToString();
            }
            if (dr["map_path"] != null && dr["map_path"].ToString() != "")
            {
                model.map_path = dr["map_path"].ToString();
            }
            if (dr["area_id"] != null && dr["area_id"].ToString() != "")
            {
                model.area_id = int.Parse(dr["area_id"].ToString());
            }
            if (dr["width"] != null && dr["width"].ToString() != "")
            {
                model.width = int.Parse(dr["width"].ToString());
            }
            if (dr["height"] != null && dr["height"].ToString() != "")
            {
                model.height = int.Parse(dr["height"].ToString());
            }
			return model;
		}
		public OBMEVAN.Data.Model.AccMap GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  ");
            // Selects the same thirteen columns that DataConvert reads; dropping one here makes
            // DataConvert throw.
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_name,map_path,area_id,width,height ");
			strSql.Append(" from acc_map ");
			// id is an int, so the appended text is only a number.
			strSql.Append(" where id="+id+"" );

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the helper gives no DataSet, no table or no row; otherwise only
            // the first row is converted.
            if (ds !=null)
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_name,map_path,area_id,width,height ");
			strSql.Append(" FROM acc_map ");
			// strWhere must not be null, because Trim is called on it. Empty or whitespace text
			// selects every row, and any other text is appended after where exactly as given, for
			// example "area_id=2".
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  BasicMethod

        /// <summary>
        /// 初始界面的时候
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_map");
            // Removes every row with no condition; the count is stored in a local and never read.
            var aa= DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
	}
}
