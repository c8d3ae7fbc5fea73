/*
 * Reads and writes rows of the personnel_area table through the static DbHelperSQL helpers,
 * mapping between PersonnelArea model objects and SQL commands. The existence checks, Add, Update
 * and the delete methods build SQL text with StringBuilder and pass SqlParameter arrays. Queries
 * return a DataSet, and GetModel turns its first row into a model with DataConvert. The class
 * keeps no fields, so each call stands alone and the methods can be called in any order.
 * GetList(string) joins each row to its parent row through parent_id to add a parentName column,
 * and InitTable removes every row whose parent_id is not 0.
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
	/// 数据访问类:PersonnelArea
	/// </summary>
	public class PersonnelAreaDal:IPersonnelArea
	{
		/// <summary>
		/// Empty constructor; all data lives in the database, none in the instance.
		/// </summary>
		public PersonnelAreaDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 取最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Passes the column "id" and the table "personnel_area" to DbHelperSQL.GetMaxID; the
			// result for an empty table is whatever that helper returns.
			return DbHelperSQL.GetMaxID("id", "personnel_area"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// A count(1) query; DbHelperSQL.Exists turns the count into true or false.
			strSql.Append("select count(1) from personnel_area");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
/// <summary>
/// Checks by the areaid text column instead of the int key, so a caller can find an existing area
/// code before adding a row.
/// </summary>
public bool ExistsAreaID(string areaID)
{
StringBuilder strSql=new StringBuilder();
strSql.Append("select count(1) from personnel_area");
strSql.Append(" where areaid=@p_areaID");
SqlParameter[] parameters = {
new SqlParameter("@p_areaID",SqlDbType.NVarChar,50)			};
parameters[0].Value = areaID;
return DbHelperSQL.Exists(strSql.ToString(),parameters);
}
/// <summary>
/// Same check on areaname; matching follows the column's collation in SQL Server.
/// </summary>
public bool ExistsAreaName(string areaName)
{
StringBuilder strSql=new StringBuilder();
strSql.Append("select count(1) from personnel_area");
strSql.Append(" where areaname=@p_areaname");
SqlParameter[] parameters = {
new SqlParameter("@p_areaname",SqlDbType.NVarChar,50)			};
parameters[0].Value = areaName;
return DbHelperSQL.Exists(strSql.ToString(),parameters);
}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.PersonnelArea model)
		{
			// id is not in the column list, so the inserted row gets whatever id the table
			// assigns.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into personnel_area(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,areaid,areaname,parent_id,remark)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_areaid,@p_areaname,@p_parent_id,@p_remark)");
			// Array positions must match the index assignments below; adding a column means
			// changing the SQL text, this array and the values together.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_areaid", SqlDbType.NVarChar,50),
					new SqlParameter("@p_areaname", SqlDbType.NVarChar,50),
					new SqlParameter("@p_parent_id", SqlDbType.Int,4),
					new SqlParameter("@p_remark", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.areaid;
			parameters[8].Value = model.areaname;
			parameters[9].Value = model.parent_id;
			parameters[10].Value = model.remark;

			// Returns the affected row count from ExecuteSql, not the new id; a single-row insert
			// gives 1.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			
			
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.PersonnelArea model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column is overwritten, including create_operator and create_time, so the model
			// must carry the stored values or they are replaced.
			strSql.Append("update personnel_area set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("areaid=@p_areaid,");
			strSql.Append("areaname=@p_areaname,");
			strSql.Append("parent_id=@p_parent_id,");
			strSql.Append("remark=@p_remark");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_areaid", SqlDbType.NVarChar,50),
					new SqlParameter("@p_areaname", SqlDbType.NVarChar,50),
					new SqlParameter("@p_parent_id", SqlDbType.Int,4),
					new SqlParameter("@p_remark", SqlDbType.NVarChar,50),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.areaid;
			parameters[8].Value = model.areaname;
			parameters[9].Value = model.parent_id;
			parameters[10].Value = model.remark;
			// id is the last parameter and is used only in the where clause.
			parameters[11].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// false means no row had that id.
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
		public bool DeleteByAreaId(string areaid)
		{
			// Removes every row with this areaid, so more than one row goes if the code is
			// duplicated; true when at least one row is removed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from personnel_area ");
			strSql.Append(" where areaid=@p_areaid");
			SqlParameter[] parameters = {
					new SqlParameter("@p_areaid", SqlDbType.NVarChar,50)
			};
			parameters[0].Value = areaid;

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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			// Deletes by the int primary key; false when no row matched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from personnel_area ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)
			};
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
			// A null list is treated as empty, and the text is split on commas. For " A1, ,B2" the
			// kept values are "A1" and "B2", giving the list "@p_areaid0,@p_areaid1".
			string[] ids = (idlist ?? "").Split(',');
			System.Collections.Generic.List<SqlParameter> parameters = new System.Collections.Generic.List<SqlParameter>();
			StringBuilder inList = new StringBuilder();
			foreach (string item in ids)
			{
				string value = item.Trim();
				if (value == "")
				{
					continue;
				}
				// The name uses parameters.Count, so kept values get consecutive indexes even when
				// blank items are skipped.
				string name = "@p_areaid" + parameters.Count;
				if (inList.Length > 0)
				{
					inList.Append(",");
				}
				inList.Append(name);
				SqlParameter parameter = new SqlParameter(name, SqlDbType.NVarChar, 50);
				parameter.Value = value;
				parameters.Add(parameter);
			}
			// With no usable value the method returns false without querying, since an empty "in
			// ()" list is not valid SQL.
			if (parameters.Count == 0)
			{
				return false;
			}
			strSql.Append("delete from personnel_area ");
			// Despite the parameter name idlist, the values are matched against areaid, not id.
			strSql.Append(" where areaid in (" + inList.ToString() + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(), parameters.ToArray());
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
		/// 数据转换
		/// </summary>
		public OBMEVAN.Data.Model.PersonnelArea DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.PersonnelArea model=new OBMEVAN.Data.Model.PersonnelArea();
			// Each column is copied only when it is not null and its text is not empty;
			// DBNull.ToString() gives "", so NULL columns leave the model's defaults. int.Parse
			// and DateTime.Parse throw on text they cannot read, and DateTime.Parse uses the
			// current culture.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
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
            if (dr["areaid"] != null && dr["areaid"].ToString() != "")
            {
                model.areaid = dr["areaid"].ToString();
            }
			if (dr["areaname"]!=null && dr["areaname"].ToString()!="")
			{
				model.areaname=dr["areaname"].ToString();
			}
			if (dr["parent_id"]!=null && dr["parent_id"].ToString()!="")
			{
				model.parent_id=int.Parse(dr["parent_id"].ToString());
			}
			if (dr["remark"]!=null && dr["remark"].ToString()!="")
			{
				model.remark=dr["remark"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.PersonnelArea GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,areaid,areaname,parent_id,remark ");
			strSql.Append(" from personnel_area ");
			// id is an int, so the concatenation yields a numeric literal; id 5 gives "where
			// id=5".
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			// Returns null when there is no DataSet, no table or no row.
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
			// The inner query applies strWhere to the area rows; the outer left join looks up the
			// row whose id equals A.parent_id and returns its areaname as parentName, which is
			// NULL when no such row exists. strWhere is inserted as raw SQL text and must not be
			// null, since Trim is called on it.
			strSql.Append(" select personnel_area.areaname as parentName, A.* from(select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,areaid,areaname,parent_id,remark ");
			strSql.Append(" FROM personnel_area ");
			// An empty or whitespace-only filter leaves out the where clause.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" ) as A left join personnel_area on personnel_area.id = A.parent_id ");
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// Top of 0 or less adds no top clause, so every matching row is returned.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,areaid,areaname,parent_id,remark ");
			strSql.Append(" FROM personnel_area ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is appended without a check, so the caller must pass an order-by
			// expression.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}
        #endregion  BasicMethod

        #region ExtensionMethod
			
        public void InitTable()
        {
            //清空部分数据
            StringBuilder strSql = new StringBuilder();
            // Keeps only rows with parent_id 0 and deletes all others; the returned row count is
            // not used.
            strSql.Append("delete from personnel_area where parent_id<>0");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
		#endregion  ExtensionMethod
    } 
}
