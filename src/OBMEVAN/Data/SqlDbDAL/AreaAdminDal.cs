/*
 * Reads and writes areaadmin rows, each pairing a user_id with an area_id, through DbHelperSQL.
 * Insert and update share one parameter builder that keeps the id parameter only for updates.
 * Batch delete turns a comma-separated id string into one typed parameter per id instead of
 * splicing the ids into SQL. DataConvert maps a result row to an AreaAdmin model for GetModel.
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
    /// 数据访问类:areaadmin (written after DeptAdminDal)
    /// </summary>
    public class AreaAdminDal : IAreaAdmin
    {
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "areaadmin");
        }

        public bool Exists(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.Exists("select count(1) from areaadmin where id=@p_id", parameters);
        }

        public int Add(AreaAdmin model)
        {
            // id is not inserted, so its value comes from the database.
            string strSql = "insert into areaadmin([user_id],[area_id]) values (@p_user_id,@p_area_id)";
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, false));
        }

        public bool Update(AreaAdmin model)
        {
            string strSql = "update areaadmin set [user_id]=@p_user_id,[area_id]=@p_area_id where id=@p_id";
            // true when a row with model.id was changed.
            return DbHelperSQL.ExecuteSql(strSql, Parameters(model, true)) > 0;
        }

        private static SqlParameter[] Parameters(AreaAdmin model, bool withId)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@p_user_id", SqlDbType.Int, 4),
                new SqlParameter("@p_area_id", SqlDbType.Int, 4),
                new SqlParameter("@p_id", SqlDbType.Int, 4)};
            parameters[0].Value = model.user_id;
            parameters[1].Value = model.area_id;
            parameters[2].Value = model.id;
            if (!withId)
                Array.Resize(ref parameters, 2);
            return parameters;
        }

        public bool Delete(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql("delete from areaadmin where id=@p_id", parameters) > 0;
        }

        /// <summary>
        /// idlist: ids separated by commas; each goes in as a parameter.
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Empty entries are dropped, so "4,,9" gives two ids, and null or "" gives none and
            // returns false; each id is trimmed and parsed with int.Parse, which throws
            // FormatException on text such as "a".
            string[] ids = (idlist ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0)
                return false;
            SqlParameter[] parameters = new SqlParameter[ids.Length];
            string[] names = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // Example: "4, 9" names @p_id0 and @p_id1 and builds "delete from areaadmin where
                // id in (@p_id0,@p_id1)".
                names[i] = "@p_id" + i;
                parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
                parameters[i].Value = int.Parse(ids[i].Trim());
            }
            return DbHelperSQL.ExecuteSql("delete from areaadmin where id in (" + string.Join(",", names) + ")", parameters) > 0;
        }

        public AreaAdmin DataConvert(DataRow dr)
        {
            AreaAdmin model = new AreaAdmin();
            // NULL columns arrive as DBNull, whose ToString() is empty, so those fields keep the
            // model default.
            if (dr["id"] != null && dr["id"].ToString() != "")
                model.id = int.Parse(dr["id"].ToString());
            if (dr["user_id"] != null && dr["user_id"].ToString() != "")
                model.user_id = int.Parse(dr["user_id"].ToString());
            if (dr["area_id"] != null && dr["area_id"].ToString() != "")
                model.area_id = int.Parse(dr["area_id"].ToString());
            return model;
        }

        public AreaAdmin GetModel(int id)
        {
            SqlParameter[] parameters = { new SqlParameter("@p_id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select id,[user_id],[area_id] from areaadmin where id=@p_id", parameters);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return DataConvert(ds.Tables[0].Rows[0]);
            return null;
        }

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,[user_id],[area_id] FROM areaadmin ");
            // A blank strWhere lists every row; otherwise it is appended after where as given, and
            // a null one throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // Deletes every areaadmin row.
            DbHelperSQL.ExecuteSql("delete from areaadmin");
        }
    }
}
