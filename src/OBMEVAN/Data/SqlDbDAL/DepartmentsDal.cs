/*
 * Reads and writes rows of the DEPARTMENTS table for the IDepartments contract. Every statement
 * goes through the static DbHelperSQL helper, and the class keeps no state between calls. Lookups
 * by id, name or code run parameterized count queries, and the changing methods turn the helper's
 * ExecuteSql result into a bool by checking for at least one affected row. GetModel fetches one
 * row and hands it to DataConvert, which copies each non-null column onto a Departments model.
 * GetList returns every matching row with its parent's name joined in, and InitTable removes every
 * department whose SUPDEPTID is not 0.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
	/// 数据访问类:Departments
	/// </summary>
	public class DepartmentsDal:IDepartments
	{
		public DepartmentsDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// The maximum is worked out inside DbHelperSQL.GetMaxID; this only names the DEPTID
			// column and the DEPARTMENTS table.
			return DbHelperSQL.GetMaxID("DEPTID", "DEPARTMENTS"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int DEPTID)
		{
            StringBuilder strSql = new StringBuilder();
			// Counts rows with this id and lets DbHelperSQL.Exists turn the count into a bool; the
			// id is bound as a 4-byte Int parameter, not written into the SQL text.
			strSql.Append("select count(1) from DEPARTMENTS");
			strSql.Append(" where DEPTID=@p_DEPTID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_DEPTID", SqlDbType.Int,4)			};
			parameters[0].Value = DEPTID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool ExistsDeptName(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from DEPARTMENTS");
            // Tests DEPTNAME for equality, so true means some department already has this exact
            // name under the column's collation.
            strSql.Append(" where DEPTNAME=@p_DEPTNAME");
            // No size is given for this NVarChar parameter, so SqlClient takes the size from the
            // value assigned to it.
            SqlParameter[] parameters = {
					new SqlParameter("@p_DEPTNAME", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool ExistsCode(string  code)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from DEPARTMENTS");
            // Same count pattern as ExistsDeptName, matched on the code column.
            strSql.Append(" where code=@p_code");
            SqlParameter[] parameters = {
					new SqlParameter("@p_code",SqlDbType.NVarChar)			};
            parameters[0].Value = code;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.Departments model)
        {
            StringBuilder strSql = new StringBuilder();
            // DEPTID is not in the column list, so the new row's key is left to the table.
            strSql.Append("insert into DEPARTMENTS(");
            strSql.Append("DEPTNAME,InheritParentSch,InheritDeptSch,InheritDeptSchClass,AutoSchPlan,InLate,OutEarly,InheritDeptRule,MinAutoSchInterval,RegisterOT,ATT,Holiday,OverTime,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,code,type,invalidate,SUPDEPTID,DefaultSchId)");
            strSql.Append(" values (");
            strSql.Append("@p_DEPTNAME,@p_InheritParentSch,@p_InheritDeptSch,@p_InheritDeptSchClass,@p_AutoSchPlan,@p_InLate,@p_OutEarly,@p_InheritDeptRule,@p_MinAutoSchInterval,@p_RegisterOT,@p_ATT,@p_Holiday,@p_OverTime,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_code,@p_type,@p_invalidate,@p_SUPDEPTID,@p_DefaultSchId)");
            // The 25 parameters follow the column list one to one, and the index assignments below
            // depend on that order; adding or moving a column means changing the column list, the
            // value list, this array and the indexes together.
            SqlParameter[] parameters = {
					new SqlParameter("@p_DEPTNAME", SqlDbType.NVarChar,30),
					new SqlParameter("@p_InheritParentSch", SqlDbType.SmallInt),
					new SqlParameter("@p_InheritDeptSch", SqlDbType.SmallInt),
					new SqlParameter("@p_InheritDeptSchClass", SqlDbType.SmallInt),
					new SqlParameter("@p_AutoSchPlan", SqlDbType.SmallInt),
					new SqlParameter("@p_InLate", SqlDbType.SmallInt),
					new SqlParameter("@p_OutEarly", SqlDbType.SmallInt),
					new SqlParameter("@p_InheritDeptRule", SqlDbType.SmallInt),
					new SqlParameter("@p_MinAutoSchInterval", SqlDbType.Int,4),
					new SqlParameter("@p_RegisterOT", SqlDbType.SmallInt),
					new SqlParameter("@p_ATT", SqlDbType.SmallInt),
					new SqlParameter("@p_Holiday", SqlDbType.SmallInt),
					new SqlParameter("@p_OverTime", SqlDbType.SmallInt),
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_code", SqlDbType.NVarChar,50),
					new SqlParameter("@p_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_invalidate", SqlDbType.DateTime),
					new SqlParameter("@p_SUPDEPTID", SqlDbType.SmallInt),
					new SqlParameter("@p_DefaultSchId", SqlDbType.SmallInt)};
            parameters[0].Value = model.DEPTNAME;
            parameters[1].Value = model.InheritParentSch;
            parameters[2].Value = model.InheritDeptSch;
            parameters[3].Value = model.InheritDeptSchClass;
            parameters[4].Value = model.AutoSchPlan;
            parameters[5].Value = model.InLate;
            parameters[6].Value = model.OutEarly;
            parameters[7].Value = model.InheritDeptRule;
            parameters[8].Value = model.MinAutoSchInterval;
            parameters[9].Value = model.RegisterOT;
            parameters[10].Value = model.ATT;
            parameters[11].Value = model.Holiday;
            parameters[12].Value = model.OverTime;

            parameters[13].Value = model.change_operator;
            parameters[14].Value = model.change_time;
            parameters[15].Value = model.create_operator;
            parameters[16].Value = model.create_time;
            parameters[17].Value = model.delete_operator;
            parameters[18].Value = model.delete_time;
            parameters[19].Value = model.status;
            parameters[20].Value = model.code;
            parameters[21].Value = model.type;
            parameters[22].Value = model.invalidate;
            parameters[23].Value = model.SUPDEPTID;
            parameters[24].Value = model.DefaultSchId;
            // Returns the ExecuteSql result for the insert, the same value that Update and Delete
            // compare against zero as a row count.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.Departments model)
        {
            StringBuilder strSql = new StringBuilder();
            // Only DEPTNAME, SUPDEPTID, status, code and type are written; the schedule settings,
            // audit fields and every other column keep their stored values, whatever the model
            // holds.
            strSql.Append("update DEPARTMENTS set ");
            strSql.Append("DEPTNAME=@p_DEPTNAME,");
            strSql.Append("SUPDEPTID=@p_SUPDEPTID,");
            strSql.Append("status=@p_status,");
            strSql.Append("code=@p_code,");
            strSql.Append("type=@p_type");
            strSql.Append(" where DEPTID=@p_DEPTID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_DEPTNAME", SqlDbType.NVarChar,30),
					new SqlParameter("@p_SUPDEPTID", SqlDbType.SmallInt),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_code", SqlDbType.NVarChar,50),
					new SqlParameter("@p_type", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_DEPTID", SqlDbType.Int,4)};
            // DEPTID is bound last because it feeds the where clause; each index must stay in step
            // with the parameter array above.
            parameters[0].Value = model.DEPTNAME;
			parameters[1].Value = model.SUPDEPTID;
			parameters[2].Value = model.status;
			parameters[3].Value = model.code;
			parameters[4].Value = model.type;
			parameters[5].Value = model.DEPTID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
			// False means no row had this DEPTID, so nothing was changed.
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
		public bool Delete(int DEPTID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from DEPARTMENTS ");
			strSql.Append(" where DEPTID=@p_DEPTID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_DEPTID", SqlDbType.Int,4)			};
			parameters[0].Value = DEPTID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True when the row with this DEPTID was removed, false when no row matched.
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
		public bool DeleteList(string DEPTIDlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from DEPARTMENTS ");
			// Splits on commas and drops empty pieces, so "3, 7,,9" gives the items "3", " 7" and
			// "9"; a null list throws here.
			string[] items = DEPTIDlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			string[] names = new string[items.Length];
			SqlParameter[] parameters = new SqlParameter[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				// Each id gets its own numbered parameter, so the values are bound rather than
				// spliced into the SQL; int.Parse throws FormatException on a non-numeric item
				// before any statement runs.
				names[i] = "@p_DEPTID" + i;
				parameters[i] = new SqlParameter(names[i], SqlDbType.Int, 4);
				parameters[i].Value = int.Parse(items[i].Trim());
			}
			// For "3, 7,,9" this appends where DEPTID in (@p_DEPTID0,@p_DEPTID1,@p_DEPTID2), with
			// those parameters holding 3, 7 and 9.
			strSql.Append(" where DEPTID in (" + string.Join(",", names) + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one listed id matched a row; ids that match nothing are passed
			// over without notice.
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
		public OBMEVAN.Data.Model.Departments DataConvert(DataRow dr)
		{
            OBMEVAN.Data.Model.Departments model = new OBMEVAN.Data.Model.Departments();
			// A column is copied only when it is non-null and its text is non-empty;
			// DBNull.Value.ToString() gives an empty string, so SQL NULLs leave the model's
			// default. Indexing a column the row's table lacks throws ArgumentException, so the
			// caller's select list must hold every column named here, as GetModel's does.
			if (dr["DEPTID"]!=null && dr["DEPTID"].ToString()!="")
			{
				model.DEPTID=int.Parse(dr["DEPTID"].ToString());
			}
			if (dr["DEPTNAME"]!=null && dr["DEPTNAME"].ToString()!="")
			{
				model.DEPTNAME=dr["DEPTNAME"].ToString();
			}
			if (dr["SUPDEPTID"]!=null && dr["SUPDEPTID"].ToString()!="")
			{
				model.SUPDEPTID=int.Parse(dr["SUPDEPTID"].ToString());
			}
			if (dr["InheritParentSch"]!=null && dr["InheritParentSch"].ToString()!="")
			{
			}
			if (dr["InheritDeptSch"]!=null && dr["InheritDeptSch"].ToString()!="")
			{
			}
			if (dr["InheritDeptSchClass"]!=null && dr["InheritDeptSchClass"].ToString()!="")
			{
			}
			if (dr["AutoSchPlan"]!=null && dr["AutoSchPlan"].ToString()!="")
			{
			}
			if (dr["InLate"]!=null && dr["InLate"].ToString()!="")
			{
			}
			if (dr["OutEarly"]!=null && dr["OutEarly"].ToString()!="")
			{
			}
			if (dr["InheritDeptRule"]!=null && dr["InheritDeptRule"].ToString()!="")
			{
			}
			if (dr["MinAutoSchInterval"]!=null && dr["MinAutoSchInterval"].ToString()!="")
			{
				model.MinAutoSchInterval=int.Parse(dr["MinAutoSchInterval"].ToString());
			}
			if (dr["RegisterOT"]!=null && dr["RegisterOT"].ToString()!="")
			{
			}
            if (dr["DefaultSchId"] != null && dr["DefaultSchId"].ToString() != "")
            {
                model.DefaultSchId = int.Parse(dr["DefaultSchId"].ToString());
            }
			if (dr["ATT"]!=null && dr["ATT"].ToString()!="")
			{
			}
			if (dr["Holiday"]!=null && dr["Holiday"].ToString()!="")
			{
			}
			if (dr["OverTime"]!=null && dr["OverTime"].ToString()!="")
			{
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// Date columns pass through their current-culture text form before DateTime.Parse
				// reads them back.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["code"]!=null && dr["code"].ToString()!="")
			{
				model.code=dr["code"].ToString();
			}
			if (dr["type"]!=null && dr["type"].ToString()!="")
			{
				model.type=dr["type"].ToString();
			}
			if (dr["invalidate"]!=null && dr["invalidate"].ToString()!="")
			{
				model.invalidate=DateTime.Parse(dr["invalidate"].ToString());
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.Departments GetModel(int DEPTID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// This list names every column DataConvert reads; dropping one from it makes
			// DataConvert throw.
			strSql.Append(" DEPTID,DEPTNAME,SUPDEPTID,InheritParentSch,InheritDeptSch,InheritDeptSchClass,AutoSchPlan,InLate,OutEarly,InheritDeptRule,MinAutoSchInterval,RegisterOT,DefaultSchId,ATT,Holiday,OverTime,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,code,type,invalidate ");
			strSql.Append(" from DEPARTMENTS ");
			// DEPTID is an int, so the concatenation can only produce a numeric literal, e.g.
			// where DEPTID=12.
			strSql.Append(" where DEPTID="+DEPTID+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			// Returns the first row converted, or null when the query gives no DataSet, no table
			// or no row.
			if(ds!=null)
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
			StringBuilder strSql=new StringBuilder();
			// The subquery A picks the departments to list, and the outer select joins each one to
			// its parent row to put the parent's DEPTNAME first as parentName; e.g. a department
			// with SUPDEPTID 2, where department 2 is named "Sales", comes back with parentName
			// "Sales".
			strSql.Append(" select departments.DEPTNAME as parentName, A.* from (select code,DEPTNAME,DEPTID,SUPDEPTID,InheritParentSch,InheritDeptSch,InheritDeptSchClass,AutoSchPlan,InLate,OutEarly,InheritDeptRule,MinAutoSchInterval,RegisterOT,DefaultSchId,ATT,Holiday,OverTime,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,type,invalidate ");
			strSql.Append(" FROM DEPARTMENTS ");
			// strWhere is appended as given after where inside the subquery, so its column names
			// refer to the departments being listed, not to their parents; a blank string lists
			// every department and null throws at Trim.
			if(strWhere.Trim()!="")
            {
				strSql.Append(" where "+strWhere);
			}
            // The left join keeps departments that have no matching parent: SUPDEPTID 0, or an id
            // no row carries, gives a null parentName.
            strSql.Append(" ) as A left join departments on DEPARTMENTS.DEPTID=A.SUPDEPTID ");
		    return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得部门名称
		/// </summary>
		public String GetDptCode(int DEPTID)
		{
            // Reads the DEPTNAME column and returns it as text, or String.Empty when no department
            // has this id.
            DataSet ds = DbHelperSQL.Query("select DEPTNAME from DEPARTMENTS where DEPTID=" + DEPTID);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                return ds.Tables[0].Rows[0]["DEPTNAME"].ToString();
            }
            return String.Empty;
		}
        /// <summary>
        /// 清除 非0级别
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Keeps only rows whose SUPDEPTID is exactly 0; rows with a NULL SUPDEPTID stay as
            // well, because NULL<>0 is not true in SQL.
            strSql.Append("delete from DEPARTMENTS where SUPDEPTID<>0");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        #endregion  ExtensionMethod
    }
}
