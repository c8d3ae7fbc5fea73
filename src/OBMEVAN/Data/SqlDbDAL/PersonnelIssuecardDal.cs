/*
 * Reads and writes card-issue rows in personnel_issuecard, each tied to a user through UserID_id,
 * with some queries also reading USERINFO and departments. Single-row reads, updates and deletes
 * send SQL text through DbHelperSQL, parameterized in some methods and built by concatenation in
 * others. The two list inserts instead use an ADODB connection and recordset, with the whole batch
 * inside one transaction. DataConvert maps a DataRow onto the model, and GetModel and Delete rely
 * on it. No instance state is kept, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;
using System.Globalization;
using ADODB;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:PersonnelIssuecardDal
    /// </summary>
    public class PersonnelIssuecardDal : IPersonnelIssuecard
    {
        public PersonnelIssuecardDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int  GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "personnel_issuecard"); 
		}

        /// <summary>
        /// 是否存在某门禁卡在用
        /// </summary>
        public bool ExistsCard(string cardNO)
        {
            StringBuilder strSql = new StringBuilder();
            // Counts rows in USERINFO, not personnel_issuecard, so the answer reflects card
            // numbers stored on users, matched exactly on CardNo.
            strSql.Append("select count(1) from USERINFO ");
            strSql.Append(" where CardNo=@p_cardno ");
            SqlParameter[] parameters = {
					new SqlParameter("@p_cardno", SqlDbType.NVarChar,50)			};
            parameters[0].Value = cardNO;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到某一个人员的门禁卡id。如果没有门禁卡，返回-1
        /// </summary>
        public int Search(int userID)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select id");
            strSql.Append(" FROM personnel_issuecard ");
            // userID is an int, so the appended text is always a plain number.
            strSql.Append(" where UserID_id=" + userID);
            Object obj = DbHelperSQL.GetSingle(strSql.ToString());
            // No matching row gives null and a NULL id gives DBNull, and both map to -1, the
            // no-card marker.
            if (( object.Equals(obj , null) ) || ( object.Equals(obj,System.DBNull.Value))) 
            {
                return -1;
            }
            else
            {
                // The value is parsed through its text form, so a boxed 42 returns 42.
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from personnel_issuecard");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(),parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into personnel_issuecard(");
            // id is left out of the column list, so the table has to supply it; every other
            // column, the create and delete fields included, comes straight from the model with no
            // defaults filled in here.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_UserID_id,@p_cardno,@p_effectivenessdate,@p_isvalid,@p_cardpwd,@p_failuredate,@p_cardstatus,@p_issuedate)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_UserID_id", SqlDbType.Int,4),
					new SqlParameter("@p_cardno", SqlDbType.NVarChar,50),
					new SqlParameter("@p_effectivenessdate", SqlDbType.DateTime),
					new SqlParameter("@p_isvalid", SqlDbType.Int,1),
					new SqlParameter("@p_cardpwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_failuredate", SqlDbType.DateTime),
					new SqlParameter("@p_cardstatus", SqlDbType.NVarChar,50),
					new SqlParameter("@p_issuedate", SqlDbType.DateTime)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.UserID_id;
            parameters[8].Value = model.cardno;
            parameters[9].Value = model.effectivenessdate;
            // The model's boolean isvalid goes through an Int parameter, so true is stored as 1
            // and false as 0.
            parameters[10].Value = model.isvalid;
            parameters[11].Value = model.cardpwd;
            parameters[12].Value = model.failuredate;
            parameters[13].Value = model.cardstatus;
            parameters[14].Value = model.issuedate;
            // Returns the helper's result rather than the new id; a caller that needs the id can
            // look it up with Search(UserID_id).
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            // A null or empty list returns 0 before any connection is opened, the same value a
            // failed batch returns.
            if ((mList == null) || (!(mList.Count > 0)))
            {
                return 0;
            }
            int res = 0;
            
            #region 使用ADO的方法 ADODB删除并添加
            {
                // Stays false until BeginTrans succeeds, so the catch block rolls back only a
                // transaction that is open; an exception inside Open leaves it false.
                bool inTrans = false;

                string strConn = OBMEVAN.Data.DBUtility.DbHelperADODB.ConnectionString;

                ADODB.Connection AdodbConn = new ADODB.ConnectionClass();
                ADODB.Recordset rs = new ADODB.RecordsetClass();

                try
                {
                    AdodbConn.Open(strConn, "", "", 0);
                    AdodbConn.BeginTrans();
                    inTrans = true;
                    // Missing.Value fills the optional COM arguments of AddNew and Update so they
                    // take their defaults; AddNew called this way starts a blank row that the
                    // field assignments then fill.
                    Object missing = System.Reflection.Missing.Value;
                    object RecordsAffected;
                    // {0} receives the int UserID_id, so each statement removes every existing row
                    // of that user.
                    String sqlDel = "Delete From personnel_issuecard where UserID_id={0}";

     

                    // Option 2 is adCmdTable: the whole table is opened with a keyset cursor and
                    // optimistic locking, so AddNew and Update can write rows through it.
                    rs.Open("personnel_issuecard", AdodbConn, CursorTypeEnum.adOpenKeyset,
                        LockTypeEnum.adLockOptimistic, 2);
                    
                    foreach (OBMEVAN.Data.Model.PersonnelIssuecard model in mList)
                    {
                        // The delete runs before AddNew for the same model, so the user ends up
                        // with only the new row. If two entries share a UserID_id, the second
                        // delete also removes the row the first entry just added. For example, two
                        // entries for user 5 leave one row, while res still reports 2.
                        AdodbConn.Execute(string.Format(sqlDel, model.UserID_id), out RecordsAffected, (int)ADODB.ExecuteOptionEnum.adOptionUnspecified);

                        rs.AddNew(missing, missing);

                        rs.Fields["change_operator"].Value = model.change_operator;
                        rs.Fields["change_time"].Value = model.change_time;
                        rs.Fields["create_operator"].Value = model.create_operator;
                        rs.Fields["create_time"].Value = model.create_time;
                        rs.Fields["delete_operator"].Value = model.delete_operator;
                        rs.Fields["delete_time"].Value = model.delete_time;
                        rs.Fields["status"].Value = model.status;
                        rs.Fields["UserID_id"].Value = model.UserID_id;
                        rs.Fields["cardno"].Value = model.cardno;
                        rs.Fields["effectivenessdate"].Value = model.effectivenessdate;
                        rs.Fields["isvalid"].Value = model.isvalid;
                        rs.Fields["cardpwd"].Value = model.cardpwd;
                        rs.Fields["failuredate"].Value = model.failuredate;
                        rs.Fields["cardstatus"].Value = model.cardstatus;
                        rs.Fields["issuedate"].Value = model.issuedate;

                        // Writes the new row within the open transaction; nothing becomes
                        // permanent until CommitTrans.
                        rs.Update(missing, missing);
                        // Counts processed models, not affected rows.
                        res += 1;
                    }
                    // Commits only after every model has gone through. inTrans is cleared straight
                    // after, so a failure while closing does not try to roll back a committed
                    // transaction.
                    AdodbConn.CommitTrans();
                    inTrans = false;
                    // The state checks stop Close being called on an object that never opened or
                    // is already closed.
                    if ((rs != null) && (rs.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        rs.Close();
                    }
                    if ((AdodbConn != null) && (AdodbConn.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        AdodbConn.Close();
                    }
                }
                catch (System.Exception ex)
                {

                    // Any exception lands here, whether from Open, a delete, a field assignment or
                    // Update.
                    if ((rs != null) && (rs.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        rs.Close();
                    }
                    if (inTrans)
                    {
                        // Rolling back undoes both the deletes and the inserts made so far, so a
                        // failed batch leaves the table as it was.
                        AdodbConn.RollbackTrans();
                    }
                    if ((AdodbConn != null) && (AdodbConn.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        AdodbConn.Close();
                    }
                    String err = ex.Message;
                    // The message is dropped and 0 is returned, so a caller sees failure only as a
                    // zero count, the same result as an empty list.
                    return 0;
                }
                return res;
            }
            #endregion

        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddEx(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            if ((mList == null) || (!(mList.Count > 0)))
            {
                return 0;
            }
            int res = 0;


            #region 使用ADO的方法连续添加
            {
                bool inTrans = false;

                string strConn = OBMEVAN.Data.DBUtility.DbHelperADODB.ConnectionString;

                ADODB.Connection AdodbConn = new ADODB.ConnectionClass();
                ADODB.Recordset rs = new ADODB.RecordsetClass();

                try
                {
                    AdodbConn.Open(strConn, "", "", 0);
                    AdodbConn.BeginTrans();
                    inTrans = true;
                    Object missing = System.Reflection.Missing.Value;

                    // Opened as a text command (option 1) that selects every row and column, so
                    // AddNew can fill all fields. Unlike Add(List), no existing rows are removed,
                    // so a user can end up with several rows.
                    String sqlDel = "Select * from personnel_issuecard ";
                    rs.Open(sqlDel, AdodbConn, CursorTypeEnum.adOpenKeyset,
                        LockTypeEnum.adLockOptimistic, 1);

                    foreach (OBMEVAN.Data.Model.PersonnelIssuecard model in mList)
                    {
                        // Type.Missing is the same value as the missing local and fills AddNew's
                        // optional arguments.
                        rs.AddNew(Type.Missing, Type.Missing);

                        rs.Fields["change_operator"].Value = model.change_operator;
                        rs.Fields["change_time"].Value = model.change_time;
                        rs.Fields["create_operator"].Value = model.create_operator;
                        rs.Fields["create_time"].Value = model.create_time;
                        rs.Fields["delete_operator"].Value = model.delete_operator;
                        rs.Fields["delete_time"].Value = model.delete_time;
                        rs.Fields["status"].Value = model.status;
                        rs.Fields["UserID_id"].Value = model.UserID_id;
                        rs.Fields["cardno"].Value = model.cardno;
                        rs.Fields["effectivenessdate"].Value = model.effectivenessdate;
                        rs.Fields["isvalid"].Value = model.isvalid;
                        rs.Fields["cardpwd"].Value = model.cardpwd;
                        rs.Fields["failuredate"].Value = model.failuredate;
                        rs.Fields["cardstatus"].Value = model.cardstatus;
                        rs.Fields["issuedate"].Value = model.issuedate;

                        rs.Update(missing, missing);
                        // The batch commits as a whole; on any exception it rolls back and returns
                        // 0, as in Add(List).
                        res += 1;
                    }
                    AdodbConn.CommitTrans();
                    inTrans = false;
                    if ((rs != null) && (rs.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        rs.Close();
                    }
                    if ((AdodbConn != null) && (AdodbConn.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        AdodbConn.Close();
                    }
                }
                catch (System.Exception ex)
                {

                    if ((rs != null) && (rs.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        rs.Close();
                    }
                    if (inTrans)
                    {
                        AdodbConn.RollbackTrans();
                    }
                    if ((AdodbConn != null) && (AdodbConn.State != (int)ObjectStateEnum.adStateClosed))
                    {
                        AdodbConn.Close();
                    }
                    String err = ex.Message;
                    return 0;
                }
                return res;
            }
            #endregion

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            StringBuilder strSql=new StringBuilder();
            // Every column, including the create fields and UserID_id, is overwritten from the
            // model. The caller must therefore pass a fully loaded model, such as one from
            // GetModel, or those fields take whatever the model holds.
            strSql.Append("update personnel_issuecard set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("UserID_id=@p_UserID_id,");
            strSql.Append("cardno=@p_cardno,");
            strSql.Append("effectivenessdate=@p_effectivenessdate,");
            strSql.Append("isvalid=@p_isvalid,");
            strSql.Append("cardpwd=@p_cardpwd,");
            strSql.Append("failuredate=@p_failuredate,");
            strSql.Append("cardstatus=@p_cardstatus,");
            strSql.Append("issuedate=@p_issuedate");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_UserID_id", SqlDbType.Int,4),
					new SqlParameter("@p_cardno", SqlDbType.NVarChar,50),
					new SqlParameter("@p_effectivenessdate", SqlDbType.DateTime),
					new SqlParameter("@p_isvalid", SqlDbType.Int,1),
					new SqlParameter("@p_cardpwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_failuredate", SqlDbType.DateTime),
					new SqlParameter("@p_cardstatus", SqlDbType.NVarChar,50),
					new SqlParameter("@p_issuedate", SqlDbType.DateTime),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.UserID_id;
            parameters[8].Value = model.cardno;
            parameters[9].Value = model.effectivenessdate;
            parameters[10].Value = model.isvalid;
            parameters[11].Value = model.cardpwd;
            parameters[12].Value = model.failuredate;
            parameters[13].Value = model.cardstatus;
            parameters[14].Value = model.issuedate;
            parameters[15].Value = model.id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // A model whose id matches no row updates nothing and returns false.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteByUserId(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            // Removes every card row of the user, not just one, and leaves USERINFO.cardno
            // unchanged, unlike Delete; returns false when the user had no rows.
            strSql.Append(" where UserID_id=" + userID);
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            //删除UserInfo表中冗余列中的该记录
            OBMEVAN.Data.Model.PersonnelIssuecard mm = GetModel(id);
            // GetModel supplies the UserID_id needed to blank the USERINFO.cardno copy; an unknown
            // id returns false before anything changes.
            if (mm != null)
            {
                // The blanking runs first as its own call and its result is not checked; the
                // return value below reflects only the row delete.
                DbHelperSQL.ExecuteSql("update userinfo set cardno='' where userid=" + mm.UserID_id);
            }
            else
            {
                return false;
            }
            
            
            
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            return false;
            

        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist )
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            // ToIdList rewrites the input as plain integers before it goes inside IN (...); for
            // example " 3, 07" becomes 3,7. Returns true if at least one listed id matched.
            strSql.Append(" where id in ("+ToIdList(idlist) + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteListByUserIDs(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            // Uses the same list rules as DeleteList but matches UserID_id, so every card row of
            // each listed user goes, and USERINFO.cardno is left as it is.
            strSql.Append(" where UserID_id in (" + ToIdList(idlist) + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将逗号分隔的编号列表转换为整数列表
        /// </summary>
        private static string ToIdList(string idlist)
        {
            List<string> ids = new List<string>();
            // Split keeps empty pieces, so an empty string, "1,,2" or a trailing comma hands
            // int.Parse an empty piece and throws FormatException; a null idlist throws before the
            // loop starts.
            foreach (string item in idlist.Split(','))
            {
                // Each piece is parsed with the invariant culture and written back out, so only
                // Int32 values pass. " 12 " gives 12 and "-4" gives -4, while "abc" throws
                // FormatException and 3000000000 throws OverflowException.
                ids.Add(int.Parse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids.ToArray());
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.PersonnelIssuecard DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.PersonnelIssuecard model=new OBMEVAN.Data.Model.PersonnelIssuecard();
            // DBNull.ToString() is an empty string, so the != "" test skips NULL columns and empty
            // strings alike and leaves the model's default. A row that lacks one of these column
            // names makes the indexer throw.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // The DateTime goes to text and back under the current culture, and the default
                // text form has no fractional seconds, so 12:00:00.750 becomes 12:00:00. The other
                // date columns go through the same round trip.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["UserID_id"] != null && dr["UserID_id"].ToString() != "")
            {
                model.UserID_id = int.Parse(dr["UserID_id"].ToString());
            }
            if (dr["cardno"] != null && dr["cardno"].ToString() != "")
            {
                model.cardno = dr["cardno"].ToString();
            }
            if (dr["effectivenessdate"] != null && dr["effectivenessdate"].ToString() != "")
            {
                model.effectivenessdate = DateTime.Parse(dr["effectivenessdate"].ToString());
            }
            if (dr["isvalid"] != null && dr["isvalid"].ToString() != "")
            {
                // A bit column reads as "True" or "False" and an int column as "1" or "0". Only
                // "1" or any casing of "true" gives true; anything else, such as "2", gives false.
                if ((dr["isvalid"].ToString() == "1") || (dr["isvalid"].ToString().ToLower() == "true"))
                {
                    model.isvalid = true;
                }
                else
                {
                    model.isvalid = false;
                }
            }
            if (dr["cardpwd"] != null && dr["cardpwd"].ToString() != "")
            {
                model.cardpwd = dr["cardpwd"].ToString();
            }
            if (dr["failuredate"] != null && dr["failuredate"].ToString() != "")
            {
                model.failuredate = DateTime.Parse(dr["failuredate"].ToString());
            }
            if (dr["cardstatus"] != null && dr["cardstatus"].ToString() != "")
            {
                model.cardstatus = dr["cardstatus"].ToString();
            }
            if (dr["issuedate"] != null && dr["issuedate"].ToString() != "")
            {
                model.issuedate = DateTime.Parse(dr["issuedate"].ToString());
            }
            return model ;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.PersonnelIssuecard GetModel( int id )
        {

            StringBuilder strSql=new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate ");
            strSql.Append(" from personnel_issuecard ");
            // id is an int, so the appended text holds only a number.
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // Returns null when the query gives no dataset, no table or no row; when there are
            // several rows, only the first is converted.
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
            return null ;
        }


        /// <summary>
        /// 获得数据列表-
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();

            // The inner query keeps every personnel_issuecard column and adds user fields. The
            // defaultdeptid <> -1 test also drops cards with no matching user, because a NULL
            // defaultdeptid fails the comparison, so the left join behaves like an inner join.
            strSql
                .Append(" select A.*,departments.code,departments.deptname from (select personnel_issuecard.*,USERINFO.defaultdeptid,USERINFO.badgenumber,USERINFO.name,USERINFO.lastname ")
                .Append(" FROM personnel_issuecard left join USERINFO on USERINFO.userid=personnel_issuecard.UserID_id")
                .Append(" where  USERINFO.defaultdeptid <> -1 ");

            // strWhere goes inside the subquery after an and, so it can use personnel_issuecard
            // and USERINFO columns but not departments; a null strWhere throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            // departments is left-joined, so a card whose user has no matching department still
            // appears, with null code and deptname.
            strSql.Append(" ) as A left join departments on departments.DEPTID=A.defaultdeptid ");            
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得列表（带排序）
        /// </summary>
        public DataSet GetList(int Top,string strWhere,string filedOrder)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select ");
            // A Top of 0 or less means no row limit; 10 gives select top 10.
            if (Top > 0)
            {
                strSql.Append(" top "+Top.ToString());
            }
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate ");
            strSql.Append(" FROM personnel_issuecard ");
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            // order by is always appended, so filedOrder must name at least one column or the
            // statement is incomplete.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate removes every row and, in SQL Server, resets an identity column's seed; the
            // returned row count is ignored.
            strSql.Append("truncate table personnel_issuecard");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
