/*
 * Maintains acc_morecardempgroup rows, which hold a group_name, a memo, a status, the Std* numeric
 * and holiday settings and the usual audit columns. Besides insert, update, lookup by name and
 * existence checks, deleting a group cascades. Once the group row is gone,
 * AccMorecardGroupDal.DeleteByGroupID removes its link rows and the acc_morecardset rows they
 * point to. Then every USERINFO row whose morecard_group_id pointed at the group is reset to 0.
 * GetModel and GetList left join a per-group count of USERINFO rows, exposed as acount, and
 * DataConvert copies that count into Acount.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccMorecardempGroupDal
	/// </summary>
	public class AccMorecardempGroupDal : IAccMorecardempGroup
	{
	 	/// <summary>
		/// 取得最大ID
		/// </summary>
        public int GetMaxId()
		{
            // The result is whatever DbHelperSQL.GetMaxID reports for the id column, and nothing
            // here reserves that value.
            return DbHelperSQL.GetMaxID("id", "acc_morecardempgroup");
		}

        /// <summary>
        ///  根据组名搜索ID
        /// </summary>
        public int Search(string strdata)
        {
            // Returns the id from the first row the query yields, or -1 when there is none. With a
            // non-blank name the query filters on group_name. With a blank name no where clause is
            // added, the statement never uses the bound parameter, and the first row of the whole
            // table comes back in no guaranteed order. A null strdata throws on Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_morecardempgroup ");
            if (strdata.Trim()!= "")
            {
                strSql.Append(" where group_name=@p_group_name");
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_group_name", SqlDbType.NVarChar,50)			};
            parameters[0].Value = strdata;

            object obj = null;
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                obj = ds.Tables[0].Rows[0][0];
            }
         
            // A null id is checked too and maps to -1, so -1 means either that no group matched or
            // that the matching row's id was null.
            if (obj == null || obj==DBNull.Value)
            {
                return -1;
            }
            else
            {
                // Going through ToString lets int.Parse accept whichever numeric type the id
                // column comes back as.
                return int.Parse(obj.ToString());
            }    
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // This overload checks by numeric id. The string overload below checks by group_name,
            // so the argument type decides which column is tested.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) from acc_morecardempgroup");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(),parameters);
        }

        /// <summary>
        /// Lets a caller reject a duplicate group_name before calling Add, since Add inserts
        /// without any check of its own.
        /// </summary>
        public bool Exists(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardempgroup");
            strSql.Append(" where group_name=@p_group_name");
            SqlParameter[] parameters = {
					new SqlParameter("@p_group_name", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters); 

        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(AccMorecardempGroup model)
        {
            // The id column is left out, and status and memo are bracketed in the SQL. The return
            // value is the ExecuteSql result, which Update and Delete treat as an affected-row
            // count, so it is not the new group's id. Search by group_name is one way to look that
            // id up afterwards.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_morecardempgroup(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],group_name,[memo],StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_group_name,@p_memo,@p_StdGroupNo,@p_StdGroupTz,@p_StdGroupVT,@p_StdValidOnHoliday)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_group_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_memo", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_StdGroupNo", SqlDbType.Int,4),
                    new SqlParameter("@p_StdGroupTz", SqlDbType.Int,4),
                    new SqlParameter("@p_StdGroupVT", SqlDbType.Int,4),
                    new SqlParameter("@p_StdValidOnHoliday", SqlDbType.Bit,1)
            };
            // The indexes follow the parameter array: 0 to 6 are the audit and status values, 7 is
            // group_name, 8 is memo, and 9 to 12 are the Std* settings.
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

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);  
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(AccMorecardempGroup model)
        {
            // Overwrites every column from the model, including the create_* fields and the Std*
            // settings. The row is chosen by model.id, which is bound last at index 13, and the
            // method returns false when no row has that id.
            StringBuilder strSql = new StringBuilder();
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

            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_group_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_memo", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_StdGroupNo", SqlDbType.Int,4),
                    new SqlParameter("@p_StdGroupTz", SqlDbType.Int,4),
                    new SqlParameter("@p_StdGroupVT", SqlDbType.Int,4),
                    new SqlParameter("@p_StdValidOnHoliday", SqlDbType.Bit,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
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
            // The cascade runs only after the group row has actually been deleted. If no row had
            // this id, nothing else is touched and the method returns false. The follow-up
            // statements run one by one, and their results do not change the return value.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                AccMorecardGroupDal aremov = new AccMorecardGroupDal();
                // This clears the group's link rows and the acc_morecardset rows they reference,
                // using the same int id that was just deleted from acc_morecardempgroup.
                aremov.DeleteByGroupID(id);
                // Members go to 0, which the member-count join in GetModel and GetList excludes
                // with morecard_group_id>0. Example: deleting group 4 with two members leaves
                // those two USERINFO rows at 0, and they no longer count toward any group.
                DbHelperSQL.ExecuteSql(" update USERINFO set morecard_group_id=0 where morecard_group_id=" +id);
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
            // The SQL text is built before the check below, but it runs only after every
            // comma-separated entry parses as an int once trimmed. One bad entry, as in "1,x",
            // returns false with nothing deleted. An empty idlist splits into a single empty
            // entry, fails to parse and also returns false.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup ");
            strSql.Append(" where id in ("+idlist + ")  ");
            string[] ids = idlist.Split(',');
            foreach (string s in ids)
            {
                int v;
                if (!int.TryParse(s.Trim(), out v))
                {
                    return false;
                }
            }
            int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                // Once any group row is deleted, the cascade runs for every listed id, including
                // ids that had no group row. For those ids the link delete and the USERINFO update
                // simply match nothing. Example: "2, 5" deletes groups 2 and 5, then cascades for
                // 2 and then for 5.
                AccMorecardGroupDal aremov = new AccMorecardGroupDal();
                foreach (string s in ids)
                {
                    int gid = int.Parse(s.Trim());
                    aremov.DeleteByGroupID(gid);
                    DbHelperSQL.ExecuteSql(" update USERINFO set morecard_group_id=0 where morecard_group_id=" + gid);
                }
                return true;
            }
            else
            {
                return false;
            }
        }


		/// <summary>
		/// Expects the column set that GetModel and GetList produce, including acount from the
		/// join. A row from a plain select of this table has no acount column, so the indexer
		/// throws. A group with no members gets a null acount from the left join, and Acount keeps
		/// its default.
		/// </summary>
		public AccMorecardempGroup DataConvert(DataRow dr)
		{
            AccMorecardempGroup group = new AccMorecardempGroup();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                group.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                group.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                group.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                group.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                group.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                group.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                group.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                group.status = int.Parse(dr["status"].ToString());
            }
            if (dr["group_name"] != null && dr["group_name"].ToString() != "")
            {
                group.group_name = dr["group_name"].ToString();
            }
            if (dr["memo"] != null && dr["memo"].ToString() != "")
            {
                group.memo = dr["memo"].ToString();
            }
            if (dr["acount"] != null && dr["acount"].ToString() != "")
            {
                group.Acount = int.Parse(dr["acount"].ToString());
            }

            if (dr["StdGroupNo"] != null && dr["StdGroupNo"].ToString() != "")
            {
                group.StdGroupNo = int.Parse(dr["StdGroupNo"].ToString());
            }
            if (dr["StdGroupTz"] != null && dr["StdGroupTz"].ToString() != "")
            {
                group.StdGroupTz = int.Parse(dr["StdGroupTz"].ToString());
            }
            if (dr["StdGroupVT"] != null && dr["StdGroupVT"].ToString() != "")
            {
                group.StdGroupVT = int.Parse(dr["StdGroupVT"].ToString());
            }
            if (dr["StdValidOnHoliday"] != null && dr["StdValidOnHoliday"].ToString() != "")
            {
                // bool.Parse reads the text a DataRow gives for a bit column, which is True or
                // False.
                group.StdValidOnHoliday = bool.Parse(dr["StdValidOnHoliday"].ToString());
            }
            return group;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public AccMorecardempGroup GetModel(int id)
		{
			// The int id is written straight into the SQL text. The method returns null when no
			// row matches; otherwise it passes the first row to DataConvert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
			// The derived table counts USERINFO rows for each positive morecard_group_id. For
			// example, three users with morecard_group_id 7 give group 7 an acount of 3, and a
			// group with no users gets null.
			strSql.Append(" from acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
			strSql.Append(" where id="+id+"" );

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds!=null)
			{
				if (ds.Tables.Count>0)
				{
					if (ds.Tables [0].Rows .Count>0)
					{
						return DataConvert(ds.Tables [0].Rows[0]);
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
			// Uses the same column list and join as GetModel, so its rows suit DataConvert.
			// strWhere is appended verbatim: an all-blank string returns every group, and a null
			// one throws on Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
			strSql.Append(" FROM acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id  ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 设初始表
        /// </summary>
        public void InitTable()
        {
            // Truncates only the group table. Unlike Delete, it leaves the acc_morecardgroup link
            // rows alone and does not reset USERINFO.morecard_group_id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table acc_morecardempgroup");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

	} 
}
