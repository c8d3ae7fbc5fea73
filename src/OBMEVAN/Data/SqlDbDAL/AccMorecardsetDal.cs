/*
 * Reads and writes rows of the acc_morecardset table through the static DbHelperSQL helper; each
 * row is a named combination (comb_name, CombNo) tied to a door_id and carries create, change and
 * delete audit columns. Writes bind model fields to typed SqlParameters in a fixed order. Reads
 * return a DataSet, and DataConvert maps its rows to AccMorecardset models; GetModel reuses
 * DataConvert for a single row. Delete also clears related combination-group rows through
 * AccMorecardGroupDal. DeleteList expands a comma-separated id string into numbered parameters
 * with BuildIdParameters. The class keeps no fields, so calls share no state.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:AccMorecardsetDal  组合开门管理模块中的组
    /// </summary>
    public class AccMorecardsetDal : IAccMorecardset
    {
        public AccMorecardsetDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "acc_morecardset");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts matching rows instead of fetching them; the result of DbHelperSQL.Exists on
            // that count query is returned as is.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardset");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        public bool Exists(string name)
        {
            // Looks up by comb_name instead of id, so a name can be checked before adding or
            // renaming a combination; how case is compared follows the column's collation.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardset");
            strSql.Append(" where comb_name=@p_comb_name");
            // No size is given, so SqlClient sizes this NVarChar parameter from the length of the
            // assigned string.
            SqlParameter[] parameters = {
					new SqlParameter("@p_comb_name", SqlDbType.NVarChar  )			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMorecardset model)
        {
            // id is not in the column list, so the caller never supplies it, and the ExecuteSql
            // result is returned rather than the new row's id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_morecardset(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name,CombNo)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_door_id,@p_comb_name,@p_CombNo)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_door_id", SqlDbType.Int,4),
					new SqlParameter("@p_comb_name", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_CombNo",SqlDbType.Int,4)};
            // Values are assigned by array index, so this order must match the parameter array
            // above, even though the SQL binds the parameters by name.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.door_id;
            parameters[8].Value = model.comb_name;
            parameters[9].Value = model.CombNo;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccMorecardset model)
        {
            // Overwrites every column from the model, including create_operator and create_time,
            // so a model built from scratch rather than loaded through GetModel replaces the
            // stored audit values with whatever it holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_morecardset set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("door_id=@p_door_id,");
            strSql.Append("comb_name=@p_comb_name");
            strSql.Append(",CombNo=@p_CombNo");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_door_id", SqlDbType.Int,4),
					new SqlParameter("@p_comb_name", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_CombNo",SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.door_id;
            parameters[8].Value = model.comb_name;
            parameters[9].Value = model.CombNo;
            // id is the last parameter and only selects the row in the WHERE clause; it is never
            // written.
            parameters[10].Value = model.id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // Returns true only when the WHERE clause matched at least one row; an id not in the
            // table gives false, not an exception.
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
            strSql.Append("delete from acc_morecardset ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // The group cleanup below runs only after a set row was actually deleted, so a missing
            // id returns false and leaves the group records untouched.
            if (rows > 0)
            {
                //删除多重组合记录表中的相关数据
               AccMorecardGroupDal dal= new AccMorecardGroupDal();
               // Removes group records keyed by this set's id; its result is ignored, so the true
               // returned below reports only the deletion of the set row.
               dal.DeleteByCmbID(id);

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
            StringBuilder strSql = new StringBuilder();
            List<SqlParameter> parameters = new List<SqlParameter>();
            strSql.Append("delete from acc_morecardset ");
            // One parameter is made per listed id, so for example "4,9" produces "where id in
            // (@p_id0,@p_id1)".
            strSql.Append(" where id in (" + BuildIdParameters(idlist, "@p_id", parameters) + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters.ToArray());
            if (rows > 0)
            {
                // Returns true if any listed id was removed; ids that are absent from the table
                // are skipped silently.
                return true;
            }
            else
            {
                return false;
            }
        }

        private static string BuildIdParameters(string idList, string prefix, List<SqlParameter> parameters)
        {
            string[] items = idList.Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = prefix + i;
                SqlParameter p = new SqlParameter(names[i], SqlDbType.Int, 4);
                p.Value = int.Parse(items[i].Trim());
                parameters.Add(p);
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// Copies each column into the model only when it is neither null nor empty text. A
        /// database NULL arrives as DBNull, whose ToString is "", so those fields keep the model's
        /// defaults. All eleven named columns must exist in the row's table, or the DataRow indexer
        /// throws.
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardset DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.AccMorecardset model = new OBMEVAN.Data.Model.AccMorecardset();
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
                // Dates pass through ToString and back through DateTime.Parse, both in the current
                // culture; the default format has no fractional seconds, so sub-second precision
                // is lost.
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
            if (dr["door_id"] != null && dr["door_id"].ToString() != "")
            {
                model.door_id = int.Parse(dr["door_id"].ToString());
            }
            if (dr["comb_name"] != null && dr["comb_name"].ToString() != "")
            {
                model.comb_name = dr["comb_name"].ToString();
            }
            if (dr["CombNo"] != null && dr["CombNo"].ToString() != "")
            {
                model.CombNo = int.Parse(dr["CombNo"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardset GetModel(int id)
        {

            // id is an int, so concatenating it can add only a number to the query text; only the
            // first returned row is converted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
            strSql.Append(" ,CombNo ");
            strSql.Append(" from acc_morecardset ");
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // Each level is checked, so a missing DataSet, no tables or no rows all end in null
            // rather than an exception.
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
            // This column list matches what DataConvert reads, so rows from the returned DataSet
            // can be passed to it.
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,door_id,comb_name ");
            strSql.Append(" ,CombNo ");
            strSql.Append(" FROM acc_morecardset ");
            // A blank or whitespace-only strWhere returns every row. Any other text is appended
            // after "where" verbatim, so it must be a complete condition such as "door_id=3". A
            // null strWhere throws NullReferenceException at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Init初始化表记录
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate removes every row in one statement; nothing here touches the related group
            // records.
            strSql.Append("truncate table acc_morecardset");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
