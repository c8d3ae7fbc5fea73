/*
 * Reads and writes rows of the authgroup table (id, name, Permission, Remark) through the static
 * DbHelperOleDb helper. Add and Update draw on one Parameters builder, so both statements receive
 * the same values in the same order. Reads select the four columns and map each DataRow to an
 * AuthGroup with DataConvert. Every method passes values as OleDb parameters except GetList, whose
 * filter is SQL text, and InitTable, which removes all rows.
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
    /// 数据访问类:authgroup (written after DeptAdminDal)
    /// </summary>
    public class AuthGroupDal : IAuthGroup
    {
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "authgroup");
        }

        public bool Exists(int id)
        {
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            return DbHelperOleDb.Exists("select count(1) from authgroup where id=@p_id", parameters);
        }

        public int Add(AuthGroup model)
        {
            string strSql = "insert into authgroup([name],[Permission],[Remark]) values (@p_name,@p_Permission,@p_Remark)";
            // Returns the ExecuteSql result as it stands, the same count that Update turns into a
            // bool with > 0.
            return DbHelperOleDb.ExecuteSql(strSql, Parameters(model, false));
        }

        public bool Update(AuthGroup model)
        {
            string strSql = "update authgroup set [name]=@p_name,[Permission]=@p_Permission,[Remark]=@p_Remark where id=@p_id";
            // @p_id is last in both the SQL text and the array. OleDb binds by position, so the
            // order of the placeholders must match the array.
            return DbHelperOleDb.ExecuteSql(strSql, Parameters(model, true)) > 0;
        }

        private static OleDbParameter[] Parameters(AuthGroup model, bool withId)
        {
            // name is sized 50 and Remark 255. Permission is LongVarChar with no size, so a
            // permission text of any length is passed whole.
            OleDbParameter[] parameters = {
                new OleDbParameter("@p_name", OleDbType.VarChar, 50),
                new OleDbParameter("@p_Permission", OleDbType.LongVarChar),
                new OleDbParameter("@p_Remark", OleDbType.VarChar, 255),
                new OleDbParameter("@p_id", OleDbType.Integer, 4)};
            parameters[0].Value = model.name;
            parameters[1].Value = model.Permission;
            parameters[2].Value = model.Remark;
            parameters[3].Value = model.id;
            // Resizing to three drops @p_id, which works only while it stays the last entry. The
            // insert has exactly three placeholders.
            if (!withId)
                Array.Resize(ref parameters, 3);
            return parameters;
        }

        public bool Delete(int id)
        {
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            return DbHelperOleDb.ExecuteSql("delete from authgroup where id=@p_id", parameters) > 0;
        }

        /// <summary>
        /// idlist: ids separated by commas; each goes in as a parameter.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // A null list is treated as empty. Empty pieces from doubled or trailing commas are
            // dropped, so "4,,9," gives the two ids 4 and 9.
            string[] ids = (idlist ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Returning false here avoids building an "in ()" clause when no ids remain.
            if (ids.Length == 0)
                return false;
            OleDbParameter[] parameters = new OleDbParameter[ids.Length];
            string[] names = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Placeholders are numbered per id. For example, "4, 9" yields "in
                // (@p_id0,@p_id1)" with values 4 and 9.
                names[i] = "@p_id" + i;
                parameters[i] = new OleDbParameter(names[i], OleDbType.Integer, 4);
                // After trimming, a non-numeric piece makes int.Parse throw FormatException before
                // the delete is sent.
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            // True as soon as one row goes, even if other listed ids matched nothing.
            return DbHelperOleDb.ExecuteSql("delete from authgroup where id in (" + string.Join(",", names) + ")", parameters) > 0;
        }

        public AuthGroup DataConvert(DataRow dr)
        {
            AuthGroup model = new AuthGroup();
            // Each column is copied only when non-empty. A null column gives an empty string
            // through DBNull.ToString(), so the model keeps its default; an empty text column
            // likewise leaves the property unset rather than "".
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
            OleDbParameter[] parameters = { new OleDbParameter("@p_id", OleDbType.Integer, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperOleDb.Query("select id,[name],[Permission],[Remark] from authgroup where id=@p_id", parameters);
            // A missing id returns null rather than an empty AuthGroup.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DataConvert(ds.Tables[0].Rows[0]);
            return null;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,[name],[Permission],[Remark] FROM authgroup ");
            // strWhere must not be null, since Trim would throw. An empty string means no filter;
            // other text follows "where" as it stands.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // Removes all rows of authgroup unconditionally and reports nothing back.
            DbHelperOleDb.ExecuteSql("delete from authgroup");
        }
    }
}
