/*
 * Reads and writes rows of the acc_antiback table through the static DbHelperOleDb helper, mapping
 * them to and from the AccAntiback model. Each method builds its own SQL text and, where it uses
 * parameters, an OleDbParameter array whose order matches the placeholders, then hands both to the
 * helper. The class keeps no state, so its methods can be called in any order. Query methods
 * return a DataSet, and DataConvert turns one DataRow into a model, which GetModel uses for its
 * single-row lookup. Update and the delete methods report true when the helper's result is above
 * zero.
 */
using System;
using System.Data;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccAntiback
	/// </summary>
	public class AccAntibackDal:IAccAntiback
	{
		public AccAntibackDal()
		{}
		#region  ExtensionMethod

        /// <summary>
        /// Delegates to the helper with the column and table names. What comes back for an empty
        /// table is decided inside DbHelperOleDb.GetMaxID.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_antiback"); 
        }
        /// <summary>
        /// Counts rows with the given id in a one-parameter query, and the helper turns that result
        /// into the boolean.
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_antiback");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Inserts every column except id, leaving id for the database to fill. Returns
        /// ExecuteSql's result unchanged, the same value Update reads as affected rows. The new id
        /// is not read back here; GetMaxId is the method that queries the largest id.
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccAntiback model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_antiback(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_one_mode,@p_two_mode,@p_three_mode,@p_four_mode,@p_five_mode,@p_six_mode,@p_seven_mode,@p_eight_mode,@p_nine_mode,@p_AntibackType)");
            // OLE DB binds parameters by position, not by name. This array and the Value
            // assignments below must therefore follow the column order of the values list exactly,
            // or data is stored in the wrong column without any error.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_five_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_six_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_seven_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_eight_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_nine_mode", OleDbType.Boolean,1),
                    new OleDbParameter("@p_AntibackType", OleDbType.Integer,4)};
            // Each index is the matching placeholder above: 0 to 5 are the operator and time
            // pairs, 6 is status, 7 is device_id, 8 to 16 are the nine mode flags and 17 is
            // AntibackType.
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
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Overwrites every column of the row whose id is model.id, including the create_ fields. A
        /// caller should therefore pass a model loaded with the row's current values, or those
        /// columns take whatever the model holds. Returns true only when the helper reports more
        /// than zero rows, and false otherwise, for example when no row has that id.
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccAntiback model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_antiback set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            // The brackets quote the status column name in Jet SQL. The insert and select lists
            // write the same column without them.
            strSql.Append("[status]=@p_status,");
            strSql.Append("device_id=@p_device_id,");
            strSql.Append("one_mode=@p_one_mode,");
            strSql.Append("two_mode=@p_two_mode,");
            strSql.Append("three_mode=@p_three_mode,");
            strSql.Append("four_mode=@p_four_mode,");
            strSql.Append("five_mode=@p_five_mode,");
            strSql.Append("six_mode=@p_six_mode,");
            strSql.Append("seven_mode=@p_seven_mode,");
            // Here AntibackType is set before eight_mode and nine_mode, unlike the column order in
            // Add. The parameter array below follows this same order, which matters because
            // binding is positional.
            strSql.Append("AntibackType=@p_AntibackType,");
            strSql.Append("eight_mode=@p_eight_mode,");
            strSql.Append("nine_mode=@p_nine_mode");
            strSql.Append(" where id=@p_id");
            // The 19 entries, indexes 0 to 18, mirror the SET list above. @p_id comes last because
            // its placeholder in the WHERE clause is the last one in the statement.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_five_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_six_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_seven_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_AntibackType", OleDbType.Integer,4),
					new OleDbParameter("@p_eight_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_nine_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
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

            // Any result above zero counts as success; zero gives false.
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
        /// Removes the antiback rows for one device. Despite the parameter name, the value is
        /// matched against device_id, so zero, one or several rows may be deleted. Returns true if
        /// any row went.
        /// </summary>
        public bool DeleteByDevID(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            strSql.Append(" where device_id=@p_id");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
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
        /// Deletes the single row with this id and returns false when the helper reports no row
        /// removed.
        /// </summary>
        public bool Delete(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            strSql.Append(" where id=@p_id");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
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
        /// Takes a comma-separated id list such as "3, 7, 12", rebuilds it from parsed integers and
        /// deletes all matching rows in one statement.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            StringBuilder idSql = new StringBuilder();
            // A null list becomes an empty string. That splits into one empty piece, which fails
            // to parse, so null or empty input returns false without querying the database.
            foreach (string part in (idlist ?? "").Split(','))
            {
                int value;
                // A piece that is not an integer after trimming rejects the whole list before the
                // database is touched. For example, "3,,7" and "3,x" both return false, while " 3,
                // 7 " becomes "3,7".
                if (!int.TryParse(part.Trim(), out value))
                {
                    return false;
                }
                if (idSql.Length > 0)
                {
                    idSql.Append(",");
                }
                idSql.Append(value);
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            // Only integers formatted back from the parse reach the statement text. A list whose
            // ids match no rows still returns false.
            strSql.Append(" where id in (" + idSql.ToString() + ")  ");
            // No parameters are passed here because the ids are already in the SQL text.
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
        /// Builds a model from one row of a query that selects all acc_antiback columns. The row
        /// must contain every column read below, since indexing a DataRow by a missing column name
        /// throws. A DBNull value has an empty ToString, so that column is skipped and the model
        /// keeps that property's default.
        /// </summary>
        public OBMEVAN.Data.Model.AccAntiback DataConvert(System.Data.DataRow dr)
        {
            OBMEVAN.Data.Model.AccAntiback model = new OBMEVAN.Data.Model.AccAntiback();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numbers and dates go through their text form. int.Parse and DateTime.Parse throw
                // if the stored text can't be parsed, and DateTime.Parse reads dates with the
                // current culture.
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
                // A flag is true only when its text is "1" or "true" in any case. A Boolean column
                // yields "True", which passes, while "0", "-1" or any other text gives false. The
                // same rule repeats for all nine mode columns.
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
        /// Looks up one row by id, writing the integer straight into the SQL. Returns null when the
        /// helper gives no DataSet, no table or no row.
        /// </summary>
        public OBMEVAN.Data.Model.AccAntiback GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
            strSql.Append(" from acc_antiback ");
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted, so if several rows shared the id, only
                        // the first would be returned.
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the matching rows as a DataSet for callers to read or to pass row by row to
        /// DataConvert. strWhere is appended as raw SQL after "where", so it must be a valid
        /// condition on these columns, such as "device_id=5". An empty or blank string selects the
        /// whole table, and null throws at Trim.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
            strSql.Append(" FROM acc_antiback ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        /// <summary>
        /// Deletes every row of acc_antiback. The affected-row count is discarded, so the caller
        /// gets no sign of whether any rows existed.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  ExtensionMethod
    }
}
