/*
 * Stores and reads finger-vein template rows in the FingerVein table through OLE DB, mapping them
 * to and from the FingerVein model. Single-record calls go through the static DbHelperOleDb
 * helper. The list overloads of Add and Update go through DbHelperOleDbEx and wrap their loop
 * between its Open and Close calls. Reads return either a raw DataSet from GetList or a model
 * built by DataConvert, which GetModel applies to the first matching row. Several methods splice
 * caller text such as a where clause or an id list straight into the SQL, so callers must pass
 * valid SQL fragments.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:FingerVein
    /// </summary>
    public class FingerVeinDal : IFingerVein
    {
        public FingerVeinDal()
        { }

        #region  BasicMethod
        /// <summary>
        /// 获取最大值
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("FVID", "FingerVein");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int FVID)
        {
            // FVID travels as a parameter rather than as SQL text, and the count query is handed
            // to the helper, which produces the bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from FingerVein");
            strSql.Append(" where FVID=@FVID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)
			};
            parameters[0].Value = FVID;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.FingerVein model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except FVID is inserted, so this method never supplies the key; the int
            // returned is whatever ExecuteSql returns.
            strSql.Append("insert into FingerVein(");
            // Size is bracketed so it is read as a column identifier; the same quoting appears in
            // Update and in the selects.
            strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
            // OLE DB binds parameters by position rather than by name, so this array must follow
            // the placeholder order in the values clause. Template is Binary with no size, so its
            // length is taken from the byte array assigned below.
            OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
                    new OleDbParameter("@UserCode",OleDbType.VarChar,20),
                    new OleDbParameter("@Fv_ID_Index",OleDbType.Integer,4)
                                        };
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.FingerID;
            parameters[2].Value = model.Template;
            parameters[3].Value = model.Size;
            parameters[4].Value = model.DuressFlag;
            parameters[5].Value = model.UserCode;
            parameters[6].Value = model.Fv_ID_Index;


            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        public void Add(List<OBMEVAN.Data.Model.FingerVein> list)
        {
            // A null or empty list returns before Open, so no Open and Close pair is issued.
            if (list == null || list.Count <= 0) return;
            // Open is called once before the loop and Close once after it, so every insert runs
            // between that pair instead of through DbHelperOleDb.
            DbHelperOleDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.FingerVein model = list[i];
                // The SQL and the parameter array are rebuilt for each item, so no value carries
                // over from the previous model.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into FingerVein(");
                strSql.Append("UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index)");
                strSql.Append(" values (");
                strSql.Append("@UserID,@FingerID,@Template,@Size,@DuressFlag,@UserCode,@Fv_ID_Index)");
                OleDbParameter[] parameters = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@FingerID", OleDbType.Integer,4),
					new OleDbParameter("@Template", OleDbType.Binary),
					new OleDbParameter("@Size", OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag", OleDbType.Integer,4),
                    new OleDbParameter("@UserCode",OleDbType.VarChar,20),
                    new OleDbParameter("@Fv_ID_Index",OleDbType.Integer,4)
                                        };
                parameters[0].Value = model.UserID;
                parameters[1].Value = model.FingerID;
                parameters[2].Value = model.Template;
                parameters[3].Value = model.Size;
                parameters[4].Value = model.DuressFlag;
                parameters[5].Value = model.UserCode;
                parameters[6].Value = model.Fv_ID_Index;
                // A negative ExecuteSql result stops the loop and the remaining items are not
                // inserted; Close still runs because break only leaves the loop.
                if (DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters) < 0)
                    break;
            }
            DbHelperOleDbEx.Close();
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.FingerVein model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except FVID is set and the row is found by FVID, so this method cannot
            // change a row's key.
            strSql.Append("update FingerVein set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("FingerID=@FingerID,");
            strSql.Append("Template=@Template,");
            strSql.Append("[Size]=@Size,");
            strSql.Append("DuressFlag=@DuressFlag,");
            strSql.Append("UserCode=@UserCode,");
            strSql.Append("Fv_ID_Index=@Fv_ID_Index");
            strSql.Append(" where FVID=@FVID");
            // Because binding is positional, @FVID must stay last, matching its place in the where
            // clause after the seven set columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@UserID",  OleDbType.Integer,4),
					new OleDbParameter("@FingerID",  OleDbType.Integer,4),
					new OleDbParameter("@Template",  OleDbType.Binary),
					new OleDbParameter("@Size",  OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag",  OleDbType.Integer,4),
                    new OleDbParameter("@UserCode",OleDbType.VarChar,20),
                    new OleDbParameter("@Fv_ID_Index",OleDbType.Integer,4),
					new OleDbParameter("@FVID", OleDbType.Integer,4)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.FingerID;
            parameters[2].Value = model.Template;
            parameters[3].Value = model.Size;
            parameters[4].Value = model.DuressFlag;
            parameters[5].Value = model.UserCode;
            parameters[6].Value = model.Fv_ID_Index;
            parameters[7].Value = model.FVID;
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

        public void Update(List<OBMEVAN.Data.Model.FingerVein> list)
        {
            // The SQL text is identical for every item, so it is built once outside the loop.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FingerVein set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("FingerID=@FingerID,");
            strSql.Append("Template=@Template,");
            strSql.Append("[Size]=@Size,");
            strSql.Append("DuressFlag=@DuressFlag,");
            strSql.Append("UserCode=@UserCode,");
            strSql.Append("Fv_ID_Index=@Fv_ID_Index");
            strSql.Append(" where FVID=@FVID");

            DbHelperOleDbEx.Open();
            // One parameter array serves every iteration; each pass overwrites all eight values
            // before executing, so nothing stale reaches the next statement.
            OleDbParameter[] parameters = {new OleDbParameter("@UserID",  OleDbType.Integer,4),
					new OleDbParameter("@FingerID",  OleDbType.Integer,4),
					new OleDbParameter("@Template",  OleDbType.Binary),
					new OleDbParameter("@Size",  OleDbType.Integer,4),
					new OleDbParameter("@DuressFlag",  OleDbType.Integer,4),
                    new OleDbParameter("@UserCode",OleDbType.VarChar,20),
                    new OleDbParameter("@Fv_ID_Index",OleDbType.Integer,4),
					new OleDbParameter("@FVID", OleDbType.Integer,4)};
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.FingerVein model = list[i];
                parameters[0].Value = model.UserID;
                parameters[1].Value = model.FingerID;
                parameters[2].Value = model.Template;
                parameters[3].Value = model.Size;
                parameters[4].Value = model.DuressFlag;
                parameters[5].Value = model.UserCode;
                parameters[6].Value = model.Fv_ID_Index;
                parameters[7].Value = model.FVID;
                // The ExecuteSql result is not inspected, so every item is attempted whatever
                // happened to the earlier ones.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
            }
            DbHelperOleDbEx.Close();
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            strSql.Append(" where FVID=@FVID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)
			};
            parameters[0].Value = FVID;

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
        public bool DeleteList(string FVIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            // FVIDlist is inserted as written and must be a comma-separated list of integers, for
            // example "3,8" giving where FVID in (3,8).
            strSql.Append(" where FVID in (" + FVIDlist + ")  ");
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
        public OBMEVAN.Data.Model.FingerVein DataConvert(DataRow dr)
        {
            // A column is copied only when its value is not null and its text form is not empty,
            // which skips database nulls and leaves the model's default. Indexing a DataRow by a
            // missing column name throws, so the row must carry all eight columns, as the selects
            // in GetModel and GetList do.
            OBMEVAN.Data.Model.FingerVein model = new OBMEVAN.Data.Model.FingerVein();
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
            // Template is cast rather than parsed, so the column must hold a byte array.
            if (dr["Template"] != null && dr["Template"].ToString() != "")
            {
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
            // UserCode is kept as text, while the numeric fields go through int.Parse, which
            // throws on text that is not an integer.
            if (dr["UserCode"] != null && dr["UserCode"].ToString() != "")
            {
                model.UserCode = dr["UserCode"].ToString();
            }
            if (dr["Fv_ID_Index"] != null && dr["Fv_ID_Index"].ToString() != "")
            {
                model.Fv_ID_Index = int.Parse(dr["Fv_ID_Index"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.FingerVein GetModel(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select FVID,UserID,FingerID,Template,[Size],DuressFlag,UserCode,Fv_ID_Index from FingerVein ");
            strSql.Append(" where FVID=@FVID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)
			};
            parameters[0].Value = FVID;

            // Only the first row is converted; a null DataSet, a missing table or an empty table
            // all lead to null.
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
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
            // strWhere is trimmed before the test, so it must not be null; an empty or blank
            // string returns every row, and anything else follows where as written.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 取得每个用户的指静脉数
        /// </summary>
        public Dictionary<int, int> GetUserId_FingerVeinCountDic()
        {
            Dictionary<int, int> lists = new Dictionary<int, int>();
            StringBuilder sb = new StringBuilder();
            // Grouping by UserId yields one row per user, so the Dictionary.Add below meets no
            // duplicate key.
            sb.Append("Select Count(FVID) as TemplateCount,USERID From FingerVein Group by UserId ");
            DataTable dt = DbHelperOleDb.Query(sb.ToString()).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int iTempCount, iUserID;
                // Rows whose count or user id does not parse as an integer are skipped, which
                // drops the group of rows with a null UserId, since its text is empty. Example:
                // three rows for user 5 and one for user 7 give {5: 3, 7: 1}.
                if (!int.TryParse(dr["TemplateCount"].ToString(), out iTempCount)) continue;
                if (!int.TryParse(dr["USERID"].ToString(), out iUserID)) continue;
                lists.Add(iUserID, iTempCount);
            }
            return lists;
        }

        /// <summary>
        /// 查询指定指静脉数据的指定字段
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            string sqlTmp = @"Select {0} from FingerVein {1}";
            // Fields goes after Select as written, and strWhere follows where only when non-empty;
            // for example Fields "FVID,UserID" with strWhere "UserID=3" runs Select FVID,UserID
            // from FingerVein  where UserID=3. The table holds only the named columns, so
            // DataConvert cannot read it unless all eight are listed.
            DataSet ds = DbHelperOleDb.Query(string.Format(sqlTmp, Fields, string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere));
            return ds.Tables[0];
        }
        /// <summary>
        /// 删除指静脉表数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // The statement has no condition, so every row in the table is removed.
            strSql.Append("delete from FingerVein");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 按条件删除数据
        /// </summary>
        public int DeleteBy(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FingerVein ");
            // A null, empty or blank where leaves the statement without a condition, deleting
            // every row; the ExecuteSql result is returned unchanged.
            if (null != where && "" != where.Trim())
            {
                strSql.Append(" where " + where);
            }
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;
        }
        #endregion  ExtensionMethod
        #region  同步扩展
        /// <summary>
        /// 更新同步标识
        /// </summary>
        /// <param name="FVID"></param>
        /// <returns></returns>
        public bool Update_StateMigrationFlag(int FVID)
        {

            StringBuilder strSql = new StringBuilder();
            // StateMigrationFlag is written only here and in UpdateList_StateMigrationFlag, as the
            // text '1'; no other statement in this class sets or selects it.
            strSql.Append("update FingerVein set StateMigrationFlag='1' ");
            strSql.Append(" where FVID=@FVID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@FVID", OleDbType.Integer,4)
			};
            parameters[0].Value = FVID;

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
        /// 更新同步标识
        /// </summary>
        /// <param name="lists"></param>
        /// <returns></returns>
        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            StringBuilder sb = new StringBuilder();
            string FVIDlist = string.Empty;
            // A null or empty list returns false without running any statement.
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // Each id is followed by a comma and the last comma is then removed, so [4, 9]
                    // becomes "4,9," and then "4,9".
                    sb.Append(lists[i].ToString()).Append(",");
                }
                if (sb.ToString().Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                FVIDlist = sb.ToString();

                StringBuilder strSql = new StringBuilder();
                strSql.Append("update FingerVein set StateMigrationFlag='1' ");
                strSql.Append(" where FVID in (" + FVIDlist + ")");
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
                // rows >= 0 makes a statement that matched no ids still return true, whereas the
                // single-id method needs rows > 0.
                return rows >= 0;
            }
            return false;
        }
        #endregion
    }
}
