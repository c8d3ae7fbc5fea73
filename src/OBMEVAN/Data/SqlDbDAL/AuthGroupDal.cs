/*
 * Reads and writes rows of the authgroup table through DbHelperSQL. Each method builds one SQL
 * statement, fills typed SqlParameter values and passes both to a DbHelperSQL call. Add and Update
 * share Parameters, which binds name, Permission and Remark, plus id for Update only. GetModel
 * selects one row and turns it into an AuthGroup through DataConvert. GetList appends the caller's
 * where text as given, and InitTable deletes every row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:authgroup (written after DeptAdminDal)
    /// </summary>
    public class AuthGroupDal : IAuthGroup
    {
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "authgroup");
        }

        public bool Exists(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.Exists("select count(1) from authgroup where id=@p_id", parameters);
        }

        public int Add(AuthGroup model)
        {
            string strSql = "insert into authgroup([name],[Permission],[Remark]) values (@p_name,@p_Permission,@p_Remark)";
            // id is left out of the column list. The result is whatever ExecuteSql returns for the
            // insert; Update and Delete treat that same value as a row count.
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, false));
        }

        public bool Update(AuthGroup model)
        {
            string strSql = "update authgroup set [name]=@p_name,[Permission]=@p_Permission,[Remark]=@p_Remark where id=@p_id";
            // True only when at least one row matched @p_id, so a missing id gives false rather
            // than an error.
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, true)) > 0;
        }

        private static SqlParameter[] Parameters(AuthGroup model, bool withId)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@p_name", SqlDbType.NVarChar, 50),
                new SqlParameter("@p_Permission", SqlDbType.NText),
                new SqlParameter("@p_Remark", SqlDbType.NVarChar, 255),
                new SqlParameter("@p_id", SqlDbType.Int, 4)};
            parameters[0].Value = model.name;
            parameters[1].Value = model.Permission;
            parameters[2].Value = model.Remark;
            parameters[3].Value = model.id;
            // The insert names no @p_id, so cutting the last element limits the command to the
            // three parameters it uses.
            if (!withId)
                Array.Resize(ref parameters, 3);
            return parameters;
        }

        public bool Delete(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql("delete from authgroup where id=@p_id", parameters) > 0;
        }

        /// <summary>
        /// idlist: ids separated by commas; each goes in as a parameter.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // A null list counts as empty, and the empty entries left by doubled or trailing
            // commas are dropped. Example: "3,,7," gives the ids 3 and 7.
            string[] ids = (idlist ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0)
                return false;
            SqlParameter[] parameters = new SqlParameter[ids.Length];
            string[] names = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id gets its own numbered parameter name, so "3, 7" becomes "in
                // (@p_id0,@p_id1)" with the values 3 and 7. Only these generated names enter the
                // SQL text.
                names[i] = "@p_id" + i;
                parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
                // int.Parse throws FormatException or OverflowException on an entry that is not a
                // number or is out of range, and it does so before any delete runs.
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            // True when at least one listed row was removed; ids that match no row are simply not
            // found by the in clause.
            return DbHelperSQL.ExecuteSql("delete from authgroup where id in (" + string.Join(",", names) + ")", parameters) > 0;
        }

        public AuthGroup DataConvert(DataRow dr)
        {
            AuthGroup model = new AuthGroup();
            // Each column is copied only when it is neither null nor empty as text.
            // DBNull.ToString() gives an empty string, so NULL columns leave the model's defaults.
            // The row must carry all four columns, as the selects of GetModel and GetList do, or
            // the indexer throws.
            if (dr["id"] != null && dr["id"].ToString() != "")
                model.id = int.Parse(dr["id"].ToString());
            if (dr["name"] != null && dr["name"].ToString() != "")
                model.name = dr["name"].ToString();
            if (dr["Permission"] != null && dr["Permission"].ToString() != "")
                model.Permission = dr["Permission"].ToString();
            if (dr["Remark"] != null && dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();
            return model;
        }

        public AuthGroup GetModel(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select id,[name],[Permission],[Remark] from authgroup where id=@p_id", parameters);
            // Only the first row is converted; null comes back when the query gives no DataSet, no
            // table or no rows.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DataConvert(ds.Tables[0].Rows[0]);
            return null;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,[name],[Permission],[Remark] FROM authgroup ");
            // strWhere is appended as raw SQL after " where ". A blank string lists every row, and
            // null throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // No where clause: every row of authgroup is removed.
            DbHelperSQL.ExecuteSql("delete from authgroup");
        }
    }
}
