/*
 * Manages acc_levelset_door_group, the link rows that tie an access level to a door, the door's
 * number and device, and a time segment. Each row goes through parameterized commands, except the
 * list deletes, which use normalised id lists, and GetList, which takes a raw filter.
 * GetLevelsetMachineIdDic groups the link rows into a map from level id to device ids, and keeps
 * only links whose level and device still exist. AccLevelsetDoorGroup_Addnew is a separate bulk
 * insert path. It opens its own OLE DB connection built from the helper's connection string and
 * writes the rows one at a time through an ADO recordset.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelsetDoorGroup
	/// </summary>
	public class AccLevelsetDoorGroupDal:OBMEVAN.Data.IDAL.IAccLevelsetDoorGroup
	{
		public AccLevelsetDoorGroupDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Reads the largest id of this table through the helper.
		return OBMEVAN.Data.DBUtility.DbHelperSQL.GetMaxID("id", "acc_levelset_door_group"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_levelset_door_group");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return OBMEVAN.Data.DBUtility.DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset_door_group(");
			// id is not inserted, so the database has to generate it. Parameter names here have no
			// p_ prefix, unlike Update's first three.
			strSql.Append("acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id)");
			strSql.Append(" values (");
			strSql.Append("@acclevelset_id,@accdoor_id,@accdoor_no_exp,@accdoor_device_id,@level_timeseg_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@accdoor_id", SqlDbType.Int,4),
					new SqlParameter("@accdoor_no_exp", SqlDbType.Int,4),
					new SqlParameter("@accdoor_device_id", SqlDbType.Int,4),
					new SqlParameter("@level_timeseg_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.accdoor_id;
			parameters[2].Value = model.accdoor_no_exp;
			parameters[3].Value = model.accdoor_device_id;
            parameters[4].Value = model.level_timeseg_id;
			return OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_levelset_door_group set ");
			// id is set to the same value used in the where clause, so the row keeps its id while
			// every other column is overwritten.
			strSql.Append("id=@p_id,");
			strSql.Append("acclevelset_id=@p_acclevelset_id,");
			strSql.Append("accdoor_id=@p_accdoor_id,");
			strSql.Append("accdoor_no_exp=@accdoor_no_exp,");
			strSql.Append("accdoor_device_id=@accdoor_device_id,");
			strSql.Append("level_timeseg_id=@level_timeseg_id ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4),
					new SqlParameter("@p_acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@p_accdoor_id", SqlDbType.Int,4),
					new SqlParameter("@accdoor_no_exp", SqlDbType.Int,4),
					new SqlParameter("@accdoor_device_id", SqlDbType.Int,4),
                    new SqlParameter("@level_timeseg_id", SqlDbType.Int,4)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.acclevelset_id;
			parameters[2].Value = model.accdoor_id;
			parameters[3].Value = model.accdoor_no_exp;
			parameters[4].Value = model.accdoor_device_id;
            parameters[5].Value = model.level_timeseg_id;
			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rowsAffected > 0)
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
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_door_group ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rowsAffected > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
        /// <summary>
        /// Removes every link of one level. False means that level had no links, which is not an
        /// error.
        /// </summary>
        public bool DeleteByAcclevelsetID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where acclevelset_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rowsAffected = OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rowsAffected > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Removes a door from every level that contains it, and returns false when no link
        /// referenced the door.
        /// </summary>
        public bool DeleteByDoorID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where accdoor_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rowsAffected = OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rowsAffected > 0)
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
		public bool DeleteList(string idlist )
		{
			// Normalises the list as in ToIdList below. Non-numeric input throws before the delete
			// runs.
			idlist = ToIdList(idlist);
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_door_group ");
			strSql.Append(" where id in ("+idlist + ")  ");
			int rowsAffected=OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString());
			if (rowsAffected > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// For example " 4,5 " becomes "4,5", and "a,5" throws FormatException, so only digits and
		/// commas reach the IN clause.
		/// </summary>
		private static string ToIdList(string idlist)
		{
			List<string> ids = new List<string>();
			foreach (string part in idlist.Split(','))
			{
				ids.Add(int.Parse(part.Trim()).ToString());
			}
			return string.Join(",", ids.ToArray());
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLevelsetDoorGroup DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccLevelsetDoorGroup model=new OBMEVAN.Data.Model.AccLevelsetDoorGroup();
			// Null or empty columns keep the model's defaults. Non-empty values must parse as int,
			// or int.Parse throws.
			if(dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if(dr["acclevelset_id"]!=null && dr["acclevelset_id"].ToString()!="")
			{
				model.acclevelset_id=int.Parse(dr["acclevelset_id"].ToString());
			}
			if(dr["accdoor_id"]!=null && dr["accdoor_id"].ToString()!="")
			{
				model.accdoor_id=int.Parse(dr["accdoor_id"].ToString());
			}
			if(dr["accdoor_no_exp"]!=null && dr["accdoor_no_exp"].ToString()!="")
			{
				model.accdoor_no_exp=int.Parse(dr["accdoor_no_exp"].ToString());
			}
			if(dr["accdoor_device_id"]!=null && dr["accdoor_device_id"].ToString()!="")
			{
				model.accdoor_device_id=int.Parse(dr["accdoor_device_id"].ToString());
			}
			if(dr["level_timeseg_id"]!=null && dr["level_timeseg_id"].ToString()!="")
			{
				model.level_timeseg_id=int.Parse(dr["level_timeseg_id"].ToString());
			}
		
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLevelsetDoorGroup GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id ");
			strSql.Append(" from acc_levelset_door_group ");
			// id is an int, so the inline value is always numeric. Only the first matching row is
			// converted, and null is returned when none exists.
			strSql.Append(" where id="+id+"" );
			DataSet ds=OBMEVAN.Data.DBUtility.DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id ");
			strSql.Append(" FROM acc_levelset_door_group ");
			if(strWhere.Trim()!="")
			{
				// The filter text is appended unchanged, and a blank filter returns the whole
				// table.
				strSql.Append(" where "+strWhere);
			}
			return OBMEVAN.Data.DBUtility.DbHelperSQL.Query(strSql.ToString());
		}
       
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> GetLevelsetMachineIdDic()
        {
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> retndic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();

            int acclevelset_id = 0;
            int accdoor_device_id = 0;

            StringBuilder strSql = new StringBuilder();
            DataTable tbl;

            strSql.Append("Select acclevelset_id,accdoor_device_id from acc_levelset_door_group ");
            // Links whose level was deleted, or whose device no longer has any door in acc_door,
            // are left out. Group by makes each level and device pair appear once.
            strSql.Append("Where acclevelset_id in(Select id from acc_levelset) ");
            strSql.Append("And accdoor_device_id in(Select device_id from acc_door) ");
            strSql.Append("Group by  acclevelset_id,accdoor_device_id ");

            tbl = OBMEVAN.Data.DBUtility.DbHelperSQL.Query(strSql.ToString()).Tables[0];

            foreach (System.Data.DataRow tmrow in tbl.Rows)
            {
                // Rows whose ids are NULL or not numeric are skipped, not reported.
                if (int.TryParse(tmrow["acclevelset_id"].ToString(), out acclevelset_id) == false)
                {
                    continue;
                }
                if (int.TryParse(tmrow["accdoor_device_id"].ToString(), out accdoor_device_id) == false)
                {
                    continue;
                }

                // Builds level to devices, so rows (1,10), (1,11), (2,10) give {1: [10, 11], 2:
                // [10]}. The Contains check keeps each device list free of duplicates.
                if (retndic.ContainsKey(acclevelset_id) == true)
                {
                    if (retndic[acclevelset_id].Contains(accdoor_device_id) == false)
                    {
                        retndic[acclevelset_id].Add(accdoor_device_id);
                    }
                }
                else
                {
                    retndic.Add(acclevelset_id, new System.Collections.Generic.List<int>());
                    retndic[acclevelset_id].Add(accdoor_device_id);
                }
            }
            return retndic;
        }

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Empties the whole link table in one statement, and any count the helper returns is
            // ignored.
            strSql.Append("truncate table acc_levelset_door_group");
            int rowsAffected = OBMEVAN.Data.DBUtility.DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量新增-使用ADO批量新增数据（速度快）
        /// </summary>
        /// <param name="list">数据列表</param>
        /// <returns></returns>
        public bool AccLevelsetDoorGroup_Addnew(System.Collections.Generic.List<OBMEVAN.Data.Model.AccLevelsetDoorGroup> list)
        {
            string connstr = DbHelperSQL.connectionString;
            ADODB.Connection conn = new ADODB.ConnectionClass();
            ADODB.Recordset rs = new ADODB.RecordsetClass();
            try
            {
                // Converts the SqlClient connection string for the SQLOLEDB provider. It removes
                // the exact text "Integrated Security=false;" and renames Database to Initial
                // Catalog. Other spellings of those keys pass through unchanged.
                connstr = "Provider=SQLOLEDB;" + connstr.Replace("Integrated Security=false;", "").Replace("Database", "Initial Catalog");
                conn.ConnectionString = connstr;
                conn.Open(null, null, null, 0);
                // Opens the table itself as the source (option 2, adCmdTable) with a keyset cursor
                // and optimistic locking, so AddNew and Update can write rows directly.
                rs.Open("acc_levelset_door_group", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                object missing = System.Reflection.Missing.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.AccLevelsetDoorGroup item = list[i];

                    // Each item is its own AddNew and Update, which makes one database write per
                    // row. id is not set and is left to the database.
                    rs.AddNew(missing, missing);
                    rs.Fields["acclevelset_id"].Value = item.acclevelset_id;
                    rs.Fields["accdoor_id"].Value = item.accdoor_id;
                    rs.Fields["accdoor_no_exp"].Value = item.accdoor_no_exp;
                    rs.Fields["accdoor_device_id"].Value = item.accdoor_device_id;
                    rs.Fields["level_timeseg_id"].Value = item.level_timeseg_id;
                    rs.Update(missing, missing);
                }
                rs.Close();
                conn.Close();
                return true;
            }
            catch (Exception)
            {
                // Any exception returns false. Rows already written before the failure stay in the
                // table, so a retry with the same list can insert duplicates.
                return false;
            }
           
        }
		#endregion  BasicMethod
	}
}
