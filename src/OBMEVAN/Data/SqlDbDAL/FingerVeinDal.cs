/*
 * Reads and writes the FingerVein table, where each row holds a template tied to a UserID and
 * FingerID and is keyed by FVID. Most methods build their SQL text and pass it to DbHelperSQL. The
 * two list methods instead run their statements in a loop between DbHelperSqlDbEx.Open and
 * DbHelperSqlDbEx.Close. Single-row inserts, updates, deletes and the migration-flag update bind
 * their values through SqlParameter. The filter methods put caller-supplied where text, id lists
 * or column lists into the statement as written. Results come back as a DataSet or DataTable, and
 * GetModel is the only method here that passes a row to DataConvert to build a FingerVein model.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:FingerVein
    /// </summary>
    public class FingerVeinDal : IFingerVein
    {
        public FingerVeinDal()
        { }
        #region BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("FVID", "FingerVein");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int FVID)
        {
            StringBuilder strSql = new StringBuilder();
            // The query yields a single count of rows with this FVID, and DbHelperSQL.Exists
            // receives it together with the bound @p_FVID value.
            strSql.Append("select count(1) from FingerVein");
            strSql.Append(" where FVID=@p_FVID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_FVID", SqlDbType.Int,4)			};
            parameters[0].Value = FVID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.FingerVein model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into FingerVein(");
            // FVID is left out of the column list, so the database supplies the key of the new
            // row.
            strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
            // The indexes used below must follow this array order, while SQL Server binds the
            // values by name. Template is sent as an Image value holding the raw template bytes.
            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FingerID", SqlDbType.Int,4),
					new SqlParameter("@Template", SqlDbType.Image),
					new SqlParameter("@Size", SqlDbType.Int,4),
					new SqlParameter("@DuressFlag", SqlDbType.Int,4),
                    new SqlParameter("@UserCode", SqlDbType.NVarChar,20),
                    new SqlParameter("@Fv_ID_Index",SqlDbType.Int,4)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.FingerID;
            parameters[2].Value = model.Template;
            parameters[3].Value = model.Size;
            parameters[4].Value = model.DuressFlag;
            parameters[5].Value = model.UserCode;
            parameters[6].Value = model.Fv_ID_Index;

            // Returns whatever ExecuteSql returns, which is the same value Update reads as an
            // affected-row count, so this is not the FVID of the new row.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量的增加FingerVein
        /// </summary>
        public void Add(List<FingerVein> list)
        {
            // A null or empty list does nothing and never calls DbHelperSqlDbEx.Open.
            if (list != null && list.Count > 0)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into FingerVein(");
                strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
                strSql.Append(" values (");
                strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
                // One parameter array is built once and reused for every row, and each pass
                // overwrites all seven values before executing, so nothing carries over from the
                // previous model.
                SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FingerID", SqlDbType.Int,4),
					new SqlParameter("@Template", SqlDbType.Image),
					new SqlParameter("@Size", SqlDbType.Int,4),
					new SqlParameter("@DuressFlag", SqlDbType.Int,4),
                    new SqlParameter("@UserCode", SqlDbType.NVarChar,20),
                    new SqlParameter("@Fv_ID_Index", SqlDbType.Int,4)};

                // Open is called once before the loop and Close once after it, so every insert in
                // the batch runs between them. An exception from any row leaves the method before
                // Close is reached.
                DbHelperSqlDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    FingerVein model = list[i];
                    parameters[0].Value = model.UserID;
                    parameters[1].Value = model.FingerID;
                    parameters[2].Value = model.Template;
                    parameters[3].Value = model.Size;
                    parameters[4].Value = model.DuressFlag;
                    parameters[5].Value = model.UserCode;
                    parameters[6].Value = model.Fv_ID_Index;
                    DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
                }
                DbHelperSqlDbEx.Close();
            }
        }

        /// <summary>
        /// 批量的更新FingerVein
        /// </summary>
        public void Update(List<FingerVein> list)
        {
            // list must not be null, since list.Count is read without a check. An empty list still
            // calls Open and Close with no statement between them.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FingerVein set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("FingerID=@FingerID,");
            strSql.Append("Template=@Template,");
            strSql.Append("[Size]=@Size,");
            strSql.Append("DuressFlag=@DuressFlag,");
            strSql.Append("UserCode=@UserCode,");
            strSql.Append("Fv_ID_Index=@Fv_ID_Index");
            strSql.Append(" where ");
            // Every column except FVID is overwritten, so each model must carry all its current
            // values, not just the changed ones. FVID only selects the row.
            strSql.Append("FVID=@FVID");
            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FingerID", SqlDbType.Int,4),
					new SqlParameter("@Template", SqlDbType.Image),
					new SqlParameter("@Size", SqlDbType.Int,4),
					new SqlParameter("@DuressFlag", SqlDbType.Int,4),
                    new SqlParameter("@UserCode", SqlDbType.NVarChar,20),
                    new SqlParameter("@Fv_ID_Index", SqlDbType.Int, 4),
					new SqlParameter("@FVID", SqlDbType.Int,4)};
            DbHelperSqlDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                FingerVein model = list[i];
                parameters[0].Value = model.UserID;
                parameters[1].Value = model.FingerID;
                parameters[2].Value = model.Template;
                parameters[3].Value = model.Size;
                parameters[4].Value = model.DuressFlag;
                parameters[5].Value = model.UserCode;
                parameters[6].Value = model.Fv_ID_Index;
                // A model whose FVID matches no row updates nothing, and the per-row result of
                // ExecuteSql is discarded, so the caller cannot tell which rows matched.
                parameters[7].Value = model.FVID;
                DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
            }
            DbHelperSqlDbEx.Close();
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.FingerVein model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FingerVein set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("FingerID=@FingerID,");
            strSql.Append("Template=@Template,");
            strSql.Append("[Size]=@Size,");
            strSql.Append("DuressFlag=@DuressFlag,");
            strSql.Append("UserCode=@UserCode,");
            strSql.Append("Fv_ID_Index=@Fv_ID_Index");
            strSql.Append(" where ");
            strSql.Append("FVID=@FVID");
            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FingerID", SqlDbType.Int,4),
					new SqlParameter("@Template", SqlDbType.Image),
					new SqlParameter("@Size", SqlDbType.Int,4),
					new SqlParameter("@DuressFlag", SqlDbType.Int,4),
					new SqlParameter("@UserCode", SqlDbType.NVarChar,20),
                    new SqlParameter("@Fv_ID_Index", SqlDbType.Int, 4),
					new SqlParameter("@FVID", SqlDbType.Int,4)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.FingerID;
            parameters[2].Value = model.Template;
            parameters[3].Value = model.Size;
            parameters[4].Value = model.DuressFlag;
            parameters[5].Value = model.UserCode;
            parameters[6].Value = model.Fv_ID_Index;
            parameters[7].Value = model.FVID;

            // True when at least one row had this FVID. A missing FVID updates 0 rows and yields
            // false.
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
        public bool Delete(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            strSql.Append(" where FVID=@p_FVID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_FVID", SqlDbType.Int,4)			};
            parameters[0].Value = FVID;

            // Deleting the same FVID twice returns true and then false, because the second call
            // affects 0 rows.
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string FVIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            // FVIDlist goes into the IN clause as written, so it must be comma-separated integers;
            // for example "3,7,9" gives where FVID in (3,7,9). The result is true if any of them
            // was deleted.
            strSql.Append(" where FVID in (" + FVIDlist + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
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
        /// 从DataRow中加载成实体类
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public FingerVein DataConvert(DataRow dr)
        {
            FingerVein model = new FingerVein();
            // DBNull.Value.ToString() is an empty string, so this test skips NULL columns and
            // leaves the model's defaults. The row must still contain each named column, because
            // indexing a missing name throws, so a GetFields table with fewer columns cannot be
            // passed here.
            if (dr["FVID"] != null && dr["FVID"].ToString() != "")
            {
                model.FVID = int.Parse(dr["FVID"].ToString());
            }
            if (dr["UserID"] != null && dr["UserID"].ToString() != "")
            {
                model.UserID = int.Parse(dr["UserID"].ToString());
            }
            if (dr["FingerID"] != null && dr["FingerID"].ToString() != "")
            {
                model.FingerID = int.Parse(dr["FingerID"].ToString());
            }
            if (dr["Template"] != null && dr["Template"].ToString() != "")
            {
                // Template is cast straight to byte[] rather than parsed, since the binary column
                // arrives as a byte array.
                model.Template = (byte[])dr["Template"];
            }
            if (dr["Size"] != null && dr["Size"].ToString() != "")
            {
                model.Size = int.Parse(dr["Size"].ToString());
            }
            if (dr["DuressFlag"] != null && dr["DuressFlag"].ToString() != "")
            {
                model.DuressFlag = int.Parse(dr["DuressFlag"].ToString());
            }
            if (dr["UserCode"] != null && dr["UserCode"].ToString() != "")
            {
                // UserCode is the only text column and is copied as its string form.
                model.UserCode = dr["UserCode"].ToString();
            }

            #region 2018-6-19添加 指纹的二版索引字段
            // Any query whose rows reach this method must also select Fv_ID_Index, as GetModel and
            // GetList do.
            if (dr["Fv_ID_Index"] != null && dr["Fv_ID_Index"].ToString() != "")
            {
                model.Fv_ID_Index = int.Parse(dr["Fv_ID_Index"].ToString());
            }
            #endregion

            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public FingerVein GetModel(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select FVID,UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index from FingerVein ");
            // FVID is an int, so the appended text is plain digits, such as where FVID=12.
            strSql.Append(" where FVID=" + FVID);
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // Only the first row is converted. A null DataSet, a DataSet with no table or a query
            // with no rows all lead to null.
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select FVID,UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index ");
            strSql.Append(" FROM FingerVein ");
            // strWhere must not be null, because Trim is called on it. Empty or blank text returns
            // the whole table, while "UserID=5" appends where UserID=5.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Counts templates per user: the query returns one row per UserId, so a user 5 with three
        /// FingerVein rows becomes the entry that maps 5 to 3.
        /// </summary>
        public Dictionary<int, int> GetUserId_FingerVeinCountDic()
        {
            Dictionary<int, int> nDictionary = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count(FVID) as TemplateCount,USERID From FingerVein Group by UserId ");
            DataTable Dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];
            int Userid;
            int TemplateCount;
            foreach (DataRow row in Dt.Rows)
            {
                // Rows whose values do not parse are skipped, so the group of rows with a NULL
                // UserId, whose USERID text is empty, is dropped. Grouping gives each UserId once,
                // so Add never meets a duplicate key.
                if (!int.TryParse(row["TemplateCount"].ToString(), out TemplateCount))
                {
                    continue;
                }
                if (!int.TryParse(row["USERID"].ToString(), out Userid))
                {
                    continue;
                }
                nDictionary.Add(Userid, TemplateCount);
            }

            return nDictionary;
        }

        /// <summary>
        /// 获取列信息
        /// </summary>
        /// <param name="Fields"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields becomes the column list as written, such as "FVID,UserID". A null or empty
            // strWhere leaves the where clause out entirely.
            string strSql = @"Select {0} from FingerVein {1}";
            DataSet ds = DbHelperSQL.Query(string.Format(strSql, Fields, string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere));
            return ds.Tables[0];
        }

        #endregion  BasicMethod

        #region ExtensionMethod
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate removes every row of the table in one statement instead of deleting rows
            // one by one.
            strSql.Append("truncate table FingerVein");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        public int DeleteBy(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            // A null or blank where deletes every row; otherwise the text is appended as given.
            // The return value is the ExecuteSql result.
            if (where != null && "" != where.Trim())
            {
                strSql.Append(" where " + where);
            }
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            return rows;
        }

        /// <summary>
        /// 更新一条数据的是否迁移完成
        /// </summary>
        public bool Update_StateMigrationFlag(int FVID)
        {
            StringBuilder strSql = new StringBuilder();
            // StateMigrationFlag is not among the columns that Add, Update or the select lists
            // use, so only the two flag methods write it and DataConvert never reads it back.
            strSql.Append("update FingerVein set StateMigrationFlag='1' ");
            strSql.Append(" where FVID=@FVID");
            SqlParameter[] parameters = {
					new SqlParameter("@FVID", SqlDbType.Int,4)};
            parameters[0].Value = FVID;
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
        /// 批量更新数据的是否迁移完成
        /// </summary>
        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            StringBuilder builder = new StringBuilder();
            string id = string.Empty;
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // For the list [3, 7, 9] the loop builds "3,7,9,", and the next line removes
                    // the trailing comma, giving where FVID in (3,7,9).
                    builder.Append(lists[i].ToString()).Append(",");
                }
                if (builder.ToString().Length > 0) builder.Remove(builder.Length - 1, 1);
                id = builder.ToString();

                StringBuilder strSql = new StringBuilder();
                strSql.Append("update FingerVein set StateMigrationFlag='1' ");
                strSql.Append(" where FVID in (" + id + ")");
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
                // Any non-negative count returns true, so a list where no FVID matched still
                // yields true. False comes only from a null or empty list.
                return rows >= 0 ? true : false;
            }
            else return false;
        }
        #endregion  ExtensionMethod
    }
}
