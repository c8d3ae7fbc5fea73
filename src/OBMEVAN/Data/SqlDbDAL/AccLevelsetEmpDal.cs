/*
 * Reads and writes rows of acc_levelset_emp, each row pairing an acclevelset_id with an
 * employee_id. Single-row inserts, updates and deletes bind typed SqlParameters and mostly run
 * through DbHelperSQL. AddEx and the batched list Add use DbHelperSqlDbEx, whose Open/Close a
 * caller can also drive through IsConnectDb. AccLevelsetEmp_Addnew is a separate bulk path that
 * inserts through an ADODB recordset. Reads return a DataSet, a model built by DataConvert, or a
 * per-employee lookup built by GetUserLevelsetIdDic.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;

namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelsetEmp
	/// </summary>
	public class AccLevelsetEmpDal:IAccLevelsetEmp
	{
		public AccLevelsetEmpDal()
		{}
		#region  BasicMethod
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("id", "acc_levelset_emp"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_levelset_emp");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The query counts rows with this id, and DbHelperSQL.Exists turns that count into the
			// boolean.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一批数据
		/// </summary>
		public void Add(List<OBMEVAN.Data.Model.AccLevelsetEmp> list)
		{
			// A null or empty list returns here, before any connection is opened.
			if (list == null || list.Count <= 0)
				return;

            StringBuilder strSql = new StringBuilder();
            // The DbHelperSqlDbEx connection is opened once before the loop so each batched
            // ExecuteSql inside it runs while it is open; it is closed right after the loop.
            DbHelperSqlDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.AccLevelsetEmp model = list[i];
                strSql.Append("insert into acc_levelset_emp(");
                strSql.Append("acclevelset_id,employee_id)");
                strSql.Append(" values (");
                // The ids are concatenated into the SQL text as numbers. Each model becomes one
                // insert statement ending in a semicolon, so a batch is many statements sent as
                // one command.
                strSql.Append(model.acclevelset_id + ",");
                strSql.Append(model.employee_id + ");");

                // A batch is flushed only when i is a positive multiple of 2000. With 4500 items,
                // the flush at i=2000 sends items 0..2000 (2001 statements) and the flush at
                // i=4000 sends 2001..4000. Items 4001..4499 stay in the builder for the tail step.
                // A list of 2000 or fewer items never flushes here.
                if (i > 0 && i % 2000 == 0)
                {
                    DbHelperSqlDbEx.ExecuteSql(strSql.ToString());
                    strSql = new StringBuilder();
                }
            }
            DbHelperSqlDbEx.Close();


            // Statements left after the last flush run here through DbHelperSQL, not
            // DbHelperSqlDbEx, after the explicit connection has been closed. For a 3-item list,
            // all three inserts run at this point.
            if (!string.IsNullOrEmpty(strSql.ToString()))
            {
                DbHelperSQL.ExecuteSql(strSql.ToString());
            }
           

		}


       /// <summary>
		/// 增加一批数据
        /// //use ADO
		/// </summary>
        public bool AccLevelsetEmp_Addnew(List<OBMEVAN.Data.Model.AccLevelsetEmp> list)
        {
            // This first value is replaced inside the try: the connection actually opened uses
            // DbHelperADODB's connection string.
            string connectionString = DbHelperSqlDbEx.ConnectionString;
            ADODB.Connection conn = new ADODB.ConnectionClass();
            ADODB.Recordset rst = new ADODB.RecordsetClass();
            try
            {
                connectionString = DbHelperADODB.ConnectionString;
                conn.ConnectionString = connectionString;
                conn.Open(null, null, null, 0);
                // Opens the whole table as a keyset cursor with optimistic locking, so rows can be
                // appended through the recordset.
                rst.Open("acc_levelset_emp", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);
                // Missing.Value fills the optional COM arguments of AddNew and Update.
                object miss = System.Reflection.Missing.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.AccLevelsetEmp model = list[i];
                    //add new
                    rst.AddNew(miss, miss);
                    rst.Fields["acclevelset_id"].Value = model.acclevelset_id;
                    rst.Fields["employee_id"].Value = model.employee_id;
                    // Each new row is written by its own Update call, so rows go to the table one
                    // at a time as the loop advances.
                    rst.Update(miss, miss);
                }

                rst.Close();
                conn.Close();

                return true;

            }
            catch (Exception)
            {
                // Any exception, including one from opening the connection, ends the method with
                // false instead of propagating.
                return false;
            }
        }


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int AddEx(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset_emp(");
			strSql.Append("acclevelset_id,employee_id)");
			strSql.Append(" values (");
			strSql.Append("@acclevelset_id,@employee_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@employee_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;

            // Same parameterised insert as Add(model), but it goes through DbHelperSqlDbEx, the
            // helper whose Open/Close IsConnectDb and the batched Add drive.
            return DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset_emp(");
			strSql.Append("acclevelset_id,employee_id)");
			strSql.Append(" values (");
			strSql.Append("@acclevelset_id,@employee_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@employee_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;

            // The id column is not in the insert list. What comes back is DbHelperSQL.ExecuteSql's
            // result, not a new id.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_levelset_emp set ");
			strSql.Append("acclevelset_id=@p_acclevelset_id,");
			strSql.Append("employee_id=@p_employee_id");
			strSql.Append(" where id=@p_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@p_acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@p_employee_id", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;
			parameters[2].Value = model.id;

			// Both columns of the row whose id is model.id are overwritten. If no row has that id,
			// no row changes and the method returns false.
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
        /// The argument is matched against employee_id, not the row id, so every mapping row for
        /// that employee is removed, across all level sets. It returns false when the employee had
        /// none.
        /// </summary>
        public bool DeleteEmployee(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            strSql.Append(" where employee_id=@employee_id");
            SqlParameter[] parameters = {
					new SqlParameter("@employee_id", SqlDbType.Int,4)			
			};
            parameters[0].Value = id;


            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        /// The argument is matched against acclevelset_id, so every employee mapping of that level
        /// set goes. It returns false when there were none.
        /// </summary>
        public bool DeleteByAcclevelsetID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            strSql.Append(" where acclevelset_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			
			};
            parameters[0].Value = id;


            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_emp ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;


			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			// Entries are split on commas and empty ones are dropped, so "3,,7" yields two ids. A
			// blank entry such as " " is not dropped: it trims to "" and int.Parse throws before
			// anything is sent.
			string[] ids = idlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (ids.Length == 0)
			{
				return false;
			}
			SqlParameter[] parameters = new SqlParameter[ids.Length];
			StringBuilder names = new StringBuilder();
			for (int i = 0; i < ids.Length; i++)
			{
				string name = "@p_id" + i;
				parameters[i] = new SqlParameter(name, SqlDbType.Int, 4);
				parameters[i].Value = int.Parse(ids[i].Trim());
				if (i > 0)
				{
					names.Append(",");
				}
				names.Append(name);
			}
			strSql.Append("delete from acc_levelset_emp ");
			// For "3,,7" the clause reads "where id in (@p_id0,@p_id1)", with one numbered
			// parameter per id.
			strSql.Append(" where id in (" + names.ToString() + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
		public OBMEVAN.Data.Model.AccLevelsetEmp DataConvert(System.Data.DataRow dr)
		{
			OBMEVAN.Data.Model.AccLevelsetEmp model=new OBMEVAN.Data.Model.AccLevelsetEmp();
			// A column is copied only when its value is non-null and its text is non-empty. A
			// database NULL (DBNull) renders as "", so it leaves the model's default value. The
			// row must contain all three column names.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["acclevelset_id"]!=null && dr["acclevelset_id"].ToString()!="")
			{
				model.acclevelset_id=int.Parse(dr["acclevelset_id"].ToString());
			}
			if (dr["employee_id"]!=null && dr["employee_id"].ToString()!="")
			{
				model.employee_id=int.Parse(dr["employee_id"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLevelsetEmp GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,acclevelset_id,employee_id ");
			strSql.Append(" from acc_levelset_emp ");
			// The int id is appended to the SQL text as a number rather than bound as a parameter.
			strSql.Append(" where id="+id);
			DataSet ds=DbHelperSQL.Query(strSql.ToString());

			// Only the first returned row is converted. A null DataSet, no tables or no rows give
			// null.
			if(ds!=null) 
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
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
			strSql.Append("select id,acclevelset_id,employee_id ");
			strSql.Append(" FROM acc_levelset_emp ");
			// strWhere is inserted verbatim after " where ", so callers pass a raw SQL condition.
			// A blank string returns the whole table, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetEmpidList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // DISTINCT leaves one row per employee_id among the rows the optional condition keeps.
            strSql.Append("select distinct employee_id ");
            strSql.Append(" FROM acc_levelset_emp ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Empties the whole table; the row count returned is not used.
            strSql.Append("truncate table acc_levelset_emp");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

		#endregion  BasicMethod

        # region add 2011/7/26

        /// <summary>
        /// Opens or closes the shared DbHelperSqlDbEx connection; a call with true needs a matching
        /// call with false.
        /// </summary>
        public void IsConnectDb(bool isConnect)
        {
            if (isConnect)
            {
                DbHelperSqlDbEx.Open();
            }
            else
            {
                DbHelperSqlDbEx.Close();
            }

        }

        /// <summary>
        /// Builds a map from employee_id to the level set ids that employee belongs to. Rows
        /// (5,10), (6,10) and (5,11), as (acclevelset_id, employee_id), give {10:[5,6], 11:[5]}.
        /// GROUP BY already removes duplicate pairs, and the Contains check keeps each list unique
        /// regardless.
        /// </summary>
        public Dictionary<int, List<int>> GetUserLevelsetIdDic()
        {
            Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select acclevelset_id,employee_id from acc_levelset_emp ");
            strSql.Append("Group by  acclevelset_id,employee_id ");
            DataTable dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int employeeId;
                int levelsetId;
                // Rows whose ids don't parse, such as NULL values that render as "", are skipped
                // instead of failing the whole load.
                if (!int.TryParse(dr["employee_id"].ToString(), out employeeId))
                {
                    continue;
                }
                if (!int.TryParse(dr["acclevelset_id"].ToString(), out levelsetId))
                {
                    continue;
                }
                if (!dic.ContainsKey(employeeId))
                {
                    dic.Add(employeeId, new List<int>());
                }
                if (!dic[employeeId].Contains(levelsetId))
                {
                    dic[employeeId].Add(levelsetId);
                }
            }
            return dic;
        }
        #endregion

    }
}
