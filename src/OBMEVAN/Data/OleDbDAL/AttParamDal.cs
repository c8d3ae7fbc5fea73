/*
 * Stores named settings in the AttParam table, keyed by PARANAME and holding a short PARATYPE code
 * and a PARAVALUE string. Exists, Add, Update and Delete bind the name through OleDb parameters.
 * DeleteList builds one numbered parameter per comma-separated name. GetModel places the name in
 * the SQL as a quoted literal with single quotes doubled, and turns the first row into a model
 * through DataConvert.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AttParam
	/// </summary>
	public class AttParamDal:IDAL.IAttParam
	{
		public AttParamDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string PARANAME)
		{
			StringBuilder strSql=new StringBuilder();
			// PARANAME is the lookup key here, as it is in Update, Delete and GetModel.
			strSql.Append("select count(1) from AttParam");
			strSql.Append(" where PARANAME=@p_PARANAME ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)			};
			parameters[0].Value = PARANAME;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(OBMEVAN.Data.Model.AttParam model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into AttParam(");
			strSql.Append("PARANAME,PARATYPE,PARAVALUE)");
			strSql.Append(" values (");
			strSql.Append("@p_PARANAME,@p_PARATYPE,@p_PARAVALUE)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20),
					new OleDbParameter("@p_PARATYPE", OleDbType.VarChar,2),
					new OleDbParameter("@p_PARAVALUE", OleDbType.VarChar,100)};
			parameters[0].Value = model.PARANAME;
			parameters[1].Value = model.PARATYPE;
			parameters[2].Value = model.PARAVALUE;

			// The row count that ExecuteSql returns is discarded, so callers get no result from
			// this method.
			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AttParam model)
		{
			// The name is only used to find the row, so this method cannot rename a setting, and
			// it returns false when no row has that name.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update AttParam set ");
			strSql.Append("PARATYPE=@p_PARATYPE,");
			strSql.Append("PARAVALUE=@p_PARAVALUE");
			strSql.Append(" where PARANAME=@p_PARANAME ");
			// The array order is PARATYPE, PARAVALUE and then PARANAME for the where clause,
			// because OleDb binds parameters by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARATYPE", OleDbType.VarChar,2),
					new OleDbParameter("@p_PARAVALUE", OleDbType.VarChar,100),
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)};
			parameters[0].Value = model.PARATYPE;
			parameters[1].Value = model.PARAVALUE;
			parameters[2].Value = model.PARANAME;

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
		public bool Delete(string PARANAME)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from AttParam ");
			strSql.Append(" where PARANAME=@p_PARANAME ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)			};
			parameters[0].Value = PARANAME;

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
		public bool DeleteList(string PARANAMElist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from AttParam ");
			// Each entry gets its own placeholder, @p_PARANAME0, @p_PARANAME1 and so on, so "'a',
			// b" yields "in (@p_PARANAME0,@p_PARANAME1)" bound to a and b.
			string[] names = PARANAMElist.Split(',');
			OleDbParameter[] parameters = new OleDbParameter[names.Length];
			StringBuilder inList = new StringBuilder();
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i].Trim();
				// An entry written as an SQL literal is unwrapped and its doubled quotes are
				// collapsed, so 'it''s' matches the stored name it's. An entry without both
				// surrounding quotes is used as trimmed.
				if (name.Length >= 2 && name.StartsWith("'") && name.EndsWith("'"))
				{
					name = name.Substring(1, name.Length - 2).Replace("''", "'");
				}
				parameters[i] = new OleDbParameter("@p_PARANAME" + i, OleDbType.VarChar, 20);
				parameters[i].Value = name;
				if (i > 0)
				{
					inList.Append(",");
				}
				inList.Append("@p_PARANAME" + i);
			}
			strSql.Append(" where PARANAME in (" + inList.ToString() + ")  ");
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
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AttParam DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AttParam model=new OBMEVAN.Data.Model.AttParam();
			// A column whose text is empty leaves that property at the model's default.
			if (dr["PARANAME"] != null && dr["PARANAME"].ToString() != "")
			{
				model.PARANAME=dr["PARANAME"].ToString();
			}
			if (dr["PARATYPE"] != null && dr["PARATYPE"].ToString() != "")
			{
				model.PARATYPE=dr["PARATYPE"].ToString();
			}
			if (dr["PARAVALUE"] != null && dr["PARAVALUE"].ToString() != "")
			{
				model.PARAVALUE=dr["PARAVALUE"].ToString();
			}
			return model;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AttParam GetModel(string PARANAME)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" PARANAME,PARATYPE,PARAVALUE ");
			strSql.Append(" from AttParam ");
			// A null name becomes empty, and each single quote is doubled so the name stays one
			// literal; for example, O'x is sent as 'O''x'.
			strSql.Append(" where PARANAME='"+(PARANAME ?? "").Replace("'", "''")+"' ");
			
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PARANAME,PARATYPE,PARAVALUE ");
			strSql.Append(" FROM AttParam ");
			// strWhere is appended unchanged. A blank value returns all settings, and a null one
			// throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
