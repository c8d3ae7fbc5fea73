/*
 * Reads and writes rows of the acc_levelset_emp table, where each row pairs an acclevelset_id with
 * an employee_id under its own id. Single-row statements and queries go through DbHelperOleDb. The
 * transactional batch insert, AddEx and IsConnectDb go through DbHelperOleDbEx, whose explicit
 * Open, BeginTransaction, Commit and Close calls let several statements share one connection. A
 * second batch path writes through an ADODB recordset instead of SQL. DataConvert turns a row into
 * a model for GetModel, and GetUserLevelsetIdDic folds the whole table into a map from employee id
 * to that employee's acclevelset ids.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.OleDb;
using ADODB;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelsetEmpDal
	/// </summary>
	public class AccLevelsetEmpDal:IAccLevelsetEmp
	{
		public AccLevelsetEmpDal()
		{}

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_levelset_emp");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts rows with the given id; turning that count into true or false is left to
			// DbHelperOleDb.Exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_levelset_emp");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 批量增加数据，事务处理
		/// </summary>
		public void Add(List<OBMEVAN.Data.Model.AccLevelsetEmp> list)
		{
            // A null or empty list does nothing: no connection is opened and no transaction is
            // started.
            if (list != null && list.Count > 0)
		    {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into acc_levelset_emp(");
                strSql.Append("acclevelset_id,employee_id)");
                strSql.Append(" values (");
                strSql.Append("@acclevelset_id,@employee_id)");
                
                // One parameter array is built once and reused for every row, with its values
                // overwritten before each execution. OLE DB binds parameters by position, so the
                // array order must match the two placeholders in the insert.
                OleDbParameter[] parameters = {
					new OleDbParameter("@acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@employee_id", OleDbType.Integer,4)};
                // Open must come before BeginTransaction, so the transaction starts on the
                // connection that every ExecuteSqlEx call in the loop then uses.
                DbHelperOleDbEx.Open();
                DbHelperOleDbEx.BeginTransaction();
                bool allInserted = true;
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.AccLevelsetEmp model = list[i];
			        parameters[0].Value = model.acclevelset_id;
			        parameters[1].Value = model.employee_id;
                    // A negative result from ExecuteSqlEx marks the insert as failed and ends the
                    // loop, so rows after the failing one are never attempted.
                    if (DbHelperOleDbEx.ExecuteSqlEx(strSql.ToString(), parameters) < 0)
                    {
                        allInserted = false;
                        break;
                    }
                }
                // Commit is issued only when every insert returned zero or more. After a failure
                // the transaction is left uncommitted and the method goes straight to Close,
                // reporting nothing to the caller either way.
                if (allInserted)
                {
                    DbHelperOleDbEx.Commit();
                }
                DbHelperOleDbEx.Close();
            }
        }
        /// <summary>
        /// 批量增加数据，ADODB
        /// </summary>

        public bool AccLevelsetEmp_Addnew(List<OBMEVAN.Data.Model.AccLevelsetEmp> list)
        {
            // Writes the batch through an ADODB keyset recordset opened directly on the table
            // rather than through SQL statements. It returns true once all rows are written and
            // both the recordset and the connection are closed.
            string connString = DbHelperADODB.ConnectionString;

            Connection conn = new Connection();
            Recordset rs = new Recordset();
            try
            {
                conn.Open(connString, "", "", 0);
                rs.Open("acc_levelset_emp", conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdTable);
                // Missing.Value fills the optional COM arguments of AddNew and Update, so each
                // call uses their defaults.
                Object Missing = System.Reflection.Missing.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    OBMEVAN.Data.Model.AccLevelsetEmp model = list[i];
                    rs.AddNew(Missing, Missing);
                    rs.Fields["acclevelset_id"].Value = model.acclevelset_id;
                    rs.Fields["employee_id"].Value = model.employee_id;
                    // Under optimistic locking, Update writes the new row to the table
                    // immediately, so rows already written stay there if a later row fails.
                    rs.Update(Missing, Missing);
                }
                rs.Close();
                conn.Close();
                return true;
            }
            catch (Exception)
            {
                // Any exception, including the NullReferenceException from a null list, is
                // reported only as false; this method does not remove rows written before the
                // exception.
                return false;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddEx(OBMEVAN.Data.Model.AccLevelsetEmp model)
        {
            // Runs the same insert as Add, but through DbHelperOleDbEx.ExecuteSql, the helper
            // whose connection IsConnectDb opens and closes, rather than through DbHelperOleDb.
            // The returned int is whatever that helper reports.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into acc_levelset_emp(");
            strSql.Append("acclevelset_id,employee_id)");
            strSql.Append(" values (");
            strSql.Append("@acclevelset_id,@employee_id)");
            
            OleDbParameter[] parameters = {
					new OleDbParameter("@acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@employee_id", OleDbType.Integer,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;

            return DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			// Inserts one pair without an id, so the new row's id is left to the table; returns
			// the value DbHelperOleDb.ExecuteSql reports.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset_emp(");
			strSql.Append("acclevelset_id,employee_id)");
			strSql.Append(" values (");
			strSql.Append("@acclevelset_id,@employee_id)");
			
			OleDbParameter[] parameters = {
					new OleDbParameter("@acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@employee_id", OleDbType.Integer,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@p_employee_id", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;
			parameters[2].Value = model.id;

			// Only acclevelset_id and employee_id are rewritten, keyed by model.id. A model whose
			// id matches no row affects zero rows and yields false.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
        public bool DeleteEmployee(int id)
        {

            // Removes every row whose employee_id equals the argument, not a single row by id.
            // Returns true when at least one row was deleted and false when the employee had no
            // rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            strSql.Append(" where employee_id=@employee_id");
            OleDbParameter[] parameters = {
                    new OleDbParameter("@employee_id", OleDbType.Integer,4)};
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
        /// 根据Acclevelset Id删除一批数据
        /// </summary>
        public bool DeleteByAcclevelsetID(int id)
        {

            // Removes every employee binding of the given acclevelset; false only means it had
            // none.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            strSql.Append(" where acclevelset_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_emp ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// Removes the single row with this id; returns false when no row has it.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
			strSql.Append("delete from acc_levelset_emp ");
			// ToIdList rebuilds the list before it is placed in the IN clause, so only parsed
			// integers reach the SQL text.
			strSql.Append(" where id in ("+ToIdList(idlist) + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
        /// Splits on commas, trims and parses each piece as an int, then rejoins them: " 3, 07 ,12"
        /// becomes "3,7,12". An empty piece, as in "1,,2" or an empty string, throws
        /// FormatException. A value beyond int range throws OverflowException, and a null list
        /// throws NullReferenceException. None of these is caught here.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            string[] parts = idlist.Split(',');
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                // The comma goes only before the second and later items, so the result has no
                // leading or trailing separator.
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append(int.Parse(parts[i].Trim()).ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// 数据Row转换至
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelsetEmp DataConvert(DataRow dr)
        {
            // A DBNull column becomes an empty string through ToString and is skipped, so that
            // field keeps the model's default. Non-integer text makes int.Parse throw, and a row
            // without any of the three columns makes the DataRow indexer throw.
            OBMEVAN.Data.Model.AccLevelsetEmp model = new OBMEVAN.Data.Model.AccLevelsetEmp();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["acclevelset_id"] != null && dr["acclevelset_id"].ToString() != "")
            {
                model.acclevelset_id = int.Parse(dr["acclevelset_id"].ToString());
            }
            if (dr["employee_id"] != null && dr["employee_id"].ToString() != "")
            {
                model.employee_id = int.Parse(dr["employee_id"].ToString());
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
			// The int id is concatenated into the SQL text instead of being bound, so only digits
			// and a possible minus sign reach the query.
			strSql.Append(" where id=" + id + "" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Returns the first matching row converted by DataConvert. Returns null when the query
			// gave no dataset, no table or no row.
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
			// strWhere is appended verbatim after WHERE, so it must be a complete condition. An
			// empty or whitespace string returns every row, and a null string throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}
        /// <summary>
        /// 获取拥有时间段的设备用户ID
        /// </summary>
        public DataSet GetEmpidList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // DISTINCT gives one row for each employee_id that has at least one binding matching
            // strWhere; strWhere follows the same rules as in GetList.
            strSql.Append("select distinct employee_id ");
            strSql.Append(" FROM acc_levelset_emp ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        /// <summary>
        /// 打开或关闭数据库连接
        /// </summary>
        /// <param name="isConnect">为TRUE时打开连接，否则关闭连接</param>
        public void IsConnectDb(bool isConnect)
        {
            // Opens or closes the DbHelperOleDbEx connection that AddEx uses; the batch Add opens
            // and closes that connection itself.
            if (isConnect)
            {
                DbHelperOleDbEx.Open();
            }
            else
            {
                DbHelperOleDbEx.Close();
            }
        }
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row of the table; the affected-row count is not used.
            strSql.Append("delete from acc_levelset_emp");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }

        /// <summary>
        /// 获取各个用户绑定的时间段集合
        /// </summary>
        public Dictionary<int, List<int>> GetUserLevelsetIdDic()
        {
            Dictionary<int, List<int>> userLevelIdDic = new Dictionary<int, List<int>>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select acclevelset_id,employee_id from acc_levelset_emp ");
            // GROUP BY on both columns collapses duplicate pairs, so each employee and acclevelset
            // combination arrives once.
            strSql.Append("Group by  acclevelset_id,employee_id ");
            DataTable dt = DbHelperOleDb.Query(strSql.ToString()).Tables[0];

            int empid;
            int levelsetid;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows whose ids do not parse, such as DBNull values that stringify to an empty
                // string, are skipped instead of failing the whole map.
                if (!int.TryParse(dr["employee_id"].ToString(), out empid))
                {
                    continue;
                }
                if (!int.TryParse(dr["acclevelset_id"].ToString(), out levelsetid))
                {
                    continue;
                }

                // Example: rows (acclevelset 1, employee 5), (2, 5) and (1, 6) give {5: [1, 2], 6:
                // [1]}. The order inside each list follows the order of the returned rows, which
                // the query does not fix.
                if (userLevelIdDic.ContainsKey(empid))
                {
                    if (!userLevelIdDic[empid].Contains(levelsetid))
                    {
                        userLevelIdDic[empid].Add(levelsetid);
                    }
                }
                else
                {
                    userLevelIdDic.Add(empid, new List<int>());
                    userLevelIdDic[empid].Add(levelsetid);
                }
            }
            return userLevelIdDic;
        }
    }
}
