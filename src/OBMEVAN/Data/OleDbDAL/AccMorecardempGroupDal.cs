/*
 * Reads and writes rows of the acc_morecardempgroup table through DbHelperOleDb. A group can be
 * found by name or by id. Reads left-join a per-group count of USERINFO rows that point at the
 * group, so DataConvert can fill Acount, a value that is never written back. Deleting a group
 * cascades, but only when the main delete removed a row: AccMorecardGroupDal.DeleteByGroupID
 * removes the group's combination rows and their acc_morecardset rows, then
 * USERINFO.morecard_group_id is reset to 0 for the group's members.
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
	/// 数据访问类:AccMorecardempGroup
	/// </summary>
	public class AccMorecardempGroupDal : IAccMorecardempGroup
	{
		public AccMorecardempGroupDal()
		{}
        #region  BasicMethod

        public int GetMaxId()
        {
            // The result comes entirely from DbHelperOleDb.GetMaxID over the id column of
            // acc_morecardempgroup.
            return DbHelperOleDb.GetMaxID("id", "acc_morecardempgroup");
        }

        /// <summary>
        /// 按组名查找记录编号，未找到返回-1
        /// </summary>
        public int Search(string strdata)
        {
            // A null strdata throws at Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_morecardempgroup ");
            DataSet ds;
            // A blank or whitespace-only name skips the filter, so the id comes from the first row
            // of the whole table, in whatever order the database returns rows.
            if (strdata.Trim() != "")
            {
                strSql.Append(" where group_name=@p_group_name");
                OleDbParameter[] parameters = {
					new OleDbParameter("@p_group_name", OleDbType.VarChar)			};
                parameters[0].Value = strdata;
                ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            }
            else
            {
                ds = DbHelperOleDb.Query(strSql.ToString());
            }

            object obj = null;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                obj = ds.Tables[0].Rows[0][0];
            }
            // No rows, or a null id, gives -1; otherwise the first column's text is parsed as an
            // int.
            if (obj == null || obj == DBNull.Value)
            {
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Looks up by the numeric key; the string overload below matches on group_name
			// instead.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_morecardempgroup");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardempgroup");
            // Matches the whole group name, compared the way the database compares text.
            strSql.Append(" where group_name=@p_group_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_group_name", OleDbType.VarChar)			};
            parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMorecardempGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_morecardempgroup(");
            // The brackets make the database read status and memo as plain column names. Acount is
            // not stored; it is computed from USERINFO whenever a row is read.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],group_name,[memo],StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday)");
			strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_group_name,@p_memo,@p_StdGroupNo,@p_StdGroupTz,@p_StdGroupVT,@p_StdValidOnHoliday)");
			// The OLE DB provider binds these parameters by position, so this order must match the
			// VALUES list exactly.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_group_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_StdGroupNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdGroupTz", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdGroupVT", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdValidOnHoliday", OleDbType.Boolean,1)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.group_name;
			parameters[8].Value = model.memo;
            parameters[9].Value = model.StdGroupNo;
            parameters[10].Value = model.StdGroupTz;
            parameters[11].Value = model.StdGroupVT;
            parameters[12].Value = model.StdValidOnHoliday;

			// Returns the affected-row count, not the new row's id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMorecardempGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every stored column is overwritten, including the create fields, so pass a model
			// that holds the row's current values.
			strSql.Append("update acc_morecardempgroup set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("[status]=@p_status,");
			strSql.Append("group_name=@p_group_name,");
			strSql.Append("[memo]=@p_memo");
            strSql.Append(",[StdGroupNo]=@p_StdGroupNo");
            strSql.Append(",[StdGroupTz]=@p_StdGroupTz");
            strSql.Append(",[StdGroupVT]=@p_StdGroupVT");
            strSql.Append(",[StdValidOnHoliday]=@p_StdValidOnHoliday");
			strSql.Append(" where id=@p_id");
			// @p_id comes last to match the WHERE placeholder at the end of the SQL, since binding
			// is positional.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
			
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_group_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
                    new OleDbParameter("@p_StdGroupNo", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdGroupTz", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdGroupVT", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdValidOnHoliday", OleDbType.Boolean,1),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.group_name;
			parameters[8].Value = model.memo;
            parameters[9].Value = model.StdGroupNo;
            parameters[10].Value = model.StdGroupTz;
            parameters[11].Value = model.StdGroupVT;
            parameters[12].Value = model.StdValidOnHoliday;
			parameters[13].Value = model.id;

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
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardempgroup ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// The cascade runs only when a row was removed. For example, Delete(4) removes group
			// 4, then DeleteByGroupID(4) clears its combination rows and their acc_morecardset
			// rows, and users with morecard_group_id=4 get 0. An unknown id touches nothing else
			// and returns false.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                // The cascade's own results do not affect the return value, which depends only on
                // the first delete.
                AccMorecardGroupDal dal = new AccMorecardGroupDal();
                dal.DeleteByGroupID(id);
                DbHelperOleDb.ExecuteSql(" update USERINFO set morecard_group_id=0 where morecard_group_id=" + id);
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
            strSql.Append("delete from acc_morecardempgroup ");
            strSql.Append(" where id in (" + idlist + ")  ");
            // Every comma-separated item must parse as an int after trimming, or the method
            // returns false before any SQL runs. For example, "3,x" returns false. An empty idlist
            // splits into one empty item and also returns false.
            string[] ids = idlist.Split(',');
            foreach (string s in ids)
            {
                int v;
                if (!int.TryParse(s.Trim(), out v))
                {
                    return false;
                }
            }
            // With "3, 8", this runs "where id in (3, 8)".
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            // The cascade then runs for every listed id, whether or not that id matched a row.
            if (rows > 0)
            {
                AccMorecardGroupDal dal = new AccMorecardGroupDal();
                foreach (string s in ids)
                {
                    int gid = int.Parse(s.Trim());
                    dal.DeleteByGroupID(gid);
                    DbHelperOleDb.ExecuteSql(" update USERINFO set morecard_group_id=0 where morecard_group_id=" + gid);
                }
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
		public OBMEVAN.Data.Model.AccMorecardempGroup DataConvert(DataRow dr)
		{
				// The row must also contain the acount and Std* columns, which GetModel and
				// GetList supply; a row without them makes the indexer throw.
				OBMEVAN.Data.Model.AccMorecardempGroup model=new OBMEVAN.Data.Model.AccMorecardempGroup();
				
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					model.id=int.Parse(dr["id"].ToString());
				}
				if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
				{
					model.change_operator=dr["change_operator"].ToString();
				}
				if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
				{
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
				if(dr["group_name"]!=null && dr["group_name"].ToString()!="")
				{
					model.group_name=dr["group_name"].ToString();
				}
				if(dr["memo"]!=null && dr["memo"].ToString()!="")
				{
					model.memo=dr["memo"].ToString();
				}
                // acount is null for a group with no members because of the left join, so Acount
                // keeps its default in that case.
                if (dr["acount"] != null && dr["acount"].ToString() != "")
                {
                    model.Acount = int.Parse(dr["acount"].ToString());
                }
                if (dr["StdGroupNo"] != null && dr["StdGroupNo"].ToString() != "")
                {
                    model.StdGroupNo = int.Parse(dr["StdGroupNo"].ToString());
                }
                if (dr["StdGroupTz"] != null && dr["StdGroupTz"].ToString() != "")
                {
                    model.StdGroupTz = int.Parse(dr["StdGroupTz"].ToString());
                }
                if (dr["StdGroupVT"] != null && dr["StdGroupVT"].ToString() != "")
                {
                    model.StdGroupVT = int.Parse(dr["StdGroupVT"].ToString());
                }
                if (dr["StdValidOnHoliday"] != null && dr["StdValidOnHoliday"].ToString() != "")
                {
                    // A Boolean column's text is "True" or "False", and bool.Parse accepts both.
                    model.StdValidOnHoliday = bool.Parse(dr["StdValidOnHoliday"].ToString());
                }
                return model;
		}
        /// <summary>
        /// 得到一个对象实体，并将此实体赋值此表所有字段的值
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardempGroup GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            // The subquery counts USERINFO rows per positive morecard_group_id. For example, three
            // users with morecard_group_id=4 give acount 3 on group 4's row.
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
            strSql.Append(" from acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
            // The integer id is written straight into the SQL text, so no parameter array is
            // needed here.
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
            // No matching row gives null; otherwise only the first row is converted.
            return null;
            
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
			strSql.Append(" FROM acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id  ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
			// strWhere must not be null; a condition can refer to this table's columns or to
			// aa.acount.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where " + strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#endregion  BasicMethod

        /// <summary>
        /// Removes every group row but does not touch acc_morecardgroup or USERINFO, unlike Delete
        /// and DeleteList.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }

	}
}
