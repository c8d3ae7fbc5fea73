/*
 * Reads and writes rows of the acc_levelset table through the static DbHelperOleDb helper. Each
 * method builds its own SQL text and OleDbParameter array per call, and nothing is kept between
 * calls. Deletes cascade by hand: removing a record also clears its rows in acc_levelset_emp and
 * acc_levelset_door_group, either with direct SQL or through AccLevelsetDoorGroupDal. Single reads
 * go through GetModel, which hands the first row to DataConvert. DataConvert fills the model
 * column by column and then runs a second join query to collect the distinct device and door pairs
 * linked to that record.
 */
using System;
using System.Data;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
using System.Collections.Generic;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:AccLevelsetDal
    /// </summary>
    public class AccLevelsetDal : IAccLevelset
    {
        /// <summary>
        /// Holds no fields, so instances can be created freely and every call stands on its own.
        /// </summary>
        public AccLevelsetDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 获取最大ID列值
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_levelset"); 
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_levelset");
            strSql.Append(" where id=@p_id");
            // The array holds one Integer parameter bound to the single placeholder in the where
            // clause; the helper decides from the count whether the id is present.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Returns the id of the row whose level_name equals strdata, or -1 when the query yields
        /// nothing; it reads only the single value the helper returns.
        /// </summary>
        public int Search(string strdata)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_levelset ");
            OleDbParameter[] parameters = new OleDbParameter[0];
            // A null strdata throws here. An empty or all-blank strdata adds no where clause, so
            // the query returns an id from the whole table rather than -1.
            if (strdata.Trim() != "")
            {
                strSql.Append(" where level_name=@p_level_name");
                parameters = new OleDbParameter[] {
					new OleDbParameter("@p_level_name", OleDbType.VarChar)};
                parameters[0].Value = strdata;
            }
            object count = DbHelperOleDb.GetSingle(strSql.ToString(), parameters);
            // No matching row gives null and a NULL id gives DBNull; both map to -1. Any other
            // value is parsed through its string form, so "17" becomes 17.
            if (Object.Equals(count, null) || Object.Equals(count, System.DBNull.Value))
            {
                return -1;
            }
            else
            {
                return int.Parse(count.ToString());
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name)
        {
            // Matches level_name exactly as given; unlike Search, blank text is not treated
            // specially.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_levelset");
            strSql.Append(" where level_name=@p_level_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_level_name", OleDbType.VarChar)};
            parameters[0].Value = name;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccLevelset model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_levelset(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,level_name,level_timeseg_id)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_level_name,@p_level_timeseg_id)");
            // OLE DB binds parameters by position, so this array must list values in the same
            // order as the column list above; reordering one without the other writes values into
            // the wrong columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_level_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_level_timeseg_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.level_name;
            parameters[8].Value = model.level_timeseg_id;

            // Returns the count from ExecuteSql, which the other methods here treat as the number
            // of affected rows, not the id of the new row.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccLevelset model)
        {
            // Overwrites every column, including the create and delete fields, with the model's
            // values; rows are matched by model.id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_levelset set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("level_name=@p_level_name,");
            strSql.Append("level_timeseg_id=@p_level_timeseg_id");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_level_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_level_timeseg_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.level_name;
            parameters[8].Value = model.level_timeseg_id;
            // The id is bound last because its placeholder is the last one in the text, in the
            // where clause.
            parameters[9].Value = model.id;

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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = id;

            // Child rows are cleared only when the main row was actually deleted, so an unknown id
            // returns false and touches nothing else; the results of the two child deletes are not
            // checked.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where acclevelset_id=" + id + "");
                AccLevelsetDoorGroupDal dal = new AccLevelsetDoorGroupDal();
                dal.DeleteByAcclevelsetID(id);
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
        public bool DeleteList(string idlist)
        {
            // idlist is a comma-separated list such as "3,7,12", which produces the placeholders
            // @p_id0,@p_id1,@p_id2 and three Integer parameters. An empty entry, as in "3,,7" or a
            // trailing comma, or any non-numeric entry makes int.Parse throw before anything is
            // deleted.
            StringBuilder strSql = new StringBuilder();
            string[] ids = idlist.Split(',');
            OleDbParameter[] parameters = new OleDbParameter[ids.Length];
            StringBuilder names = new StringBuilder();
            for (int i = 0; i < ids.Length; i++)
            {
                parameters[i] = new OleDbParameter("@p_id" + i, OleDbType.Integer, 4);
                parameters[i].Value = int.Parse(ids[i].Trim());
                if (i > 0)
                {
                    names.Append(",");
                }
                names.Append("@p_id" + i);
            }
            strSql.Append("delete from acc_levelset ");
            strSql.Append(" where id in (" + names.ToString() + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                // The same parameter array is reused for both child deletes, because their
                // in-lists use the same placeholder names in the same order.
                DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where acclevelset_id in (" + names.ToString() + ")", parameters);
                DbHelperOleDb.ExecuteSql("delete from acc_levelset_door_group where acclevelset_id in (" + names.ToString() + ")", parameters);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条时间段下面的权限组
        /// </summary>
        public bool DeleteByTimeID(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset ");
            strSql.Append(" where level_timeseg_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = id;
            // The child rows are removed before the parent rows because both subqueries find their
            // targets through acc_levelset.level_timeseg_id; deleting the parents first would
            // leave the subqueries empty. These two deletes run even when no parent row matches.
            DbHelperOleDb.ExecuteSql("delete from acc_levelset_door_group where acclevelset_id in(select id from acc_levelset where level_timeseg_id=" + id + " )");
            DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where acclevelset_id in(select id from acc_levelset where level_timeseg_id=" + id + " )");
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
        /// 绑定门组的权限组数据
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelset DataConvert(DataRow dr)
        {
            // Each column is copied only when its string form is non-empty. A database NULL
            // arrives as DBNull, whose ToString is "", so NULL columns leave the model's defaults
            // in place. DateTime.Parse re-reads the column's string form, so it follows the
            // current culture's date format.
            OBMEVAN.Data.Model.AccLevelset model = new OBMEVAN.Data.Model.AccLevelset();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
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
            if (dr["level_name"] != null && dr["level_name"].ToString() != "")
            {
                model.level_name = dr["level_name"].ToString();
            }
            if (dr["level_timeseg_id"] != null && dr["level_timeseg_id"].ToString() != "")
            {
                model.level_timeseg_id = int.Parse(dr["level_timeseg_id"].ToString());
            }

            // The join keeps only link rows whose accdoor_id matches an acc_door row and whose
            // acclevelset_id equals this model's id. The query runs once for every row converted.
            string sql = "SELECT  door.id,door.door_no,door.device_id,levelset.id,door_group.acclevelset_id, door_group.accdoor_id," +
                "door_group.accdoor_no_exp FROM   acc_door As door,acc_levelset As levelset, acc_levelset_door_group AS door_group " +
                "WHERE   door.id = door_group.accdoor_id and levelset.id  = " + model.id + " and levelset.id = door_group.acclevelset_id";

            DataSet ds = DbHelperOleDb.Query(sql);
            DataTable dt = ds.Tables[0];
            List<string> listdd = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each entry pairs the door's device_id with the link's accdoor_no_exp; for
                // example, device 5 and value 2 give "5_2". Repeats are skipped, so the list holds
                // distinct pairs in first-seen order.
                string strdd = dt.Rows[i]["device_id"].ToString() + "_" + dt.Rows[i]["accdoor_no_exp"].ToString();
                if (!listdd.Contains(strdd))
                {
                    listdd.Add(strdd);
                }
            }

            model.device_door_exp = listdd;
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelset GetModel(int id)
        {
            // The id is written straight into the text; only the first returned row is converted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,level_name,level_timeseg_id ");
            strSql.Append(" from acc_levelset ");
            strSql.Append(" where id=" + id + "");

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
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
            // Returned when the query gives no DataSet, no table or no row.
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The left join keeps records whose level_timeseg_id has no acc_timeseg match, with
            // timeseg_name NULL. Wrapping the join as AA lets strWhere name any output column,
            // timeseg_name included, without a table prefix.
            strSql.Append(" SELECT AA.* FROM(select acc_levelset.id,acc_levelset.change_operator,acc_levelset.change_time,acc_levelset.create_operator,acc_levelset.create_time,acc_levelset.delete_operator,acc_levelset.delete_time,acc_levelset.status,level_name,level_timeseg_id, acc_timeseg.timeseg_name");
            strSql.Append(" FROM acc_levelset left join acc_timeseg on acc_timeseg.id=acc_levelset.level_timeseg_id) AS AA");
            // strWhere is appended as raw SQL, so it must be a complete condition. Blank text
            // returns every row, and null throws.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            // Empties acc_levelset only; its emp and door group rows are left as they are, and the
            // row count is not used.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
