/*
 * Reads and writes rows of the authuser table (username, Remark, password, Status, RoleID,
 * last_login, keyed by id) through the static DbHelperOleDb helper. Add and Update both use one
 * Parameters builder, so the six value columns go to each statement in the same order. Reads
 * select all seven columns and turn a DataRow into an AuthUser with DataConvert. Every method
 * passes values as OleDb parameters except GetList, whose filter is SQL text, and InitTable, which
 * deletes every row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:authuser (written after DeptAdminDal)
    /// </summary>
    public class AuthUserDal : IAuthUser
    {
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "authuser");
        }

        public bool Exists(int id)
        {
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            return DbHelperOleDb.Exists("select count(1) from authuser where id=@p_id", parameters);
        }

        public int Add(AuthUser model)
        {
            string strSql = "insert into authuser([username],[Remark],[password],[Status],[RoleID],[last_login]) values (@p_username,@p_Remark,@p_password,@p_Status,@p_RoleID,@p_last_login)";
            // Returns the raw ExecuteSql result, the same count that Update and Delete compare
            // with 0.
            return DbHelperOleDb.ExecuteSql(strSql, Parameters(model, false));
        }

        public bool Update(AuthUser model)
        {
            string strSql = "update authuser set [username]=@p_username,[Remark]=@p_Remark,[password]=@p_password,[Status]=@p_Status,[RoleID]=@p_RoleID,[last_login]=@p_last_login where id=@p_id";
            // The six value placeholders come first and @p_id last, matching the array. OleDb
            // binds by position, not by name, so reordering one side alone would shift every value
            // into the wrong column.
            return DbHelperOleDb.ExecuteSql(strSql, Parameters(model, true)) > 0;
        }

        private static OleDbParameter[] Parameters(AuthUser model, bool withId)
        {
            // The entries follow the order of the column list in both SQL statements. last_login
            // is typed as OleDbType.Date, so the value is sent as a date, not as text.
            OleDbParameter[] parameters = {
                new OleDbParameter("@p_username", OleDbType.VarChar, 50),
                new OleDbParameter("@p_Remark", OleDbType.VarChar, 255),
                new OleDbParameter("@p_password", OleDbType.VarChar, 50),
                new OleDbParameter("@p_Status", OleDbType.Integer, 4),
                new OleDbParameter("@p_RoleID", OleDbType.Integer, 4),
                new OleDbParameter("@p_last_login", OleDbType.Date),
                new OleDbParameter("@p_id", OleDbType.Integer, 4)};
            parameters[0].Value = model.username;
            parameters[1].Value = model.Remark;
            parameters[2].Value = model.password;
            parameters[3].Value = model.Status;
            parameters[4].Value = model.RoleID;
            parameters[5].Value = model.last_login;
            parameters[6].Value = model.id;
            // Resizing to six keeps the value columns and drops @p_id, which must stay last for
            // this to work. The insert has six placeholders.
            if (!withId)
                Array.Resize(ref parameters, 6);
            return parameters;
        }

        public bool Delete(int id)
        {
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            return DbHelperOleDb.ExecuteSql("delete from authuser where id=@p_id", parameters) > 0;
        }

        /// <summary>
        /// idlist: ids separated by commas; each goes in as a parameter.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // A null list is treated as empty. Empty pieces are dropped, so ",5,8" gives the two
            // ids 5 and 8.
            string[] ids = (idlist ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // No ids means no statement, since "in ()" would not be valid, so the method returns
            // false.
            if (ids.Length == 0)
                return false;
            OleDbParameter[] parameters = new OleDbParameter[ids.Length];
            string[] names = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // One placeholder per id. For example, "5, 8" gives @p_id0 = 5 and @p_id1 = 8
                // inside "in (@p_id0,@p_id1)".
                names[i] = "@p_id" + i;
                parameters[i] = new OleDbParameter(names[i], OleDbType.Integer, 4);
                // A piece that is not a number makes int.Parse throw FormatException before
                // anything is deleted.
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            // True when any row was deleted, even if some listed ids matched none.
            return DbHelperOleDb.ExecuteSql("delete from authuser where id in (" + string.Join(",", names) + ")", parameters) > 0;
        }

        public AuthUser DataConvert(DataRow dr)
        {
            AuthUser model = new AuthUser();
            // Columns are copied only when their text is non-empty. A null column becomes ""
            // through DBNull.ToString(), so the model keeps its default value.
            if (dr["id"] != null && dr["id"].ToString() != "")
                model.id = int.Parse(dr["id"].ToString());
            if (dr["username"] != null && dr["username"].ToString() != "")
                model.username = dr["username"].ToString();
            if (dr["Remark"] != null && dr["Remark"].ToString() != "")
                model.Remark = dr["Remark"].ToString();
            if (dr["password"] != null && dr["password"].ToString() != "")
                model.password = dr["password"].ToString();
            if (dr["Status"] != null && dr["Status"].ToString() != "")
                model.Status = int.Parse(dr["Status"].ToString());
            if (dr["RoleID"] != null && dr["RoleID"].ToString() != "")
                model.RoleID = int.Parse(dr["RoleID"].ToString());
            // The date is turned into text and read back with DateTime.Parse, both in the current
            // culture. This round trip drops fractions of a second, so 10:15:30.250 becomes
            // 10:15:30.
            if (dr["last_login"] != null && dr["last_login"].ToString() != "")
                model.last_login = DateTime.Parse(dr["last_login"].ToString());
            return model;
        }

        public AuthUser GetModel(int id)
        {
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperOleDb.Query("select id,[username],[Remark],[password],[Status],[RoleID],[last_login] from authuser where id=@p_id", parameters);
            // An id with no row returns null instead of an empty AuthUser.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DataConvert(ds.Tables[0].Rows[0]);
            return null;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,[username],[Remark],[password],[Status],[RoleID],[last_login] FROM authuser ");
            // A null strWhere throws at Trim, so pass "" for no filter. Any other text is added
            // after "where" as it stands.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // Clears the whole authuser table with no condition and gives no count of removed
            // rows.
            DbHelperOleDb.ExecuteSql("delete from authuser");
        }
    }
}
