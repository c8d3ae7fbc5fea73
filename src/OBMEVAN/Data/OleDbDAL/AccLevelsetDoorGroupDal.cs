/*
 * Reads and writes acc_levelset_door_group rows. Each row links an acc_levelset record to an
 * acc_door row through accdoor_id, and also stores accdoor_no_exp, accdoor_device_id and a time
 * segment id. Most methods build parameterised SQL and run it through DbHelperOleDb;
 * AccLevelsetDal.Delete calls DeleteByAcclevelsetID here to clear the links of a record it
 * removed. GetLevelsetMachineIdDic folds the links into a map from record id to distinct device
 * ids. AccLevelsetDoorGroup_Addnew inserts many rows through an ADODB recordset opened with
 * DbHelperADODB's connection string instead of DbHelperOleDb.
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
    /// 数据访问类:AccLevelsetDoorGroupDal
    /// </summary>
    public class AccLevelsetDoorGroupDal : IAccLevelsetDoorGroup
    {
        /// <summary>
        /// Holds no state; every call builds its own SQL and parameters.
        /// </summary>
        public AccLevelsetDoorGroupDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 获取最大ID列值
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_levelset_door_group");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_levelset_door_group");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
        {
            // The id column is not written, so the database supplies it. OLE DB binds by position,
            // so the parameter array must follow the column order above.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_levelset_door_group(");
            strSql.Append("acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id)");
            strSql.Append(" values (");
            strSql.Append("@acclevelset_id,@accdoor_id,@accdoor_no_exp,@accdoor_device_id,@level_timeseg_id)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_no_exp", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_device_id", OleDbType.Integer,4),
					new OleDbParameter("@level_timeseg_id", OleDbType.Integer,4)};
            parameters[0].Value = model.acclevelset_id;
            parameters[1].Value = model.accdoor_id;
            parameters[2].Value = model.accdoor_no_exp;
            parameters[3].Value = model.accdoor_device_id;
            parameters[4].Value = model.level_timeseg_id;

            // Returns the ExecuteSql count, not the new row's id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
        {
            // Rows are matched by model.id, and every other column is overwritten from the model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_levelset_door_group set ");
            strSql.Append("id=@p_id,");
            strSql.Append("acclevelset_id=@p_acclevelset_id,");
            strSql.Append("accdoor_id=@p_accdoor_id,");
            strSql.Append("accdoor_no_exp=@accdoor_no_exp,");
            strSql.Append("accdoor_device_id=@accdoor_device_id,");
            strSql.Append("level_timeseg_id=@level_timeseg_id");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@p_accdoor_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_no_exp", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_device_id", OleDbType.Integer,4),
					new OleDbParameter("@level_timeseg_id", OleDbType.Integer,4)};
            parameters[0].Value = model.id;
            parameters[1].Value = model.acclevelset_id;
            parameters[2].Value = model.accdoor_id;
            parameters[3].Value = model.accdoor_no_exp;
            parameters[4].Value = model.accdoor_device_id;
            parameters[5].Value = model.level_timeseg_id;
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
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = id;

            // True only when a row with that id was removed.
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
        /// 根据权限组Id删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteByAcclevelsetID(int id)
        {
            // Removes every link of one record. It returns false when the record had none, a
            // result that AccLevelsetDal.Delete does not check.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where acclevelset_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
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
        /// 根据门Id删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteByDoorID(int id)
        {
            // Removes the links of one door across all records.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where accdoor_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Same input format as AccLevelsetDal.DeleteList, so "3,7" becomes @p_id0,@p_id1. Any
            // empty or non-numeric entry throws; this method deletes no other tables.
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
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where id in (" + names.ToString() + ")  ");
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
        /// 绑定数据
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelsetDoorGroup DataConvert(DataRow dr)
        {
            // NULL columns arrive as DBNull, whose string is empty, so they keep the model's
            // defaults; every other column must hold integer text or int.Parse throws.
            OBMEVAN.Data.Model.AccLevelsetDoorGroup model = new OBMEVAN.Data.Model.AccLevelsetDoorGroup();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["acclevelset_id"] != null && dr["acclevelset_id"].ToString() != "")
            {
                model.acclevelset_id = int.Parse(dr["acclevelset_id"].ToString());
            }
            if (dr["accdoor_id"] != null && dr["accdoor_id"].ToString() != "")
            {
                model.accdoor_id = int.Parse(dr["accdoor_id"].ToString());
            }
            if (dr["accdoor_no_exp"] != null && dr["accdoor_no_exp"].ToString() != "")
            {
                model.accdoor_no_exp = int.Parse(dr["accdoor_no_exp"].ToString());
            }
            if (dr["accdoor_device_id"] != null && dr["accdoor_device_id"].ToString() != "")
            {
                model.accdoor_device_id = int.Parse(dr["accdoor_device_id"].ToString());
            }
            if (dr["level_timeseg_id"] != null && dr["level_timeseg_id"].ToString() != "")
            {
                model.level_timeseg_id = int.Parse(dr["level_timeseg_id"].ToString());
            }
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelsetDoorGroup GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id");
            strSql.Append(" from acc_levelset_door_group ");
            // Builds the id into the text and converts only the first row; an id with no row gives
            // null.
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
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id");
            strSql.Append(" FROM acc_levelset_door_group ");
            // strWhere is raw SQL appended after where. Blank text returns all rows, and null
            // throws.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取权限组-对应设备Id集合的字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, List<int>> GetLevelsetMachineIdDic()
        {
            Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();

            StringBuilder strSql = new StringBuilder();
            // The subqueries drop links whose record no longer exists in acc_levelset or whose
            // device appears in no acc_door row. Grouping by the pair removes duplicate link rows:
            // for example, rows (1,5),(1,5),(1,6),(2,5) yield {1:[5,6], 2:[5]}.
            strSql.Append("Select acclevelset_id,accdoor_device_id from acc_levelset_door_group ");
            strSql.Append("Where acclevelset_id in(Select id from acc_levelset) ");
            strSql.Append("And accdoor_device_id in(Select device_id from acc_door) ");
            strSql.Append("Group by  acclevelset_id,accdoor_device_id ");
            DataTable dt = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
            int acclevelset_id;
            int accdoor_device_id;
            foreach (DataRow row in dt.Rows)
            {
                // NULL or non-integer values fail TryParse because DBNull's string form is empty,
                // so such rows are skipped instead of throwing.
                if (!int.TryParse(row["acclevelset_id"].ToString(), out acclevelset_id))
                {
                    continue;
                }
                if (!int.TryParse(row["accdoor_device_id"].ToString(), out accdoor_device_id))
                {
                    continue;
                }
                if (dic.ContainsKey(acclevelset_id))
                {
                    // This duplicate check repeats what the group by already guarantees, so each
                    // device id appears at most once per record.
                    if (!dic[acclevelset_id].Contains(accdoor_device_id))
                    {
                        dic[acclevelset_id].Add(accdoor_device_id);
                    }
                }
                else
                {
                    // The first device of a record creates its list.
                    dic.Add(acclevelset_id, new List<int>());
                    dic[acclevelset_id].Add(accdoor_device_id);
                }
            }
            return dic;
        }


        #endregion  BasicMethod

        public void InitTable()
        {
            // Clears every link row regardless of whether the records or doors still exist; the
            // row count is not used.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        public bool AccLevelsetDoorGroup_Addnew(List<OBMEVAN.Data.Model.AccLevelsetDoorGroup> list)
        {
            // Uses the ADODB connection string, so this method may reach the database by another
            // path than DbHelperOleDb.
            string dbconn = OBMEVAN.Data.DBUtility.DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset rsRecordset = new ADODB.Recordset();
            try
            {
                conn.Open(dbconn, "", "", 0);
                rsRecordset.Open("acc_levelset_door_group", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                OBMEVAN.Data.Model.AccLevelsetDoorGroup model;

                // Missing.Value stands for an omitted optional COM argument, so AddNew and Update
                // work with the fields set one by one below.
                object oMissing = System.Reflection.Missing.Value;

                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];

                    // Each row is begun by AddNew, filled, and written by its own Update call; id
                    // is left to the database. An empty list opens and closes the table and
                    // returns true.
                    rsRecordset.AddNew(oMissing, oMissing);
                    rsRecordset.Fields["acclevelset_id"].Value = model.acclevelset_id;
                    rsRecordset.Fields["accdoor_id"].Value = model.accdoor_id;
                    rsRecordset.Fields["accdoor_no_exp"].Value = model.accdoor_no_exp;
                    rsRecordset.Fields["accdoor_device_id"].Value = model.accdoor_device_id;
                    rsRecordset.Fields["level_timeseg_id"].Value = model.level_timeseg_id;
                    rsRecordset.Update(oMissing, oMissing);
                }
                rsRecordset.Close();
                conn.Close();
                return true;
            }
            catch (Exception)
            {
                // Any failure returns false. Rows written by earlier Update calls are not undone
                // by this method.
                return false;
            }
        }



    }
}
