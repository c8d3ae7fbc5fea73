/*
 * Reads and writes the acc_mapdoorpos table as AccMapdoorpos models through the static
 * DbHelperOleDb helper over OLE DB. Each row ties a map_door_id and a map_id to integer width,
 * left and top values. Besides insert, update and delete by id or by id list, the class can remove
 * every row for one door id or one map id, or clear the table. Writes bind OleDbParameter arrays
 * by position, so the array order must follow the placeholder order in the SQL. Reads go through
 * GetModel or GetList, which both select the thirteen columns DataConvert reads, and the class
 * keeps no state between calls.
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
	/// 数据访问类:AccMapdoorpos
	/// </summary>
	public class AccMapdoorposDal:IAccMapdoorpos
	{
		/// <summary>
		/// Sets nothing, because there are no fields; each method goes straight to the static
		/// helper.
		/// </summary>
		public AccMapdoorposDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the key column and table name to the helper and returns its result unchanged.
		return DbHelperOleDb.GetMaxID("id", "acc_mapdoorpos"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) yields one number, which DbHelperOleDb.Exists turns into the boolean this
			// method returns.
			strSql.Append("select count(1) from acc_mapdoorpos");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(AccMapdoorpos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_mapdoorpos(");
			// left and top are SQL keywords, so they are wrapped in brackets to be read as column
			// names. id and status are left out, so the table supplies them.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,map_door_id,[map_id],[width],[left],[top])");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_map_door_id,@p_map_id,@p_width,@p_left,@p_top)");
			// Bound by position: the eleven entries must stay in the same order as the eleven
			// placeholders above, or values land in the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_width", OleDbType.Integer,4),
					new OleDbParameter("@p_left", OleDbType.Integer,4),
					new OleDbParameter("@p_top", OleDbType.Integer,4)};
					parameters[0].Value = model.change_operator;
					parameters[1].Value = model.change_time;
					parameters[2].Value = model.create_operator;
					parameters[3].Value = model.create_time;
					parameters[4].Value = model.delete_operator;
					parameters[5].Value = model.delete_time;
					parameters[6].Value = model.map_door_id;
					parameters[7].Value = model.map_id;
					parameters[8].Value = model.width;
					parameters[9].Value = model.left;
					parameters[10].Value = model.top;

			// Returns the helper's ExecuteSql result unchanged, which the other write methods here
			// treat as an affected-row count; the new id is not read back.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(AccMapdoorpos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_mapdoorpos set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("map_door_id=@p_map_door_id,");
			strSql.Append("map_id=@p_map_id,");
			// The SET side needs the same brackets; bare left and top here would be read as
			// keywords rather than column names.
			strSql.Append("[width]=@p_width,");
			strSql.Append("[left]=@p_left,");
			strSql.Append("[top]=@p_top");
			// [id] comes after the eleven SET values, so @p_id must follow @p_top in the array.
			strSql.Append(" where [id]=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_width", OleDbType.Integer,4),
					new OleDbParameter("@p_left", OleDbType.Integer,4),
					new OleDbParameter("@p_top", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4),
					new OleDbParameter("@p_status", OleDbType.Integer,4)};
					parameters[0].Value = model.change_operator;
					parameters[1].Value = model.change_time;
					parameters[2].Value = model.create_operator;
					parameters[3].Value = model.create_time;
					parameters[4].Value = model.delete_operator;
					parameters[5].Value = model.delete_time;
					parameters[6].Value = model.map_door_id;
					parameters[7].Value = model.map_id;
					parameters[8].Value = model.width;
					parameters[9].Value = model.left;
					parameters[10].Value = model.top;
					parameters[11].Value = model.id;
					parameters[12].Value = model.status;

			// True only when at least one row changed; an id that matches no row gives 0 and so
			// false.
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
			strSql.Append("delete from acc_mapdoorpos ");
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
        /// 根据设备ID删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteByDoorID(int id)
        {

            // Matches on map_door_id rather than on the row's own id, so a single call can remove
            // several rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            strSql.Append(" where map_door_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // True when at least one row for this door was removed; false when none matched.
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
        /// 根据地图id删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteByMapID(int id)
        {

            // Matches on map_id, so every door position stored for that map is removed in one
            // statement.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            strSql.Append(" where map_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // Returns false when the map had no positions, which is not treated as an error.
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
		public bool DeleteList(string idlist )
		{
			StringBuilder ids=new StringBuilder();
			// Keeps only the parts that parse as integers, after trimming, and writes each one
			// back from its parsed value; "12,,-4,a" becomes "12,-4", and a null list counts as
			// empty.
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
			// If nothing parsed, returns false without touching the database.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_mapdoorpos ");
			strSql.Append(" where id in ("+ids + ")  ");
			// Runs without parameters; the IN list holds only the integers and commas built above.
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
		public OBMEVAN.Data.Model.AccMapdoorpos DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccMapdoorpos model=new OBMEVAN.Data.Model.AccMapdoorpos();
            // A null column comes back as DBNull, whose ToString is empty, so it fails this test
            // and the model keeps its default; a column missing from the row makes the indexer
            // throw instead.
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
                // Dates go through their text and DateTime.Parse, so the stored value must render
                // in a form that Parse accepts.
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
            if (dr["map_door_id"] != null && dr["map_door_id"].ToString() != "")
            {
                model.map_door_id = int.Parse(dr["map_door_id"].ToString());
            }
            if (dr["map_id"] != null && dr["map_id"].ToString() != "")
            {
                model.map_id = int.Parse(dr["map_id"].ToString());
            }
            if (dr["width"] != null && dr["width"].ToString() != "")
            {
                model.width = int.Parse(dr["width"].ToString());
            }
            // The result column is named left without brackets; the brackets only matter inside
            // SQL text.
            if (dr["left"] != null && dr["left"].ToString() != "")
            {
                model.left = int.Parse(dr["left"].ToString());
            }
            if (dr["top"] != null && dr["top"].ToString() != "")
            {
                model.top = int.Parse(dr["top"].ToString());
            }
			return model;
		}
		public OBMEVAN.Data.Model.AccMapdoorpos GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  ");
            // Brackets shield the keyword columns, and the list must match the thirteen names
            // DataConvert reads, or that method throws.
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_door_id,map_id,[width],[left],[top] ");
			strSql.Append(" from acc_mapdoorpos ");
			// id is an int, so the appended text is only a number.
			strSql.Append(" where id="+id+"" );

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when there is no DataSet, no table or no row; otherwise only the first
            // row is converted.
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
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_door_id,map_id,[width],[left],[top] ");
			strSql.Append(" FROM acc_mapdoorpos ");
			// strWhere must not be null, because Trim is called on it. Blank text returns every
			// row, and any other text follows where exactly as given, for example "map_id=5".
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
            strSql.Append("delete from acc_mapdoorpos");
            // Deletes every row with no condition; the count goes into a local that is never read.
            var aa = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
