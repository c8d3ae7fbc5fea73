/*
 * Reads and writes rows of the authuser table through DbHelperSQL. Each method fills typed
 * SqlParameter values for one SQL statement. Add and Update share Parameters, which binds
 * username, Remark, password, Status, RoleID and last_login, plus id for Update only. GetModel
 * selects one row and maps it back through DataConvert, which parses the integer and date columns
 * from their text. GetList appends the caller's where text as given, and InitTable deletes every
 * row.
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
    /// 数据访问类:authuser (written after DeptAdminDal)
    /// </summary>
    public class AuthUserDal : IAuthUser
    {
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "authuser");
        }

        public bool Exists(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.Exists("select count(1) from authuser where id=@p_id", parameters);
        }

        public int Add(AuthUser model)
        {
            string strSql = "insert into authuser([username],[Remark],[password],[Status],[RoleID],[last_login]) values (@p_username,@p_Remark,@p_password,@p_Status,@p_RoleID,@p_last_login)";
            // id is not in the column list. The result is what ExecuteSql returns for the insert,
            // the same value Update and Delete compare with 0.
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, false));
        }

        public bool Update(AuthUser model)
        {
            string strSql = "update authuser set [username]=@p_username,[Remark]=@p_Remark,[password]=@p_password,[Status]=@p_Status,[RoleID]=@p_RoleID,[last_login]=@p_last_login where id=@p_id";
            // All six columns are overwritten from the model, so a field left unset in the model
            // writes its default. The result is false when no row has @p_id.
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, true)) > 0;
        }

        private static SqlParameter[] Parameters(AuthUser model, bool withId)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@p_username", SqlDbType.NVarChar, 50),
                new SqlParameter("@p_Remark", SqlDbType.NVarChar, 255),
                new SqlParameter("@p_password", SqlDbType.NVarChar, 50),
                new SqlParameter("@p_Status", SqlDbType.Int, 4),
                new SqlParameter("@p_RoleID", SqlDbType.Int, 4),
                new SqlParameter("@p_last_login", SqlDbType.DateTime),
                new SqlParameter("@p_id", SqlDbType.Int, 4)};
            parameters[0].Value = model.username;
            parameters[1].Value = model.Remark;
            parameters[2].Value = model.password;
            parameters[3].Value = model.Status;
            parameters[4].Value = model.RoleID;
            parameters[5].Value = model.last_login;
            parameters[6].Value = model.id;
            // Drops @p_id for the insert, leaving exactly the six parameters it names.
            if (!withId)
                Array.Resize(ref parameters, 6);
            return parameters;
        }

        public bool Delete(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql("delete from authuser where id=@p_id", parameters) > 0;
        }

        /// <summary>
        /// idlist: ids separated by commas; each goes in as a parameter.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Null is treated as empty, and empty pieces between commas are dropped. Example:
            // ",5,8" gives the ids 5 and 8.
            string[] ids = (idlist ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0)
                return false;
            SqlParameter[] parameters = new SqlParameter[ids.Length];
            string[] names = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Generated names @p_id0, @p_id1 and so on carry the ids, so only these names, and
                // no caller text, go into the in list.
                names[i] = "@p_id" + i;
                parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
                // A piece that is not an integer, or is outside the Int32 range, throws here,
                // before the delete statement is sent.
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            // True when at least one of the listed users was deleted.
            return DbHelperSQL.ExecuteSql("delete from authuser where id in (" + string.Join(",", names) + ")", parameters) > 0;
        }

        public AuthUser DataConvert(DataRow dr)
        {
            AuthUser model = new AuthUser();
            // Each column is set only when it is not null and its text is not empty. DBNull's text
            // is empty, so NULL columns keep the model's defaults. The row must contain every
            // column read here, as the selects of GetModel and GetList do.
            if (dr["id"] != null && dr["id"].ToString() != "")
                model.id = int.Parse(dr["id"].ToString());
            if (dr["username"] != null && dr["username"].ToString() != "")
                model.username = dr["username"].ToString();
            if (dr["Remark"] != null && dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();
            if (dr["password"] != null && dr["password"].ToString() != "")
                model.password = dr["password"].ToString();
            // Status and RoleID are parsed from their text, so a value that does not fit an int
            // throws FormatException or OverflowException.
            if (dr["Status"] != null && dr["Status"].ToString() != "")
                model.Status = int.Parse(dr["Status"].ToString());
            if (dr["RoleID"] != null && dr["RoleID"].ToString() != "")
                model.RoleID = int.Parse(dr["RoleID"].ToString());
            // DateTime.Parse reads back the text that ToString wrote in the current culture.
            if (dr["last_login"] != null && dr["last_login"].ToString() != "")
                model.last_login = DateTime.Parse(dr["last_login"].ToString());
            return model;
        }

        public AuthUser GetModel(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select id,[username],[Remark],[password],[Status],[RoleID],[last_login] from authuser where id=@p_id", parameters);
            // Converts only the first row; the result is null when the query returns nothing.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DataConvert(ds.Tables[0].Rows[0]);
            return null;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,[username],[Remark],[password],[Status],[RoleID],[last_login] FROM authuser ");
            // strWhere goes in verbatim after " where ". Blank text returns every user, and null
            // throws NullReferenceException at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // Deletes all rows of authuser with no condition.
            DbHelperSQL.ExecuteSql("delete from authuser");
        }
    }
}
