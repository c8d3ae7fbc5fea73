/*
 * Reads and writes rows of the personnel_issuecard table, which links a user id (UserID_id) to a
 * card number and its dates, status and validity, using DbHelperOleDb for single statements and
 * ADODB recordsets for bulk inserts. Single-row writes bind model fields through OleDbParameter
 * arrays, while the delete-by-user, id-list and GetModel queries put integer values straight into
 * the SQL text. DataConvert turns a DataRow back into the model, and GetModel sends its single row
 * through it. Delete also changes USERINFO, blanking the user's card number before removing the
 * card row, and ExistsCard reads USERINFO rather than this table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;
using System.Reflection;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:PersonnelIssuecard
    /// </summary>
    public class PersonnelIssuecardDal : IPersonnelIssuecard
    {
        public PersonnelIssuecardDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Passes the id column and this table's name to DbHelperOleDb.GetMaxID and returns its
            // result unchanged.
            return DbHelperOleDb.GetMaxID("id", "personnel_issuecard");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <returns></returns>
        public bool ExistsCard(string cardNO)
        {
            // Counts USERINFO rows whose CardNo equals cardNO, so it reports whether any user
            // already holds that number, not whether a personnel_issuecard row exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO ");
            strSql.Append(" where CardNo=@p_cardno");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50)			};
            parameters[0].Value = cardNO;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Looks up the card row id for a user and returns -1 when the query yields no value or a
        /// database null; otherwise it parses the value returned, so a user whose only card row has
        /// id 12 gives 12.
        /// </summary>
        public int Search(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id");
            strSql.Append(" FROM personnel_issuecard ");
            strSql.Append(" where UserID_id=" + userID);
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            if (object.Equals(obj,null) || object.Equals(obj, DBNull.Value))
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
            // Counts rows with the given primary key through a bound integer parameter and returns
            // the bool that DbHelperOleDb.Exists gives for that count.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from personnel_issuecard");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            // The id column is not in the insert list, and the return value is whatever
            // DbHelperOleDb.ExecuteSql reports, not the new row's id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into personnel_issuecard(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_UserID_id,@p_cardno,@p_effectivenessdate,@p_isvalid,@p_cardpwd,@p_failuredate,@p_cardstatus,@p_issuedate)");
            // OleDb binds parameters by position rather than by name, so the order of this array
            // and of the Value assignments below must match the column order in the VALUES list;
            // inserting a parameter in the middle shifts every later value into the wrong column.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date)};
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

            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加数据集合
        /// </summary>
        /// <param name="mList">数据集合</param>
        /// <returns></returns>
        public int Add(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            // A null or empty list does nothing and returns 0 before any connection is opened.
            if (mList == null || mList.Count <= 0)
            {
                return 0;
            }

            int iRet = 0;

            // Uses DbHelperADODB's connection string with a COM ADODB connection and recordset
            // instead of DbHelperOleDb, writing each item through recordset AddNew and Update.
            string myConnection = DbHelperADODB.ConnectionString;
            ADODB.Connection myADODB = new ADODB.ConnectionClass();
            ADODB.Recordset myCmd = new ADODB.RecordsetClass();
            try
            {
                myADODB.Open(myConnection, "", "", 0);
                // Missing.Value stands in for the optional field-list and values arguments of
                // AddNew and Update, so each new record is filled one field at a time instead.
                object myRowAffect = System.Reflection.Missing.Value;
                object affectRec;
                string delSql = "Delete From personnel_issuecard where UserID_id={0}";

                // The recordset is opened once, on the table by name, with a keyset cursor and
                // optimistic locking so that rows can be appended to it inside the loop.
                myCmd.Open("personnel_issuecard", myADODB, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);

                foreach (OBMEVAN.Data.Model.PersonnelIssuecard item in mList)
                {
                    // Before appending, every existing row for this item's user is deleted through
                    // the connection, so the user keeps only the newly written row; if the list
                    // holds two items for the same user, the later item's delete also removes the
                    // row just written for the earlier one.
                    myADODB.Execute(string.Format(delSql, item.UserID_id), out affectRec);

                    myCmd.AddNew(myRowAffect, myRowAffect);
                    myCmd.Fields["change_operator"].Value = item.change_operator;
                    myCmd.Fields["change_time"].Value = item.change_time;
                    myCmd.Fields["create_operator"].Value = item.create_operator;
                    myCmd.Fields["create_time"].Value = item.create_time;
                    myCmd.Fields["delete_operator"].Value = item.delete_operator;
                    myCmd.Fields["delete_time"].Value = item.delete_time;
                    myCmd.Fields["status"].Value = item.status;
                    myCmd.Fields["UserID_id"].Value = item.UserID_id;
                    myCmd.Fields["cardno"].Value = item.cardno;
                    myCmd.Fields["effectivenessdate"].Value = item.effectivenessdate;
                    myCmd.Fields["isvalid"].Value = item.isvalid;
                    myCmd.Fields["cardpwd"].Value = item.cardpwd;
                    myCmd.Fields["failuredate"].Value = item.failuredate;
                    myCmd.Fields["cardstatus"].Value = item.cardstatus;
                    myCmd.Fields["issuedate"].Value = item.issuedate;

                    // Update writes the single new record; iRet counts items written, so a
                    // completed loop over 3 items returns 3 no matter how many old rows were
                    // deleted.
                    myCmd.Update(myRowAffect, myRowAffect);
                    iRet++;
                }
                // Closing happens here on success and again in the catch block on failure, each
                // guarded by a state check so an object that is already closed is not closed
                // again.
                if (myCmd != null && myCmd.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myCmd.Close();
                }
                if (myADODB != null && myADODB.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myADODB.Close();
                }
            }
            catch (Exception ex)
            {
                // On any failure both COM objects are closed first; items written before the
                // failure stay in the table because no transaction wraps the loop.
                if (myCmd != null && myCmd.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myCmd.Close();
                }
                if (myADODB != null && myADODB.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myADODB.Close();
                }

                // The message is read and the exception is rethrown, so callers see the failure.
                string strTemp = ex.Message;
                throw;
            }

            return iRet;
        }

        /// <summary>
        /// 增加数据集合
        /// </summary>
        /// <param name="mList">数据集合</param>
        /// <returns></returns>
        public int AddEx(List<OBMEVAN.Data.Model.PersonnelIssuecard> mList)
        {
            // Appends every item like Add(List) but deletes nothing first, so existing rows for
            // the same users remain and a user can end up with several card rows; the recordset is
            // opened from a SELECT over the whole table.
            if (mList == null || mList.Count <= 0)
            {
                return 0;
            }

            int iRet = 0;

            string myConnection = DbHelperADODB.ConnectionString;
            ADODB.Connection myADODB = new ADODB.ConnectionClass();
            ADODB.Recordset myCmd = new ADODB.RecordsetClass();
            try
            {
                myADODB.Open(myConnection, "", "", 0);
                object myRowAffect = System.Reflection.Missing.Value;

                string strSql = "Select * from personnel_issuecard ";

                myCmd.Open(strSql, myADODB, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 1);
                foreach (OBMEVAN.Data.Model.PersonnelIssuecard item in mList)
                {
                    // Type.Missing plays the same role here as Missing.Value does elsewhere: no
                    // field list is passed, so each field is assigned afterwards.
                    myCmd.AddNew(System.Type.Missing, System.Type.Missing);
                    myCmd.Fields["change_operator"].Value = item.change_operator;
                    myCmd.Fields["change_time"].Value = item.change_time;
                    myCmd.Fields["create_operator"].Value = item.create_operator;
                    myCmd.Fields["create_time"].Value = item.create_time;
                    myCmd.Fields["delete_operator"].Value = item.delete_operator;
                    myCmd.Fields["delete_time"].Value = item.delete_time;
                    myCmd.Fields["status"].Value = item.status;
                    myCmd.Fields["UserID_id"].Value = item.UserID_id;
                    myCmd.Fields["cardno"].Value = item.cardno;
                    myCmd.Fields["effectivenessdate"].Value = item.effectivenessdate;
                    myCmd.Fields["isvalid"].Value = item.isvalid;
                    myCmd.Fields["cardpwd"].Value = item.cardpwd;
                    myCmd.Fields["failuredate"].Value = item.failuredate;
                    myCmd.Fields["cardstatus"].Value = item.cardstatus;
                    myCmd.Fields["issuedate"].Value = item.issuedate;

                    myCmd.Update(myRowAffect, myRowAffect);
                    iRet++;
                }
                if (myCmd != null && myCmd.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myCmd.Close();
                }
                if (myADODB != null && myADODB.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myADODB.Close();
                }
            }
            catch (Exception ex)
            {
                if (myCmd != null && myCmd.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myCmd.Close();
                }
                if (myADODB != null && myADODB.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    myADODB.Close();
                }

                string strTemp = ex.Message;
                throw;
            }

            return iRet;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            // Overwrites every column, including the create_* fields and UserID_id, on the row
            // whose id equals model.id, and returns true only when ExecuteSql reports more than
            // zero rows.
            StringBuilder strSql = new StringBuilder();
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
            // Parameters are bound by position as in Add, so @p_id must stay last to match the
            // WHERE clause that follows the SET list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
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
        /// Removes every card row for one user, with the integer written into the SQL text; the
        /// result is true when any row was reported deleted, so a user with no card gives false.
        /// </summary>
        public bool DeleteByUserId(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where UserID_id=" + userID);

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
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            // The card row is loaded first to learn its user, and an unknown id returns false
            // without changing either table.
            OBMEVAN.Data.Model.PersonnelIssuecard model = GetModel(id);
            if (model != null)
            {
                // The user's cardno in userinfo is set to an empty string before the card row is
                // deleted and its row count is ignored, so the user record is changed even if the
                // following delete reports no rows.
                DbHelperOleDb.ExecuteSql("update userinfo set cardno='' where userid=" + model.UserID_id);
            }
            else
            {
                return false;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where id=@p_id");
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Deletes the card rows whose ids appear in a comma-separated list after ToIdList
            // rewrites it as plain integers, returning true when any row was reported deleted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where id in (" + ToIdList(idlist) + ")  ");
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteListByUserIDs(string idlist)
        {
            // Works like DeleteList but matches UserID_id, so every card row of each listed user
            // is removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where UserID_id in (" + ToIdList(idlist) + ")  ");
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
        /// Rewrites a comma-separated id list before it is placed in an IN clause: each part is
        /// trimmed, empty parts are skipped and the rest are parsed and printed again as
        /// invariant-culture integers, so " 3, +7,,012 " becomes "3,7,12". A non-numeric or
        /// out-of-range part throws FormatException or OverflowException, a null input throws on
        /// Split, and an input with no numbers yields an empty string.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            List<string> ids = new List<string>();
            foreach (string part in idlist.Split(','))
            {
                string s = part.Trim();
                if (s.Length == 0)
                {
                    continue;
                }
                ids.Add(int.Parse(s, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids.ToArray());
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.PersonnelIssuecard DataConvert(DataRow dr)
        {
            // Builds a model from a row that must contain all sixteen selected columns, since a
            // missing column makes the DataRow indexer throw; a value that is a database null or
            // an empty string leaves the model's default in place, because DBNull.ToString()
            // returns an empty string.
            OBMEVAN.Data.Model.PersonnelIssuecard model = new OBMEVAN.Data.Model.PersonnelIssuecard();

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
                // Date values are turned into text and parsed back with DateTime.Parse under the
                // current culture, and numeric columns go through int.Parse in the same way.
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
                // isvalid counts as true when its text is "1" or "true" in any letter case; every
                // other non-empty value, such as 0 or False, gives false.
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

            return model;
        }

        /// <summary>
        /// Returns the row with the given id, converted through DataConvert, or null when the query
        /// returns no dataset, no table or no row; only the first row is used.
        /// </summary>
        public OBMEVAN.Data.Model.PersonnelIssuecard GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate ");
            strSql.Append(" from personnel_issuecard ");
            strSql.Append(" where id=" + id + "");

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds != null)
                if (ds.Tables.Count > 0)
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }

            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns card rows together with the user's department id, badge number and names and
            // then the department's code and name, by joining personnel_issuecard to USERINFO
            // inside a derived table A and joining A to departments outside it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select A.*,departments.code,departments.deptname from (select personnel_issuecard.*,USERINFO.defaultdeptid,USERINFO.badgenumber,USERINFO.name,USERINFO.lastname ");
            strSql.Append(" FROM personnel_issuecard left join USERINFO on USERINFO.userid=personnel_issuecard.UserID_id");
            // This filter is on a USERINFO column after a left join, so card rows with no matching
            // user have a null defaultdeptid and are dropped, along with users whose defaultdeptid
            // is -1.
            strSql.Append(" where  USERINFO.defaultdeptid <> -1 ");

            // strWhere must not be null because it is trimmed; a non-blank value is ANDed inside
            // the derived table, so it can refer to personnel_issuecard and USERINFO columns but
            // not to departments.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            strSql.Append(" ) as A left join departments on departments.DEPTID=A.defaultdeptid ");
            return DbHelperOleDb.Query(strSql.ToString());
        }


        /// <summary>
        /// Deletes every row of the table; the reported row count is not used.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard");

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
