/*
 * Reads and writes rows of the acc_morecardgroup table through the static DbHelperOleDb helper.
 * That helper runs each SQL text and returns an affected-row count, a DataSet or a yes/no answer.
 * Each write builds its SQL in a StringBuilder, fills an OleDbParameter array in the same order as
 * the placeholders, and reports true when at least one row changed. GetModel passes rows it reads
 * to DataConvert, which copies only non-empty columns onto a new AccMorecardGroup. DeleteByGroupID
 * must delete the matching acc_morecardset rows first, because its subquery reads the
 * acc_morecardgroup rows that its second step removes.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMorecardGroup
	/// </summary>
	public class AccMorecardGroupDal : IAccMorecardGroup
	{
		/// <summary>
		/// The class has no fields, so a new instance can be created wherever one is needed without
		/// sharing any state.
		/// </summary>
		public AccMorecardGroupDal()
		{}
		#region  BasicMethod
        public int GetMaxId()
        {
            // The result comes entirely from DbHelperOleDb.GetMaxID over the id column of this
            // table.
            return DbHelperOleDb.GetMaxID("id", "acc_morecardgroup");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string id)
        {
            StringBuilder strSql = new StringBuilder();
            // The query yields a single count, and DbHelperOleDb.Exists turns that count into the
            // boolean.
            strSql.Append("select count(1) from acc_morecardgroup");
            strSql.Append(" where id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMorecardGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			// The id column is not in the insert list, so the new row's id comes from the table
			// definition, not from the model.
			strSql.Append("insert into acc_morecardgroup(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_comb_id,@p_group_id,@p_opener_number)");
			// The OLE DB provider binds parameters by position rather than by name, so this array
			// must follow the placeholder order in the VALUES list exactly.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_id", OleDbType.Integer,4),
					new OleDbParameter("@p_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_opener_number", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.comb_id;
			parameters[8].Value = model.group_id;
			parameters[9].Value = model.opener_number;

			// Returns the affected-row count from ExecuteSql, which is 1 for one inserted row, not
			// the new row's id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMorecardGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column is overwritten, including create_operator and create_time, so the model
			// must carry the row's current values or those fields are replaced with whatever the
			// model holds.
			strSql.Append("update acc_morecardgroup set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("comb_id=@p_comb_id,");
			strSql.Append("group_id=@p_group_id,");
			strSql.Append("opener_number=@p_opener_number");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_id", OleDbType.Integer,4),
					new OleDbParameter("@p_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_opener_number", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.comb_id;
			parameters[8].Value = model.group_id;
			parameters[9].Value = model.opener_number;
			parameters[10].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// An id that matches no row gives false without an error.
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
        public bool Delete(string id)
        {

            StringBuilder strSql = new StringBuilder();
            // Removes at most the rows whose id equals the argument, and returns false when none
            // matched.
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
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
        public bool DeleteByCmbID(int cmbid)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row with the given comb_id, which may be several rows.
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where comb_id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50)			};
            parameters[0].Value = cmbid;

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
        /// The order of the two deletes matters. For example, say group 5 has rows with comb_id 11
        /// and 12. The first statement removes acc_morecardset rows 11 and 12 while those group
        /// rows still exist to feed its subquery. Only then are both group rows deleted. The return
        /// value reflects only the second delete.
        /// </summary>
        public bool DeleteByGroupID(int groupid)
        {
            //删除组合开门的成员
            DbHelperOleDb.ExecuteSql("delete from acc_morecardset where id in(select comb_id from acc_morecardgroup where  group_id=" + groupid + ")");

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where group_id=@p_id  ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = groupid;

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
        /// The arguments arrive as (cmbid, groupid), but the SQL names group_id first, so groupid
        /// fills parameters[0] and cmbid fills parameters[1] to match the positional binding.
        /// </summary>
        public bool DeleteByGroupAndcmbID(int cmbid, int groupid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where group_id=@p_id and comb_id=@p_cmbid ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50),	
					new OleDbParameter("@p_cmbid", OleDbType.VarChar,50)};
            parameters[0].Value = groupid;
            parameters[1].Value = cmbid;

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
        /// 批量删除数据 注意条件不要删除全部，好危险
        /// </summary>
        public bool DeleteEx(string strwhere)
        {
            // A null or empty condition returns false without running any SQL.
            if (!String.IsNullOrEmpty(strwhere))
            {
               
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from acc_morecardgroup ");
                // strwhere is appended as written, so it must be a valid SQL condition over this
                // table's columns, such as "comb_id=3".
                strSql.Append(" where  " + strwhere);
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
                if (rows > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            return false;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            // idlist goes into the IN list as written; for example, "3,7,9" produces "where id in
            // (3,7,9)".
            strSql.Append(" where id in (" + idlist + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		public OBMEVAN.Data.Model.AccMorecardGroup DataConvert(DataRow dr)
		{
				// Each column is copied only when its text is non-empty; a database null turns
				// into "" through DBNull.ToString and is skipped, so the model keeps its default
				// for that field. The indexer requires all eleven columns in the row, and GetModel
				// and GetList both select them.
				OBMEVAN.Data.Model.AccMorecardGroup model=new OBMEVAN.Data.Model.AccMorecardGroup();
				
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					model.id=dr["id"].ToString();
				}
				if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
				{
					model.change_operator=dr["change_operator"].ToString();
				}
				if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
				{
					// The value goes through its text form; non-empty text that DateTime.Parse
					// cannot read throws FormatException.
					model.change_time=DateTime.Parse(dr["change_time"].ToString());
				}
				if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
				{
					model.create_operator=dr["create_operator"].ToString();
				}
				if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
				{
					model.create_time=DateTime.Parse(dr["create_time"].ToString());
				}
				if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
				{
					model.delete_operator=dr["delete_operator"].ToString();
				}
				if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
				{
					model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
				}
				if(dr["status"]!=null && dr["status"].ToString()!="")
				{
					model.status=int.Parse(dr["status"].ToString());
				}
				if(dr["comb_id"]!=null && dr["comb_id"].ToString()!="")
				{
					model.comb_id=int.Parse(dr["comb_id"].ToString());
				}
				if(dr["group_id"]!=null && dr["group_id"].ToString()!="")
				{
					model.group_id=int.Parse(dr["group_id"].ToString());
				}
				if(dr["opener_number"]!=null && dr["opener_number"].ToString()!="")
				{
					model.opener_number=int.Parse(dr["opener_number"].ToString());
				}
				return model;
		}

		/// <summary>
		/// 得到一个对象实体，并将此实体赋值此表所有字段的值
		/// </summary>
		public OBMEVAN.Data.Model.AccMorecardGroup GetModel(string id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number ");
			strSql.Append(" from acc_morecardgroup ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50)			};
			parameters[0].Value = id;
			// Only the first returned row is converted, and a missing DataSet, table or row all
			// give null.
			DataSet ds=DbHelperOleDb.Query(strSql.ToString(), parameters);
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number ");
            strSql.Append(" FROM acc_morecardgroup ");
            // strWhere must not be null because Trim is called on it; pass "" to get every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// Removes every row of the table and returns nothing.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }
		/// <summary>
		/// 获得指定字段的数据
		/// </summary>
		public System.Data.DataTable GetFields(string Fields,string strWhere )
		{
			DataTable dt;
			// Fields goes into the select list unchanged; for example, Fields "id,group_id" with
			// strWhere "comb_id=3" produces "Select id,group_id from acc_morecardgroup  where
			// comb_id=3", and a null or empty strWhere leaves out the WHERE clause.
			string sql = string.Format("Select {0} from acc_morecardgroup {1}", Fields, string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere);
			dt = DbHelperOleDb.Query(sql).Tables[0];
			return dt;
		}


        #endregion  BasicMethod
	}
}
