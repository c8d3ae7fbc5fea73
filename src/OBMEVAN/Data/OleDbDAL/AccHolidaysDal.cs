/*
 * Reads and writes rows of the acc_holidays table through the static DbHelperOleDb helper, mapping
 * them to and from the AccHolidays model. Add asks GetMaxId for the value to store as the new
 * row's id and writes it onto the model first, so the caller's object carries that id afterwards.
 * GetModel and GetList select the same column list, including status, and DataConvert turns one
 * such row into a model, so it needs every column it reads to be present. Search and GetList
 * append caller text after "where", while DeleteList rebuilds its id list through JoinIds before
 * it goes into the statement.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccHolidaysDal
	/// </summary>
	public class AccHolidaysDal:OBMEVAN.Data.IDAL.IAccHolidays
	{
		public AccHolidaysDal()
		{}

        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Whatever DbHelperOleDb.GetMaxID returns for the id column is used unchanged by Add
            // as the id of the row it inserts.
            return DbHelperOleDb.GetMaxID("id", "acc_holidays");
        }

        /// <summary>
        /// Returns the id value that GetSingle yields for the given condition, or -1 when the query
        /// yields nothing or a database null. The condition is raw SQL text placed after "where".
        /// </summary>
        public int Search(string strdata)    //Search
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_holidays ");
            // A blank or whitespace-only condition leaves out the where clause entirely, so the
            // query runs over the whole table. A null argument throws here, before any database
            // call.
            if (strdata.Trim() != "")
            {
                strSql.Append(" where "+strdata);
            }
            object strResult = DbHelperOleDb.GetSingle(strSql.ToString());

            // No result and DBNull are both folded into -1 so that the int.Parse below always
            // receives text.
            if (Object.Equals(strResult, null) || Object.Equals(strResult, System.DBNull.Value))
            {
                strResult = -1;
            }
            return int.Parse(strResult.ToString());
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_holidays");
			strSql.Append(" where holiday_name=@p_name ");
			// OleDb binds parameters by their position in the array, not by name, so the array
			// order must follow the order of the placeholders in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_name", OleDbType.VarChar)			};
			parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 是否存在该记录 
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_holidays");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
			parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccHolidays model)
		{
			StringBuilder strSql=new StringBuilder();
            // The id is taken from GetMaxId and stored on the model before the insert. The
            // caller's model therefore shows the id that was written, even if the insert later
            // fails.
            model.id = GetMaxId().ToString();
			strSql.Append("insert into acc_holidays(");
			strSql.Append("[id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo],HolidayNo,HolidayTZ)");
			strSql.Append(" values (");
			strSql.Append("@p_id,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_holiday_name,@p_holiday_type,@p_start_date,@p_end_date,@p_loop_by_year,@p_memo,@p_HolidayNo,@p_HolidayTZ)");
			// Fifteen parameters in the same order as the fifteen columns listed above, so that
			// positional binding puts each value into the intended column. status is not among
			// them.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_holiday_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_holiday_type", OleDbType.Integer,4),
					new OleDbParameter("@p_start_date", OleDbType.Date),
					new OleDbParameter("@p_end_date", OleDbType.Date),
					new OleDbParameter("@p_loop_by_year", OleDbType.Integer,4),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_HolidayNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_HolidayTZ", OleDbType.Integer,4)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.change_operator;
			parameters[2].Value = model.change_time;
			parameters[3].Value = model.create_operator;
			parameters[4].Value = model.create_time;
			parameters[5].Value = model.delete_operator;
			parameters[6].Value = model.delete_time;
			parameters[7].Value = model.holiday_name;
			parameters[8].Value = model.holiday_type;
			parameters[9].Value = model.start_date;
			parameters[10].Value = model.end_date;
			parameters[11].Value = model.loop_by_year;
            parameters[12].Value = model.memo;
            parameters[13].Value = model.HolidayNo;
            parameters[14].Value = model.HolidayTZ;

            // Returns the count reported by ExecuteSql rather than the new id. The id can be read
            // from model.id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccHolidays model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_holidays set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("holiday_name=@p_holiday_name,");
			strSql.Append("holiday_type=@p_holiday_type,");
			strSql.Append("start_date=@p_start_date,");
			strSql.Append("end_date=@p_end_date,");
			strSql.Append("loop_by_year=@p_loop_by_year,");
			strSql.Append("[memo]=@p_memo");
            strSql.Append(",HolidayNo=@p_HolidayNo");
            strSql.Append(",HolidayTZ=@p_HolidayTZ");
			strSql.Append(" where [id]=@p_id ");
			// Here @p_id comes last because it belongs to the where clause, which follows the set
			// list in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_holiday_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_holiday_type", OleDbType.Integer,4),
					new OleDbParameter("@p_start_date", OleDbType.Date),
					new OleDbParameter("@p_end_date", OleDbType.Date),
					new OleDbParameter("@p_loop_by_year", OleDbType.Integer,4),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_HolidayNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_HolidayTZ", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.holiday_name;
			parameters[7].Value = model.holiday_type;
			parameters[8].Value = model.start_date;
			parameters[9].Value = model.end_date;
			parameters[10].Value = model.loop_by_year;
            parameters[11].Value = model.memo;
            parameters[12].Value = model.HolidayNo;
            parameters[13].Value = model.HolidayTZ;
			// model.id is kept as a string, so it is parsed back to an integer here. A null or
			// non-numeric id throws before the update runs.
			parameters[14].Value = int.Parse(model.id);

            // True only when at least one row was matched. An id with no row gives false rather
            // than an error.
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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_holidays ");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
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
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_holidays ");
			// JoinIds rebuilds the list from parsed integers, so only digits, signs and commas
			// reach the SQL. For example, " 3, 12" becomes "3,12".
			strSql.Append(" where id in ("+JoinIds(idlist) + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccHolidays DataConvert(DataRow dr)
		{
            OBMEVAN.Data.Model.AccHolidays model = new OBMEVAN.Data.Model.AccHolidays();
			// Each column is copied only when its text is non-empty. A database null prints as an
			// empty string, so such columns keep the model's default value. Every name read here
			// must exist in the row's table, or the DataRow indexer throws.
			if (dr["id"] != null && dr["id"].ToString() != "")
			{
                model.id = dr["id"].ToString();
			}
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
			{
                // Dates go through their string form and back with DateTime.Parse, so the result
                // depends on the current culture's date format on both sides.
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
			// status is read here even though Add and Update never write it, so rows passed in
			// must come from a query that selects it, as GetModel and GetList do.
			if (dr["status"] != null && dr["status"].ToString() != "")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
            if (dr["holiday_name"] != null && dr["holiday_name"].ToString() != "")
            {
                model.holiday_name = dr["holiday_name"].ToString();
            }
			if (dr["holiday_type"] != null && dr["holiday_type"].ToString() != "")
			{
				model.holiday_type=int.Parse(dr["holiday_type"].ToString());
			}
            if (dr["start_date"] != null && dr["start_date"].ToString() != "")
			{
                model.start_date = DateTime.Parse(dr["start_date"].ToString());
			}
            if (dr["end_date"] != null && dr["end_date"].ToString() != "")
			{
                model.end_date = DateTime.Parse(dr["end_date"].ToString());
			}
			if (dr["loop_by_year"] != null && dr["loop_by_year"].ToString() != "")
			{
				model.loop_by_year=int.Parse(dr["loop_by_year"].ToString());
			}
            if (dr["memo"] != null && dr["memo"].ToString() != "")
            {
                model.memo = dr["memo"].ToString();
            }
            if (dr["HolidayNo"] != null && dr["HolidayNo"].ToString() != "")
            {
                model.HolidayNo = int.Parse(dr["HolidayNo"].ToString());
            }
            if (dr["HolidayTZ"] != null && dr["HolidayTZ"].ToString() != "")
            {
                model.HolidayTZ = int.Parse(dr["HolidayTZ"].ToString());
            }

            return model;
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccHolidays GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" [id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo] ,HolidayNo,HolidayTZ");
            strSql.Append(" from acc_holidays ");
            // id is an int, so concatenating it yields only a number, for example "where id=7 ".
            strSql.Append(" where id=" + id + " ");

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Only the first row of the first table is converted. When there is no data set, no
            // table or no row, null is returned.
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
            strSql.Append("select [id],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,holiday_name,holiday_type,start_date,end_date,loop_by_year,[memo] ,HolidayNo,HolidayTZ");
			strSql.Append(" FROM acc_holidays ");
			// Same rule as Search: a blank condition returns every row, and a null one throws.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        ///将所有数据表清空
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_holidays");

            // Removes every row of the table. The affected-row count is not used.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        private static string JoinIds(string idlist)
        {
            // Every comma-separated piece must parse as an int. An empty list or a trailing comma,
            // as in "1,2,", leaves an empty piece and throws FormatException, and values beyond
            // the int range throw OverflowException.
            string[] parts = idlist.Split(',');
            StringBuilder ids = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    ids.Append(",");
                }
                // NumberStyles.Integer allows surrounding spaces and a leading sign, so "-4" is
                // accepted. Invariant culture makes the output independent of the machine's
                // locale.
                ids.Append(int.Parse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return ids.ToString();
        }

        #endregion
	}
}
