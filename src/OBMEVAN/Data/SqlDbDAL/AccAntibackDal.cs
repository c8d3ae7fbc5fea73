/*
 * Maps rows of the acc_antiback table to and from AccAntiback models through DbHelperSQL. The
 * write methods (Add, Update and the deletes) bind model fields to named SqlParameters. The read
 * methods select the full column list and turn each DataRow into a model through DataConvert,
 * which GetModel applies to the first returned row. DeleteList first rebuilds its comma-separated
 * ids with SafeIdList, and if no numeric id survives it returns false without touching the
 * database. The class has no fields, so calls share nothing but the table and can run in any
 * order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccAntibackDal
	/// </summary>
	public class AccAntibackDal:IAccAntiback
	{
		public AccAntibackDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 获取最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the id column and the acc_antiback table to DbHelperSQL.GetMaxID and returns its
		// result unchanged.
		return DbHelperSQL.GetMaxID("id", "acc_antiback"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// The id is bound as @p_id instead of being written into the text, and the count
			// query's outcome from DbHelperSQL.Exists is returned as is.
			strSql.Append("select count(1) from acc_antiback");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccAntiback model)
		{
			StringBuilder strSql=new StringBuilder();
			// The column list and the values list pair up by position, so a new column has to be
			// added to both lists and given a matching SqlParameter. id is not inserted, so
			// model.id is ignored here.
			strSql.Append("insert into acc_antiback(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_one_mode,@p_two_mode,@p_three_mode,@p_four_mode,@p_five_mode,@p_six_mode,@p_seven_mode,@p_eight_mode,@p_nine_mode,@p_AntibackType)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_one_mode", SqlDbType.Int,1),
					new SqlParameter("@p_two_mode", SqlDbType.Int,1),
					new SqlParameter("@p_three_mode", SqlDbType.Int,1),
					new SqlParameter("@p_four_mode", SqlDbType.Int,1),
					new SqlParameter("@p_five_mode", SqlDbType.Int,1),
					new SqlParameter("@p_six_mode", SqlDbType.Int,1),
					new SqlParameter("@p_seven_mode", SqlDbType.Int,1),
					new SqlParameter("@p_eight_mode", SqlDbType.Int,1),
					new SqlParameter("@p_nine_mode", SqlDbType.Int,1),
					new SqlParameter("@p_AntibackType", SqlDbType.Int,4)};
			// Values are assigned by array index, so index k must be the parameter declared kth
			// above; in this method AntibackType is last, at index 17.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.one_mode;
			parameters[9].Value = model.two_mode;
			parameters[10].Value = model.three_mode;
			parameters[11].Value = model.four_mode;
			parameters[12].Value = model.five_mode;
			parameters[13].Value = model.six_mode;
			parameters[14].Value = model.seven_mode;
			parameters[15].Value = model.eight_mode;
			parameters[16].Value = model.nine_mode;
			parameters[17].Value = model.AntibackType;
			// Returns the DbHelperSQL.ExecuteSql result, which Update and the delete methods read
			// as the number of affected rows.
			return  DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccAntiback model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column except id is overwritten from the model, including the create_* and
			// delete_* fields. A caller must therefore pass a fully loaded model, such as one from
			// GetModel, or those columns take whatever defaults the model holds.
			strSql.Append("update acc_antiback set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("[status]=@p_status,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("one_mode=@p_one_mode,");
			strSql.Append("two_mode=@p_two_mode,");
			strSql.Append("three_mode=@p_three_mode,");
			strSql.Append("four_mode=@p_four_mode,");
			strSql.Append("five_mode=@p_five_mode,");
			strSql.Append("six_mode=@p_six_mode,");
			strSql.Append("seven_mode=@p_seven_mode,");
			strSql.Append("AntibackType=@p_AntibackType,");
			strSql.Append("eight_mode=@p_eight_mode,");
			strSql.Append("nine_mode=@p_nine_mode");
			strSql.Append(" where id=@p_id");
			// SqlClient binds these by name, so the order of the SET clauses does not matter. The
			// Value assignments below go by index, though: AntibackType sits at index 15 here
			// rather than 17 as in Add, and @p_id is last, at 18.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_one_mode", SqlDbType.Int,1),
					new SqlParameter("@p_two_mode", SqlDbType.Int,1),
					new SqlParameter("@p_three_mode", SqlDbType.Int,1),
					new SqlParameter("@p_four_mode", SqlDbType.Int,1),
					new SqlParameter("@p_five_mode", SqlDbType.Int,1),
					new SqlParameter("@p_six_mode", SqlDbType.Int,1),
					new SqlParameter("@p_seven_mode", SqlDbType.Int,1),
					new SqlParameter("@p_AntibackType", SqlDbType.Int,4),
					new SqlParameter("@p_eight_mode", SqlDbType.Int,1),
					new SqlParameter("@p_nine_mode", SqlDbType.Int,1),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.one_mode;
			parameters[9].Value = model.two_mode;
			parameters[10].Value = model.three_mode;
			parameters[11].Value = model.four_mode;
			parameters[12].Value = model.five_mode;
			parameters[13].Value = model.six_mode;
			parameters[14].Value = model.seven_mode;
			parameters[15].Value = model.AntibackType;
			parameters[16].Value = model.eight_mode;
			parameters[17].Value = model.nine_mode;
			parameters[18].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// An id with no matching row updates nothing, which gives 0 and so false.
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
		/// Removes every row whose device_id equals the argument, even though the parameter is
		/// named id. Returns true if at least one row was removed and false when the device had
		/// none.
		/// </summary>
		public bool DeleteByDevID(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            strSql.Append(" where device_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
			strSql.Append("delete from acc_antiback ");
			// Deletes by primary key, and returns false when no row has that id.
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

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
			// The raw idlist never reaches the SQL; only the numeric list rebuilt by SafeIdList
			// does.
			string ids = SafeIdList(idlist);
			// Null, empty or wholly non-numeric input leaves nothing, and an empty IN () is not
			// valid T-SQL, so the method returns false before any call to the database.
			if (ids == "")
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_antiback ");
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
		/// Splits on commas, trims whitespace and then single quotes from each piece, keeps the
		/// pieces that parse as a long, and rejoins them with commas. For example, "3, '7',x,,12"
		/// gives "3,7,12". Non-numeric or out-of-range pieces are dropped, duplicates are kept, and
		/// null is treated as "" so it yields "".
		/// </summary>
		private static string SafeIdList(string idlist)
		{
			StringBuilder ids = new StringBuilder();
			foreach (string part in (idlist ?? "").Split(','))
			{
				long value;
				if (long.TryParse(part.Trim().Trim('\''), out value))
				{
					// A comma goes before every kept value except the first, so the result never
					// starts or ends with one.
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
        public OBMEVAN.Data.Model.AccAntiback DataConvert(DataRow dr)
        {
            // A column is copied only when it is not null and its string form is not empty.
            // DBNull.Value prints as "", so NULL columns leave the model's default. Every column
            // read here must exist in the row, because the DataRow indexer throws on an unknown
            // column name; GetModel and GetList select all of them.
            OBMEVAN.Data.Model.AccAntiback model = new OBMEVAN.Data.Model.AccAntiback();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numeric and date columns are parsed back from their string form with int.Parse
                // and DateTime.Parse, so any text that does not parse throws a FormatException.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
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
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["AntibackType"] != null && dr["AntibackType"].ToString() != "")
            {
                model.AntibackType = int.Parse(dr["AntibackType"].ToString());
            }
            if (dr["one_mode"] != null && dr["one_mode"].ToString() != "")
            {
                
                // Each mode column becomes a bool: the text "1" or any casing of "true" gives
                // true, and any other non-empty text gives false. A bit column arrives as a bool
                // whose string is "True", which lowercases to "true"; an int column holding 2
                // gives "2" and so false.
                if ((dr["one_mode"].ToString() == "1") || (dr["one_mode"].ToString().ToLower() == "true"))
                {
                    model.one_mode = true;
                }
                else
                {
                    model.one_mode = false;
                }
            }
            if (dr["two_mode"] != null && dr["two_mode"].ToString() != "")
            {
                if ((dr["two_mode"].ToString() == "1") || (dr["two_mode"].ToString().ToLower() == "true"))
                {
                    model.two_mode = true;
                }
                else
                {
                    model.two_mode = false;
                }
            }
            if (dr["three_mode"] != null && dr["three_mode"].ToString() != "")
            {
                if ((dr["three_mode"].ToString() == "1") || (dr["three_mode"].ToString().ToLower() == "true"))
                {
                    model.three_mode = true;
                }
                else
                {
                    model.three_mode = false;
                }
            }
            if (dr["four_mode"] != null && dr["four_mode"].ToString() != "")
            {
                if ((dr["four_mode"].ToString() == "1") || (dr["four_mode"].ToString().ToLower() == "true"))
                {
                    model.four_mode = true;
                }
                else
                {
                    model.four_mode = false;
                }
            }
            if (dr["five_mode"] != null && dr["five_mode"].ToString() != "")
            {
                if ((dr["five_mode"].ToString() == "1") || (dr["five_mode"].ToString().ToLower() == "true"))
                {
                    model.five_mode = true;
                }
                else
                {
                    model.five_mode = false;
                }
            }
            if (dr["six_mode"] != null && dr["six_mode"].ToString() != "")
            {
                if ((dr["six_mode"].ToString() == "1") || (dr["six_mode"].ToString().ToLower() == "true"))
                {
                    model.six_mode = true;
                }
                else
                {
                    model.six_mode = false;
                }
            }
            if (dr["seven_mode"] != null && dr["seven_mode"].ToString() != "")
            {
                if ((dr["seven_mode"].ToString() == "1") || (dr["seven_mode"].ToString().ToLower() == "true"))
                {
                    model.seven_mode = true;
                }
                else
                {
                    model.seven_mode = false;
                }
            }
            if (dr["eight_mode"] != null && dr["eight_mode"].ToString() != "")
            {
                if ((dr["eight_mode"].ToString() == "1") || (dr["eight_mode"].ToString().ToLower() == "true"))
                {
                    model.eight_mode = true;
                }
                else
                {
                    model.eight_mode = false;
                }
            }
            if (dr["nine_mode"] != null && dr["nine_mode"].ToString() != "")
            {
                if ((dr["nine_mode"].ToString() == "1") || (dr["nine_mode"].ToString().ToLower() == "true"))
                {
                    model.nine_mode = true;
                }
                else
                {
                    model.nine_mode = false;
                }
            }
            return model;
        }
        /// <summary>
        /// Fetches one row by id and converts it with DataConvert. Because id is an int, only its
        /// digits enter the SQL text. Returns null when the query yields no DataSet, no table or no
        /// row.
        /// </summary>
        public OBMEVAN.Data.Model.AccAntiback GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
			strSql.Append(" from acc_antiback ");
			strSql.Append(" where id="+id+"" );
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
			// strWhere is appended verbatim after WHERE, so the caller supplies a condition
			// without the keyword, such as "device_id=5". A blank string returns every row, and
			// null throws at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
			strSql.Append(" FROM acc_antiback ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Rows come back as a raw DataSet rather than models; DataConvert can turn each row
			// into one, since every column it reads is selected here.
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 初始化表，只清空数据，不改变主键
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // TRUNCATE removes all rows in a single statement, with no WHERE clause and no
            // parameters.
            strSql.Append("truncate table acc_antiback");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
