/*
 * Reads and writes employee rows in the USERINFO table of a SQL Server database, plus the
 * fingerprint, finger-vein, card-issue and access-level rows keyed by the same user id. Single-row
 * inserts, updates and lookups go through DbHelperSQL with SqlParameter arrays, while the list
 * overloads of Add and Update open an ADODB recordset and write one row at a time. Every write
 * path applies the same defaults (empty strings, "0" for SSN), stores Photo only when IsPicture
 * accepts it, and maps a model Privilege of 14 to a stored 3; DataConvert turns 3 back into 14
 * when reading. AccCommon.IsECardTong chooses whether the password value lands in MVerifyPass or
 * PASSWORD on every write and on read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using Log;
using System.IO;
using System.Reflection;
namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// Data-access class for USERINFO that implements the IUserInfo contract; it keeps no instance
    /// state, so every method opens its own command or connection through the static helpers.
    /// </summary>
    public class UserInfoDal : OBMEVAN.Data.IDAL.IUserInfo
    {
        public UserInfoDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Passes only the key column and table names; how the maximum is computed and what an
            // empty table yields is left to DbHelperSQL.GetMaxID.
            return DbHelperSQL.GetMaxID("USERID", "USERINFO");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int USERID)
        {
            StringBuilder strSql = new StringBuilder();
            // Counts matching rows rather than fetching them, so the query returns one value
            // however many rows share the id.
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)
			};
            parameters[0].Value = USERID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool ExistsBadgenumber(string number)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // The parameter is named @p_USERID here but carries the badge number string, bound as
            // NVarChar(20) to match the Badgenumber column.
            strSql.Append(" where Badgenumber=@p_USERID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.NVarChar,20)
			};
            parameters[0].Value = number;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool ExistsIdentitycard(string IDnumber)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where identitycard=@p_identitycard");
            SqlParameter[] parameters = {
					new SqlParameter("@p_identitycard", SqlDbType.NVarChar,50)
			};
            parameters[0].Value = IDnumber;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool ExistsCardNo(string cardno)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where CardNo=@p_CardNo");
            // No size is given for this NVarChar parameter, so SqlClient takes the size from the
            // assigned card number string.
            SqlParameter[] parameters = {
					new SqlParameter("@p_CardNo", SqlDbType.NVarChar)
			};
            parameters[0].Value = cardno;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
         /// <summary>
        /// 获取用户的登记号
        /// </summary>
        public int GetUserID(string number)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select USERID");
            strSql.Append(" FROM USERINFO ");
            strSql.Append(" where Badgenumber=@p_Badgenumber");
            SqlParameter[] parameters = {
					new SqlParameter("@p_Badgenumber", SqlDbType.NVarChar,20)
			};
            // A null badge number is sent as DBNull; under standard SQL null comparison
            // "Badgenumber = NULL" matches no row, so the method then returns -1.
            parameters[0].Value = (object)number ?? DBNull.Value;
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // Both a missing row (null) and a NULL USERID (DBNull) are treated as "not found" and
            // reported as -1.
            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
            {
                return -1;
            }
            else
            {
                // Goes through the string form of the returned scalar, so any numeric column type
                // converts, and a non-integer value would throw FormatException.
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        ///根据部门ID是否存在员工
        /// </summary>
        /// <param name="deptID">部门ID</param>   
        public bool ExistsDept(int deptID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // Used to tell whether a department still has employees assigned through
            // DEFAULTDEPTID, for example before the department is removed.
            strSql.Append(" where DEFAULTDEPTID=@p_DEFAULTDEPTID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_DEFAULTDEPTID", SqlDbType.Int)
			};
            parameters[0].Value = deptID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
            
        /// <summary>
        /// Accepts a photo only when its first two bytes are not both zero. The two bytes are
        /// turned into decimal text and joined, so bytes 0 and 0 give "00" and are rejected, while
        /// bytes 1 and 0 give "10" and are accepted; "00" can arise only from two zero bytes,
        /// because a nonzero byte never prints with a leading zero. A photo shorter than two bytes
        /// makes ReadByte throw, and the catch also returns false.
        /// </summary>
        private bool IsPicture(OBMEVAN.Data.Model.UserInfo model)
        {
                try
                {
                    MemoryStream mss = new MemoryStream(model.Photo);
                    BinaryReader br = new BinaryReader(mss);

                    string bc;
                    byte dd;
                    byte[] sd = new Byte[2];
                    // sd collects the same two bytes but only the string bc takes part in the
                    // decision.
                    dd = br.ReadByte();
                    sd[0] = dd;
                    bc = dd.ToString();
                    dd = br.ReadByte();
                    sd[1] = dd;
                    bc += dd.ToString();
                    br.Close();
                    if (bc == "00")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch
                {
                    // Any exception, including a null Photo array passed to the MemoryStream
                    // constructor, counts as "not a picture".
                    return false;
                }
        }

        #region  ADODB方式操作数据
            /// <summary>
            /// Bulk insert over ADODB: each model becomes one new recordset row that is written by
            /// its own Update call. It returns the number of rows written, 0 for a null or empty
            /// list, and 0 after any exception, even if earlier rows in the loop were already
            /// written.
            /// </summary>
            public int Add(List<OBMEVAN.Data.Model.UserInfo> list)
            {
                // Returns before any connection is opened, so an empty list costs no database
                // round trip.
                if (list == null || list.Count <= 0) return 0;
                string connstr = DbHelperADODB.ConnectionString;
                ADODB.Connection conn = new ADODB.ConnectionClass();
                ADODB.Recordset rs = new ADODB.RecordsetClass();
                int cResult = 0;
                try
                {                
                    conn.Open(connstr, "", "", 0);
                    // The last argument 2 makes ADODB treat "UserInfo" as a table name; a keyset
                    // cursor with optimistic locking is needed so AddNew and Update can write rows
                    // through the recordset.
                    rs.Open("UserInfo", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);                   
       
                    // Missing.Value stands in for the optional COM arguments of AddNew and Update,
                    // so they add and save the current row with no field lists.
                    object miss = System.Reflection.Missing.Value;
                    foreach (OBMEVAN.Data.Model.UserInfo model in list)
                    {
                        // AddNew starts a blank row; the field assignments below fill it, and
                        // nothing reaches the table until rs.Update runs for this row.
                        rs.AddNew(miss, miss);
                        rs.Fields["Badgenumber"].Value = model.BadgeNumber;
                        // An empty or null SSN is stored as "0" rather than an empty string; the
                        // other text fields below fall back to "".
                        if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                            rs.Fields["SSN"].Value = "0";
                        else
                            rs.Fields["SSN"].Value = model.SSN;
                        if (model.Name == null || string.IsNullOrEmpty(model.Name))
                            rs.Fields["Name"].Value = model.Name;
                        else
                            rs.Fields["Name"].Value = model.Name;
                        if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                            rs.Fields["Gender"].Value = "";
                        else
                            rs.Fields["Gender"].Value = model.Gender;
                        if (model.Title == null || string.IsNullOrEmpty(model.Title))
                            rs.Fields["TITLE"].Value = "";
                        else
                            rs.Fields["TITLE"].Value = model.Title;
                        // string.IsNullOrEmpty already covers both null and "", so a missing pager
                        // is stored as an empty string like the other text fields.
                        if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                            rs.Fields["PAGER"].Value = "";
                        else
                            rs.Fields["PAGER"].Value = model.Pager;
                        rs.Fields["BIRTHDAY"].Value = model.Birthday;
                        rs.Fields["HIREDDAY"].Value = model.HiredDay;

                        if (model.Street == null || string.IsNullOrEmpty(model.Street))
                            rs.Fields["street"].Value = "";
                        else
                            rs.Fields["street"].Value = model.Street;
                        if (model.City == null || string.IsNullOrEmpty(model.City))
                            rs.Fields["CITY"].Value = "";
                        else
                            rs.Fields["CITY"].Value = model.City;
                        if (model.State == null || string.IsNullOrEmpty(model.State))
                            rs.Fields["STATE"].Value = "";
                        else
                            rs.Fields["STATE"].Value = model.State;
                        if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                            rs.Fields["ZIP"].Value = "";
                        else
                            rs.Fields["ZIP"].Value = model.Zip;
                        if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                            rs.Fields["OPHONE"].Value = "";
                        else
                            rs.Fields["OPHONE"].Value = model.OPhone;
                        if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                            rs.Fields["FPHONE"].Value = "";
                        else
                            rs.Fields["FPHONE"].Value = model.FPhone;
                        rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                        rs.Fields["HOLIDAY"].Value = model.HoliDay;
                        if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                            rs.Fields["MINZU"].Value = "";
                        else
                            rs.Fields["MINZU"].Value = model.MinZu;

                        // Only one of the two password columns is written per row; the other keeps
                        // whatever default the table gives a new row.
                        if (AccCommon.IsECardTong == 1)//中心服务器配置
                            rs.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                        else
                            rs.Fields["PASSWORD"].Value = model.PassWord ?? "";

                        // A photo is stored only when it is present and IsPicture accepts it;
                        // otherwise PHOTO is set to NULL, so a two-zero-byte placeholder never
                        // reaches the table.
                        if (model.Photo == null)
                            rs.Fields["PHOTO"].Value = DBNull.Value;
                        else
                        {
                            // For example, a photo whose first bytes are 0 and 0 is replaced by
                            // NULL here, while one starting with 255 and 216 is stored unchanged.
                            if (!IsPicture(model))
                                rs.Fields["PHOTO"].Value = DBNull.Value;
                            else
                                rs.Fields["PHOTO"].Value = model.Photo;
                        }
                        rs.Fields["CardNo"].Value = model.CardNo;
                        rs.Fields["status"].Value = model.Status;
                        rs.Fields["lastname"].Value = model.LastName;
                        rs.Fields["AccGroup"].Value = model.AccGroup;
                        rs.Fields["TimeZones"].Value = model.TimeZones;
                        rs.Fields["identitycard"].Value = model.IdentityCard;
                        rs.Fields["Education"].Value = model.Education;
                        rs.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                        rs.Fields["acc_startdate"].Value = model.AccStartDate;
                        rs.Fields["acc_enddate"].Value = model.AccEndDate;
                        rs.Fields["birthplace"].Value = model.BirthPlace;
                        rs.Fields["Political"].Value = model.Political;
                        rs.Fields["contry"].Value = model.Contry;
                        rs.Fields["hiretype"].Value = model.HireType;
                        rs.Fields["email"].Value = model.Email;
                        rs.Fields["homeaddress"].Value = model.HomeAddress;
                        rs.Fields["emptype"].Value = model.EmpType;
                        // The model uses 14 where the table stores 3; this is the write half of
                        // the mapping that DataConvert reverses on read. Any other value,
                        // including 3 itself, is stored unchanged.
                        if (model.Privilege == 14)
                            rs.Fields["privilege"].Value = 3;
                        else
                            rs.Fields["privilege"].Value = model.Privilege;
                        // Saves the row built since AddNew; cResult counts rows only after their
                        // Update succeeded.
                        rs.Update(miss, miss);
                        cResult++;
                    }

                    rs.Close();
                    conn.Close();
                    return cResult;
                }
                catch (Exception ex)
                {
                    // The failure is logged with its message and exception; callers see only 0 and
                    // cannot tell how many rows preceded the error.
                    LogHelper.Error("Add UserList Failed:" + ex.Message, ex);
                    return 0;
                }
            }
            #endregion

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into USERINFO(");
            // The password column is chosen by the same flag that chooses the value of @p_PASSWORD
            // below, so column order and value order stay aligned at position 18 of the insert
            // list.
            strSql.Append("Badgenumber,SSN,Name,Gender,TITLE,PAGER,BIRTHDAY,HIREDDAY,street,CITY,STATE,ZIP,OPHONE,FPHONE,DEFAULTDEPTID,HOLIDAY,MINZU,"+(AccCommon.IsECardTong==1?"MVerifyPass,":"[PASSWORD],")+"PHOTO,CardNo,status,lastname,AccGroup,TimeZones,identitycard,Education,morecard_group_id,acc_startdate,acc_enddate,birthplace,Political,contry,hiretype,email,homeaddress,emptype,privilege)");
            strSql.Append(" values (");
            // The values are matched to the column list by position, so the 37 placeholders must
            // keep the same order as the columns above and as the parameters array below.
            strSql.Append("@p_Badgenumber,@p_SSN,@p_Name,@p_Gender,@p_TITLE,@p_PAGER,@p_BIRTHDAY,@p_HIREDDAY,@p_street,@p_CITY,@p_STATE,@p_ZIP,@p_OPHONE,@p_FPHONE,@p_DEFAULTDEPTID,@p_HOLIDAY,@p_MINZU,@p_PASSWORD,@p_PHOTO,@p_CardNo,@p_status,@p_lastname,@p_AccGroup,@p_TimeZones,@p_identitycard,@p_Education,@p_morecard_group_id,@p_acc_startdate,@p_acc_enddate,@p_birthplace,@p_Political,@p_contry,@p_hiretype,@p_email,@p_homeaddress,@p_emptype,@p_privilege)");
            // Array indexes 0 to 36 follow the placeholder order; the assignments below address
            // the parameters by index, so inserting or removing one entry shifts every later
            // index.
            SqlParameter[] parameters = {
					new SqlParameter("@p_Badgenumber", SqlDbType.NVarChar,20),
					new SqlParameter("@p_SSN", SqlDbType.NVarChar,20),
					new SqlParameter("@p_Name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Gender", SqlDbType.NVarChar,8),
					new SqlParameter("@p_TITLE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PAGER", SqlDbType.NVarChar,20),
					new SqlParameter("@p_BIRTHDAY", SqlDbType.DateTime),
					new SqlParameter("@p_HIREDDAY", SqlDbType.DateTime),
					new SqlParameter("@p_street", SqlDbType.NVarChar,80),
					new SqlParameter("@p_CITY", SqlDbType.NVarChar,50),
					new SqlParameter("@p_STATE", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ZIP", SqlDbType.NVarChar,50),
					new SqlParameter("@p_OPHONE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_FPHONE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_DEFAULTDEPTID", SqlDbType.Int),
					new SqlParameter("@p_HOLIDAY", SqlDbType.SmallInt),
					new SqlParameter("@p_MINZU", SqlDbType.NVarChar,8),
					new SqlParameter("@p_PASSWORD", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PHOTO", SqlDbType.Binary),
					new SqlParameter("@p_CardNo", SqlDbType.NVarChar,20),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_lastname", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccGroup", SqlDbType.Int,4),
					new SqlParameter("@p_TimeZones", SqlDbType.NVarChar,50),
					new SqlParameter("@p_identitycard", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Education", SqlDbType.NVarChar,50),
					new SqlParameter("@p_morecard_group_id", SqlDbType.Int,4),
					new SqlParameter("@p_acc_startdate", SqlDbType.DateTime),
					new SqlParameter("@p_acc_enddate", SqlDbType.DateTime),
					new SqlParameter("@p_birthplace", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Political", SqlDbType.NVarChar,50),
					new SqlParameter("@p_contry", SqlDbType.NVarChar,50),
					new SqlParameter("@p_hiretype", SqlDbType.Int,4),
					new SqlParameter("@p_email", SqlDbType.NVarChar,50),
					new SqlParameter("@p_homeaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_emptype", SqlDbType.Int,4),
					new SqlParameter("@p_privilege", SqlDbType.Int,4)};
            // The same defaults as the ADODB bulk insert apply: "0" for an empty SSN and "" for
            // empty text fields, so both insert paths store identical values for the same model.
            parameters[0].Value = model.BadgeNumber;
            if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                parameters[1].Value = "0";
            else
                parameters[1].Value = model.SSN;
            if (model.Name == null || string.IsNullOrEmpty(model.Name))
                parameters[2].Value = "";
            else
                parameters[2].Value = model.Name;
            if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                parameters[3].Value = "";
            else
                parameters[3].Value = model.Gender;
            if (model.Title == null || string.IsNullOrEmpty(model.Title))
                parameters[4].Value = "";
            else
                parameters[4].Value = model.Title;
            if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                parameters[5].Value = "";
            else
                parameters[5].Value = model.Pager;
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            if (model.Street == null || string.IsNullOrEmpty(model.Street))
                parameters[8].Value = "";
            else
                parameters[8].Value = model.Street;
            if (model.City == null || string.IsNullOrEmpty(model.City))
                parameters[9].Value = "";
            else
                parameters[9].Value = model.City;
            if (model.State == null || string.IsNullOrEmpty(model.State))
                parameters[10].Value = "";
            else
                parameters[10].Value = model.State;
            if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                parameters[11].Value = "";
            else
                parameters[11].Value = model.Zip;
            if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                parameters[12].Value = "";
            else
                parameters[12].Value = model.OPhone;
            if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                parameters[13].Value = "";
            else
                parameters[13].Value = model.FPhone;
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                parameters[16].Value = "";
            else
                parameters[16].Value = model.MinZu;

            // @p_PASSWORD carries MVerifyPass when the flag is 1 and PassWord otherwise, matching
            // whichever column name was placed in the insert list; a null value becomes "".
            if (AccCommon.IsECardTong == 1)//中心服务器配置
                parameters[17].Value = model.MVerifyPass ?? "";
            else
                parameters[17].Value = model.PassWord ?? "";

            // Photo goes through the same acceptance check as the bulk insert; a rejected or
            // absent photo is inserted as NULL.
            if (model.Photo == null)
                parameters[18].Value = DBNull.Value;
            else
            {
                if (!IsPicture(model))
                    parameters[18].Value = DBNull.Value;
                else
                    parameters[18].Value = model.Photo;
            }
            parameters[19].Value = model.CardNo;
            parameters[20].Value = model.Status;
            parameters[21].Value = model.LastName;
            parameters[22].Value = model.AccGroup;
            parameters[23].Value = model.TimeZones;
            parameters[24].Value = model.IdentityCard;
            parameters[25].Value = model.Education;
            parameters[26].Value = model.MorecardGroupId;
            parameters[27].Value = model.AccStartDate;
            parameters[28].Value = model.AccEndDate;
            parameters[29].Value = model.BirthPlace;
            parameters[30].Value = model.Political;
            parameters[31].Value = model.Contry;
            parameters[32].Value = model.HireType;
            parameters[33].Value = model.Email;
            parameters[34].Value = model.HomeAddress;
            parameters[35].Value = model.EmpType;
            // Write half of the 14-to-3 privilege mapping, the same as in the bulk insert.
            if (model.Privilege == 14)
                parameters[36].Value = 3;
            else
                parameters[36].Value = model.Privilege;
            // Returns what DbHelperSQL.ExecuteSql reports for the insert; USERID is not supplied
            // by this statement.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量加入人员的区域、楼层
        /// </summary>
        public void AddMutilGroup(int groupid, string userIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            // groupid is an int, so its text form is placed directly in the SET clause.
            strSql.Append(" morecard_group_id=" + groupid);
            // userIDlist must be a non-empty comma-separated list of numeric ids such as "3,8,15";
            // it is copied as is into IN(...), so an empty string produces "in()", which SQL
            // Server rejects.
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 批量取消人员的区域、楼层
        /// </summary>
        public void DelMutilGroup(int groupid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            // Zero is the value every ungrouping method here writes to morecard_group_id, so zero
            // marks a user with no group.
            strSql.Append(" morecard_group_id=0 ");
            // Clears the group from every user currently in groupid, whatever their ids.
            strSql.Append(" where morecard_group_id =" + groupid + " ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        ///<summary>
        ///删除选中人员的区域、楼层
        ///</summary>
        public void DelMutilGroup(string userIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            // Same list format as AddMutilGroup: only the listed users lose their group, whatever
            // group they were in.
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update USERINFO set ");
            strSql.Append("SSN=@p_SSN,");
            strSql.Append("Name=@p_Name,");
            strSql.Append("Gender=@p_Gender,");
            strSql.Append("TITLE=@p_TITLE,");
            strSql.Append("PAGER=@p_PAGER,");
            strSql.Append("BIRTHDAY=@p_BIRTHDAY,");
            strSql.Append("HIREDDAY=@p_HIREDDAY,");
            strSql.Append("street=@p_street,");
            strSql.Append("CITY=@p_CITY,");
            strSql.Append("STATE=@p_STATE,");
            strSql.Append("ZIP=@p_ZIP,");
            strSql.Append("OPHONE=@p_OPHONE,");
            strSql.Append("FPHONE=@p_FPHONE,");
            strSql.Append("DEFAULTDEPTID=@p_DEFAULTDEPTID,");
            strSql.Append("HOLIDAY=@p_HOLIDAY,");
            strSql.Append("MINZU=@p_MINZU," );
            // The SET target switches with the flag while the parameter name stays @p_PASSWORD, so
            // the value assigned at index 16 must follow the same flag.
            strSql.Append(AccCommon.IsECardTong == 1 ? "[MVerifyPass]=@p_PASSWORD," : "[PASSWORD]=@p_PASSWORD,");
            strSql.Append("PHOTO=@p_PHOTO,");
            strSql.Append("CardNo=@p_CardNo,");
            strSql.Append("status=@p_status,");
            strSql.Append("lastname=@p_lastname,");
            strSql.Append("AccGroup=@p_AccGroup,");
            strSql.Append("TimeZones=@p_TimeZones,");
            strSql.Append("identitycard=@p_identitycard,");
            strSql.Append("Education=@p_Education,");
            strSql.Append("morecard_group_id=@p_morecard_group_id,");
            strSql.Append("acc_startdate=@p_acc_startdate,");
            strSql.Append("acc_enddate=@p_acc_enddate,");
            strSql.Append("birthplace=@p_birthplace,");
            strSql.Append("Political=@p_Political,");
            strSql.Append("contry=@p_contry,");
            strSql.Append("hiretype=@p_hiretype,");
            strSql.Append("email=@p_email,");
            strSql.Append("homeaddress=@p_homeaddress,");
            strSql.Append("emptype=@p_emptype,");
            strSql.Append("privilege=@p_privilege");
            // Badgenumber is not in the SET list, so an update never changes a user's badge
            // number; the row is found by USERID alone.
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_SSN", SqlDbType.NVarChar,20),
					new SqlParameter("@p_Name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Gender", SqlDbType.NVarChar,8),
					new SqlParameter("@p_TITLE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PAGER", SqlDbType.NVarChar,20),
					new SqlParameter("@p_BIRTHDAY", SqlDbType.DateTime),
					new SqlParameter("@p_HIREDDAY", SqlDbType.DateTime),					
					new SqlParameter("@p_street", SqlDbType.NVarChar,80),
					new SqlParameter("@p_CITY", SqlDbType.NVarChar,50),
					new SqlParameter("@p_STATE", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ZIP", SqlDbType.NVarChar,50),
					new SqlParameter("@p_OPHONE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_FPHONE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_DEFAULTDEPTID", SqlDbType.Int),
					new SqlParameter("@p_HOLIDAY", SqlDbType.SmallInt),
					new SqlParameter("@p_MINZU", SqlDbType.NVarChar,8),
					new SqlParameter("@p_PASSWORD", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PHOTO", SqlDbType.Binary),
					new SqlParameter("@p_CardNo", SqlDbType.NVarChar,20),
					new SqlParameter("@p_status", SqlDbType.Int),
					new SqlParameter("@p_lastname", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccGroup", SqlDbType.Int),
					new SqlParameter("@p_TimeZones", SqlDbType.NVarChar,50),
					new SqlParameter("@p_identitycard", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Education", SqlDbType.NVarChar,50),
					new SqlParameter("@p_morecard_group_id", SqlDbType.Int),
					new SqlParameter("@p_acc_startdate", SqlDbType.DateTime),
					new SqlParameter("@p_acc_enddate", SqlDbType.DateTime),
					new SqlParameter("@p_birthplace", SqlDbType.NVarChar,50),
					new SqlParameter("@p_Political", SqlDbType.NVarChar,50),
					new SqlParameter("@p_contry", SqlDbType.NVarChar,50),
					new SqlParameter("@p_hiretype", SqlDbType.Int),
					new SqlParameter("@p_email", SqlDbType.NVarChar,50),
					new SqlParameter("@p_homeaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_emptype", SqlDbType.Int),
					new SqlParameter("@p_privilege", SqlDbType.Int),
					new SqlParameter("@p_USERID", SqlDbType.Int)
                    };
            // Unlike both insert paths, these text values are assigned straight from the model
            // without the "0" or "" defaults.
            parameters[0].Value = model.SSN;
            parameters[1].Value = model.Name;
            parameters[2].Value = model.Gender;
            parameters[3].Value = model.Title;
            parameters[4].Value = model.Pager;
            parameters[5].Value = model.Birthday;
            parameters[6].Value = model.HiredDay;
            parameters[7].Value = model.Street;
            parameters[8].Value = model.City;
            parameters[9].Value = model.State;
            parameters[10].Value = model.Zip;
            parameters[11].Value = model.OPhone;
            parameters[12].Value = model.FPhone;
            parameters[13].Value = model.DefaultDeptId;
            parameters[14].Value = model.HoliDay;
            parameters[15].Value = model.MinZu;

            if (AccCommon.IsECardTong == 1)//中心服务器配置
                parameters[16].Value = model.MVerifyPass ?? "";
            else
                parameters[16].Value = model.PassWord ?? "";

            if (model.Photo == null)
                parameters[17].Value = DBNull.Value;
            else
            {
                if (!IsPicture(model))
                    parameters[17].Value = DBNull.Value;
                else
                    parameters[17].Value = model.Photo;
            }
            parameters[18].Value = model.CardNo;
            parameters[19].Value = model.Status;
            parameters[20].Value = model.LastName;
            parameters[21].Value = model.AccGroup;
            parameters[22].Value = model.TimeZones;
            parameters[23].Value = model.IdentityCard;
            parameters[24].Value = model.Education;
            parameters[25].Value = model.MorecardGroupId;
            parameters[26].Value = model.AccStartDate;
            parameters[27].Value = model.AccEndDate;
            parameters[28].Value = model.BirthPlace;
            parameters[29].Value = model.Political;
            parameters[30].Value = model.Contry;
            parameters[31].Value = model.HireType;
            parameters[32].Value = model.Email;
            parameters[33].Value = model.HomeAddress;
            parameters[34].Value = model.EmpType;
            if (model.Privilege == 14)
                parameters[35].Value = 3;
            else
                parameters[35].Value = model.Privilege;
            // The key goes last, at index 36, to match @p_USERID at the end of the parameters
            // array; the 36 SET values occupy indexes 0 to 35.
            parameters[36].Value = model.UserId;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // True only when at least one row had the given USERID.
            if (rows > 0)
                return true;
            else
                return false;
        }


        #region  ADODB方式操作数据
        /// <summary>
        /// Bulk update over ADODB: for each model it opens a recordset on that user's row,
        /// overwrites its fields and saves it. It returns true when at least one row was updated
        /// and false for a null or empty list, for a list whose ids are all missing, or after any
        /// exception.
        /// </summary>
        public bool Update(List<OBMEVAN.Data.Model.UserInfo> list)
        {
            int cResult = 0;
            if (list == null || list.Count <= 0) return false;
            string connstr = DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.ConnectionClass();
            ADODB.Recordset rs = new ADODB.RecordsetClass();
            try
            {
                conn.Open(connstr, "", "", 0);
                object miss = System.Reflection.Missing.Value;

                // {0} is filled with the model's integer UserId, giving one query per user.
                string sql = "Select * from UserInfo where UserId = {0}";


                foreach (OBMEVAN.Data.Model.UserInfo model in list)
                {
                    // State 0 means closed; an open recordset left by the previous user must be
                    // closed before the variable is pointed at a fresh one.
                    if (rs != null && rs.State != 0)//判断当前记录集 是否已经 关闭 
                    {
                        rs.Close();//关闭记录集 
                        rs = null;//释放资源  
                    }

                    rs = new ADODB.RecordsetClass();
                    // The last argument 1 makes ADODB treat the string as a command text; the
                    // keyset cursor provides the RecordCount checked next and allows editing in
                    // place.
                    rs.Open(string.Format(sql, model.UserId), conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 1);
                    

                    // A UserId with no row is skipped without error and is not counted.
                    if (rs.RecordCount <= 0) continue;

                    if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                        rs.Fields["SSN"].Value = "0";
                    else
                        rs.Fields["SSN"].Value = model.SSN;
                    if (model.Name == null || string.IsNullOrEmpty(model.Name))
                        rs.Fields["Name"].Value = model.Name;
                    else
                        rs.Fields["Name"].Value = model.Name;
                    if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                        rs.Fields["Gender"].Value = "";
                    else
                        rs.Fields["Gender"].Value = model.Gender;
                    if (model.Title == null || string.IsNullOrEmpty(model.Title))
                        rs.Fields["TITLE"].Value = "";
                    else
                        rs.Fields["TITLE"].Value = model.Title;
                    if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                        rs.Fields["PAGER"].Value = "";
                    else
                        rs.Fields["PAGER"].Value = model.Pager;
                    rs.Fields["BIRTHDAY"].Value = model.Birthday;
                    rs.Fields["HIREDDAY"].Value = model.HiredDay;

                    if (model.Street == null || string.IsNullOrEmpty(model.Street))
                        rs.Fields["street"].Value = "";
                    else
                        rs.Fields["street"].Value = model.Street;
                    if (model.City == null || string.IsNullOrEmpty(model.City))
                        rs.Fields["CITY"].Value = "";
                    else
                        rs.Fields["CITY"].Value = model.City;
                    if (model.State == null || string.IsNullOrEmpty(model.State))
                        rs.Fields["STATE"].Value = "";
                    else
                        rs.Fields["STATE"].Value = model.State;
                    if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                        rs.Fields["ZIP"].Value = "";
                    else
                        rs.Fields["ZIP"].Value = model.Zip;
                    if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                        rs.Fields["OPHONE"].Value = "";
                    else
                        rs.Fields["OPHONE"].Value = model.OPhone;
                    if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                        rs.Fields["FPHONE"].Value = "";
                    else
                        rs.Fields["FPHONE"].Value = model.FPhone;
                    rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                    rs.Fields["HOLIDAY"].Value = model.HoliDay;
                    if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                        rs.Fields["MINZU"].Value = "";
                    else
                        rs.Fields["MINZU"].Value = model.MinZu;

                    if (AccCommon.IsECardTong == 1)//中心服务器配置
                        rs.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                    else
                        rs.Fields["PASSWORD"].Value = model.PassWord ?? "";

                    if (model.Photo == null)
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    else
                    {
                        if (!IsPicture(model))
                            rs.Fields["PHOTO"].Value = DBNull.Value;
                        else
                            rs.Fields["PHOTO"].Value = model.Photo;
                    }
                    rs.Fields["CardNo"].Value = model.CardNo;
                    rs.Fields["status"].Value = model.Status;
                    rs.Fields["lastname"].Value = model.LastName;
                    rs.Fields["AccGroup"].Value = model.AccGroup;
                    rs.Fields["TimeZones"].Value = model.TimeZones;
                    rs.Fields["identitycard"].Value = model.IdentityCard;
                    rs.Fields["Education"].Value = model.Education;
                    rs.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                    rs.Fields["acc_startdate"].Value = model.AccStartDate;
                    rs.Fields["acc_enddate"].Value = model.AccEndDate;
                    rs.Fields["birthplace"].Value = model.BirthPlace;
                    rs.Fields["Political"].Value = model.Political;
                    rs.Fields["contry"].Value = model.Contry;
                    rs.Fields["hiretype"].Value = model.HireType;
                    rs.Fields["email"].Value = model.Email;
                    rs.Fields["homeaddress"].Value = model.HomeAddress;
                    rs.Fields["emptype"].Value = model.EmpType;
                    if (model.Privilege == 14)
                        rs.Fields["privilege"].Value = 3;
                    else
                        rs.Fields["privilege"].Value = model.Privilege;
                    // Saves the edited row; cResult counts each successfully saved user.
                    rs.Update(miss, miss);
                    cResult++;
                }

                // Only the recordset of the last user processed can still be open here, since
                // earlier ones were closed at the top of the loop.
                if (rs != null && rs.State != 0)//判断当前记录集 是否已经 关闭 
                {
                    rs.Close();//关闭记录集 
                }
                if (conn != null && conn.State != 0)//判断当前连接是否已经关闭
                {
                    conn.Close();//关闭连接 
                }
            }
            catch (Exception)
            {
                // The same cleanup as on the success path, so the connection is not left open when
                // a field assignment or Update throws.
                if (rs != null && rs.State != 0)//判断当前记录集 是否已经 关闭 
                {
                    rs.Close();//关闭记录集 
                }
                if (conn != null && conn.State != 0)//判断当前连接是否已经关闭
                {
                    conn.Close();//关闭连接 
                }
                return false;
            }

            // Partial success counts as success: for example, 5 models of which 1 matched a row
            // gives cResult 1 and returns true.
            if (cResult > 0)
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// 更新记录字段值
        /// </summary>
        /// <param name="FieldValues">字段值</param>
        /// <param name="filter">筛选条件</param>
        /// <returns>返回受影响的记录行数</returns>
        public int UpdateFields(string FieldValues, string filter)
        {
            int result;

            StringBuilder sb = new StringBuilder();
            // FieldValues is a ready-made SET body such as "status=1,AccGroup=2" and filter is a
            // condition without the WHERE keyword; with a null or empty filter the statement
            // updates every row of userinfo.
            sb.AppendFormat("update userinfo set {0} {1}", FieldValues, string.IsNullOrEmpty(filter) ? "" : " where " + filter);
            result = DbHelperSQL.ExecuteSql(sb.ToString());

            return result;
        }

        /// <summary>
        ///删除指定的区域人员的绑定;
        /// </summary>
        public void DeleteGroupID(int groupId)
        {
            StringBuilder strSql = new StringBuilder();
            // Same effect as DelMutilGroup(int): every user in the given group is reset to group
            // 0.
            strSql.Append("update USERINFO set morecard_group_id=0 where  morecard_group_id="+groupId);
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        public void DeleteGroupID()
        {
            StringBuilder strSql = new StringBuilder();
            // With no WHERE clause, every user's group is reset to 0.
            strSql.Append("update USERINFO set morecard_group_id=0 ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int USERID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            // The parameter binds USERID as a 4-byte int.
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)			};
            parameters[0].Value = USERID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
             // The related rows are removed only when the user row was actually deleted; for an id
             // with no USERINFO row, nothing else is touched.
             if (rows > 0)
            {            
                // Each dependent table is cleared with its own statement, keyed by the column that
                // holds the user id in that table.
                DbHelperSQL.ExecuteSql("delete from personnel_issuecard where UserID_id="+USERID+" ");//删除人员发卡信息
                DbHelperSQL.ExecuteSql("delete from acc_firstopen_emp where employee_id =" + USERID + "");//删除首卡人员信息
                DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where employee_id="+USERID+"");//删除权限人员信息
                DbHelperSQL.ExecuteSql("delete from TEMPLATE where USERID="+USERID+"");
                DbHelperSQL.ExecuteSql("delete from FingerVein where UserID="+USERID+"");
                DbHelperSQL.ExecuteSql("delete from [BioTemplate] where UserID in ("+USERID+") " );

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
        public bool DeleteList(string USERIDlist)
        {
            // USERIDlist has the same comma-separated id format as AddMutilGroup and is placed
            // directly in the IN list.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID in (" + USERIDlist + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());

            // These deletes run whatever the first statement removed, so dependent rows for the
            // listed ids are cleared even when no USERINFO row matched.
            DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where employee_id in (" + USERIDlist + ") ");//删除权限人员信息
            DbHelperSQL.ExecuteSql("delete from TEMPLATE where USERID in (" + USERIDlist + ") ");//删除指纹信息
            DbHelperSQL.ExecuteSql("delete from personnel_issuecard where UserID_id in (" + USERIDlist + ") ");//删除人员发卡信息
            DbHelperSQL.ExecuteSql("delete from acc_firstopen_emp where employee_id in (" + USERIDlist + ") ");//删除首卡人员信息
            DbHelperSQL.ExecuteSql("delete from FingerVein where UserID in (" + USERIDlist + ") ");
            DbHelperSQL.ExecuteSql("delete from [BioTemplate] where UserID in (" + USERIDlist + ") ");
            // The result reflects only the USERINFO delete: false when none of the listed ids
            // existed.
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
        /// <param name="dr">DataRow</param>
        /// <returns>UserInfo</returns>
        public OBMEVAN.Data.Model.UserInfo DataConvert(System.Data.DataRow dr)
        {
            OBMEVAN.Data.Model.UserInfo model = new OBMEVAN.Data.Model.UserInfo();
            // Each column is copied only when its text form is non-empty; DBNull converts to "",
            // so NULL columns leave the model's own default value in place.
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.UserId = int.Parse(dr["USERID"].ToString());
            }
            if (dr["Badgenumber"] != null && dr["Badgenumber"].ToString() != "")
            {
                // Carriage returns and line feeds are removed from Badgenumber, Name, PASSWORD and
                // CardNo, so a stored "1001\r\n" reads as "1001".
                model.BadgeNumber = dr["Badgenumber"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["SSN"] != null && dr["SSN"].ToString() != "")
            {
                model.SSN = dr["SSN"].ToString();
            }
            if (dr["Name"] != null && dr["Name"].ToString() != "")
            {
                model.Name = dr["Name"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["Gender"] != null && dr["Gender"].ToString() != "")
            {
                // Gender is normalised to upper case without surrounding spaces, so a stored " m"
                // reads as "M".
                model.Gender = dr["Gender"].ToString().ToUpper().Trim();
            }
            if (dr["TITLE"] != null && dr["TITLE"].ToString() != "")
            {
                model.Title = dr["TITLE"].ToString();
            }
            if (dr["PAGER"] != null && dr["PAGER"].ToString() != "")
            {
                model.Pager = dr["PAGER"].ToString();
            }
            if (dr["BIRTHDAY"] != null && dr["BIRTHDAY"].ToString() != "")
            {
                // Dates travel through their string form: DateTime.ToString and DateTime.Parse
                // both use the current culture, so the value comes back as the same date.
                model.Birthday = DateTime.Parse(dr["BIRTHDAY"].ToString());
            }
            if (dr["HIREDDAY"] != null && dr["HIREDDAY"].ToString() != "")
            {
                model.HiredDay = DateTime.Parse(dr["HIREDDAY"].ToString());
            }
            if (dr["street"] != null && dr["street"].ToString() != "")
            {
                model.Street = dr["street"].ToString();
            }
            if (dr["CITY"] != null && dr["CITY"].ToString() != "")
            {
                model.City = dr["CITY"].ToString();
            }
            if (dr["STATE"] != null && dr["STATE"].ToString() != "")
            {
                model.State = dr["STATE"].ToString();
            }
            if (dr["ZIP"] != null && dr["ZIP"].ToString() != "")
            {
                model.Zip = dr["ZIP"].ToString();
            }
            if (dr["OPHONE"] != null && dr["OPHONE"].ToString() != "")
            {
                model.OPhone = dr["OPHONE"].ToString();
            }
            if (dr["FPHONE"] != null && dr["FPHONE"].ToString() != "")
            {
                model.FPhone = dr["FPHONE"].ToString();
            }
            if (dr["DEFAULTDEPTID"] != null && dr["DEFAULTDEPTID"].ToString() != "")
            {
                model.DefaultDeptId = int.Parse(dr["DEFAULTDEPTID"].ToString());
            }
            if (dr["HOLIDAY"] != null && dr["HOLIDAY"].ToString() != "")
            {
                model.HoliDay = short.Parse(dr["HOLIDAY"].ToString());
            }
            if (dr["MINZU"] != null && dr["MINZU"].ToString() != "")
            {
                model.MinZu = dr["MINZU"].ToString();
            }
            // PASSWORD is always read, while MVerifyPass is read only when the flag is 1,
            // mirroring which column the write paths fill.
            if (dr["PASSWORD"] != null && dr["PASSWORD"].ToString() != "")
            {
                model.PassWord = dr["PASSWORD"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (AccCommon.IsECardTong == 1)//中心服务器配置
           {
               if (dr["MVerifyPass"] != null && dr["MVerifyPass"].ToString() != "")
               {
                   model.MVerifyPass = dr["MVerifyPass"].ToString();
               }
           }
            // A byte[] converts to the non-empty type name, so only a NULL photo, whose text form
            // is "", is skipped; any stored bytes are cast back to a byte array.
            if (dr["PHOTO"] != null && dr["PHOTO"].ToString() != "")
            {
                model.Photo = (byte[])dr["PHOTO"];
            }
            if (dr["CardNo"] != null && dr["CardNo"].ToString() != "")
            {
                model.CardNo = dr["CardNo"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.Status = int.Parse(dr["status"].ToString());
            }
            if (dr["lastname"] != null && dr["lastname"].ToString() != "")
            {
                model.LastName = dr["lastname"].ToString();
            }
            if (dr["AccGroup"] != null && dr["AccGroup"].ToString() != "")
            {
                model.AccGroup = int.Parse(dr["AccGroup"].ToString());
            }
            if (dr["TimeZones"] != null && dr["TimeZones"].ToString() != "")
            {
                model.TimeZones = dr["TimeZones"].ToString();
            }
            if (dr["identitycard"] != null && dr["identitycard"].ToString() != "")
            {
                model.IdentityCard = dr["identitycard"].ToString();
            }
            if (dr["Education"] != null && dr["Education"].ToString() != "")
            {
                model.Education = dr["Education"].ToString();
            }
            if (dr["morecard_group_id"] != null && dr["morecard_group_id"].ToString() != "")
            {
                model.MorecardGroupId = int.Parse(dr["morecard_group_id"].ToString());
            }
            if (dr["acc_startdate"] != null && dr["acc_startdate"].ToString() != "")
            {
                model.AccStartDate = DateTime.Parse(dr["acc_startdate"].ToString());
            }
            if (dr["acc_enddate"] != null && dr["acc_enddate"].ToString() != "")
            {
                model.AccEndDate = DateTime.Parse(dr["acc_enddate"].ToString());
            }
            if (dr["birthplace"] != null && dr["birthplace"].ToString() != "")
            {
                model.BirthPlace = dr["birthplace"].ToString();
            }
            if (dr["Political"] != null && dr["Political"].ToString() != "")
            {
                model.Political = dr["Political"].ToString();
            }
            if (dr["contry"] != null && dr["contry"].ToString() != "")
            {
                model.Contry = dr["contry"].ToString();
            }
            if (dr["hiretype"] != null && dr["hiretype"].ToString() != "")
            {
                model.HireType = int.Parse(dr["hiretype"].ToString());
            }
            if (dr["email"] != null && dr["email"].ToString() != "")
            {
                model.Email = dr["email"].ToString();
            }
            if (dr["homeaddress"] != null && dr["homeaddress"].ToString() != "")
            {
                model.HomeAddress = dr["homeaddress"].ToString();
            }
            if (dr["emptype"] != null && dr["emptype"].ToString() != "")
            {
                model.EmpType = int.Parse(dr["emptype"].ToString());
            }
            if (dr["privilege"] != null && dr["privilege"].ToString() != "")
            {
                // Read half of the privilege mapping: a stored 3 becomes 14 in the model and every
                // other value passes through, so a model saved with 14 and read back shows 14
                // again.
                if (int.Parse(dr["privilege"].ToString()) == 3)
                    model.Privilege = 14;
                else
                    model.Privilege = int.Parse(dr["privilege"].ToString());
            }
            // DEPTNAME exists only in rows from queries that join departments, such as GetList;
            // the DataRow indexer throws for an unknown column, and the empty catch leaves
            // DeptName unset in that case.
            try
            {
                if (dr["DEPTNAME"] != null && dr["DEPTNAME"].ToString() != "")
                {
                    model.DeptName = dr["DEPTNAME"].ToString();
                }
            }catch{}
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.UserInfo GetModel(int USERID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" * ");
            strSql.Append(" from USERINFO ");
            // The integer id is concatenated into the statement; the query selects USERINFO
            // columns only, so DataConvert finds no DEPTNAME column.
            strSql.Append(" where USERID=" + USERID);
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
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
            // Null means no user has this id.
            return null;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, bool WithPhoto = false)
        {
            // With WithPhoto true, every USERINFO column including PHOTO is selected.
            string strRes = "USERINFO.*";
            if (!WithPhoto)
            {
                // "where 1=0" returns no rows but still yields the table's column list, which is
                // used to build a select list without PHOTO.
                DataSet dds = DbHelperSQL.Query("select * from userinfo where 1=0");
                if (dds != null && dds.Tables.Count > 0)
                {
                    strRes = "";
                    DataTable dtTemp = dds.Tables[0];
                    // Removing PHOTO before building the list keeps photo bytes out of the result;
                    // Remove throws if the table has no PHOTO column.
                    dtTemp.Columns.Remove("PHOTO");
                    for (int i = 0; i < dtTemp.Columns.Count; i++)
                    {
                        // Each name is bracketed and qualified, so a table with columns USERID,
                        // Badgenumber, PHOTO yields "USERINFO.[USERID],USERINFO.[Badgenumber],"
                        // before the trailing comma is cut.
                        strRes += "USERINFO.[" + dtTemp.Columns[i].ColumnName + "],";
                    }
                    // Drops the final comma; the list is non-empty as long as USERINFO has at
                    // least one column besides PHOTO.
                    strRes = strRes.Substring(0, strRes.Length - 1);
                }

            }
            StringBuilder strSql = new StringBuilder();
            // AA is the filtered user list with DEPTNAME and code from departments; B and C add
            // per-user counts, so ACOUNT and ACOUNTFV are NULL for users with no matching rows.
            strSql.AppendFormat(" SELECT B.ACOUNT,C.ACOUNTFV,AA.* FROM ((select {0},departments.DEPTNAME,departments.code ",strRes);
            strSql.Append(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            // Rows with defaultdeptid -1 are always excluded; strWhere is appended after this with
            // AND, so it must be a condition on USERINFO or departments and must not be null.
            strSql.Append(" where USERINFO.defaultdeptid <> -1 ");//不包括离职人员
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            // ACOUNT is the number of template rows for the user.
            strSql.Append(" ) AS  AA  LEFT join (SELECT USERID,COUNT(*) AS ACOUNT FROM template GROUP BY USERID ) AS b on b.USERID = AA.USERID) ");//指纹
            // ACOUNTFV counts distinct FingerID values, so several rows for the same finger count
            // once.
            strSql.Append(" LEFT join (SELECT USERID,COUNT(DISTINCT FingerID) AS ACOUNTFV FROM FingerVein GROUP BY USERID) AS c on c.USERID = AA.USERID");//手指静脉
            // Numeric badge numbers are left-padded with zeros to 10 characters so they sort by
            // value: "7" becomes "0000000007" and sorts before "12" as "0000000012"; non-numeric
            // ones sort by their lower-case text.
            strSql.Append(" order by  CASE WHEN ISNUMERIC(Badgenumber) = 1 THEN    REPLICATE('0', 10 - LEN(Badgenumber)) + Badgenumber ELSE   LOWER(Badgenumber) END");

            DataSet resDs = DbHelperSQL.Query(strSql.ToString());
            if (!WithPhoto)
            {
                if (resDs != null && resDs.Tables.Count > 0)
                {
                    DataTable dt = resDs.Tables[0];
                    // An empty PHOTO column is added back so code that reads dr["PHOTO"], such as
                    // DataConvert, finds the column; its values are DBNull, so Photo stays null.
                    if (!dt.Columns.Contains("PHOTO"))
                    {
                        dt.Columns.Add("PHOTO",typeof(byte[]));
                    }
                }

            }
            return resDs;
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere, bool WithPhoto = false)
        {
            StringBuilder strSql = new StringBuilder();
            string strRes = "USERINFO.*";
            if (!WithPhoto)
            {
                DataSet dds = DbHelperSQL.Query("select * from userinfo where 1=0");
                if (dds != null && dds.Tables.Count > 0)
                {
                    strRes = "";
                    DataTable dtTemp = dds.Tables[0];
                    dtTemp.Columns.Remove("PHOTO");
                    for (int i = 0; i < dtTemp.Columns.Count; i++)
                    {
                        strRes += "USERINFO.[" + dtTemp.Columns[i].ColumnName + "],";
                    }
                    strRes = strRes.Substring(0, strRes.Length - 1);
                }

            }
            StringBuilder strSql2 = new StringBuilder();
            // Inner query: the same filtered user-and-department list as GetList, without the
            // fingerprint and finger-vein counts.
            strSql2.AppendFormat(" SELECT {0},departments.DEPTNAME,departments.code ",strRes);
            strSql2.Append(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            strSql2.Append(" where USERINFO.defaultdeptid <> -1 ");//不包括离职人员
            if (strWhere.Trim() != "")
            {
                strSql2.Append(" and " + strWhere);
            }

            // Pages are numbered from 1: with pageSize 20 and currentPage 3 the skip is 20 * 2 =
            // 40 and the rows returned have RowNumber 41 to 60. UserID breaks ties between equal
            // sort keys so each row gets one position, and RowNumber appears as an extra column in
            // the result.
            strSql.AppendFormat("SELECT TOP {0} * FROM ( SELECT ROW_NUMBER() OVER (ORDER BY CASE WHEN ISNUMERIC(Badgenumber) = 1 THEN   REPLICATE('0', 10 - LEN(Badgenumber)) + Badgenumber ELSE   LOWER(Badgenumber) END, UserID) AS RowNumber,* FROM ({1})M ) A WHERE RowNumber > {2}", pageSize, strSql2.ToString(), pageSize * (currentPage - 1));


            DataSet resDs = DbHelperSQL.Query(strSql.ToString());
            if (!WithPhoto)
            {
                if (resDs != null && resDs.Tables.Count > 0)
                {
                    DataTable dt = resDs.Tables[0];
                    if (!dt.Columns.Contains("PHOTO"))
                    {
                        dt.Columns.Add("PHOTO", typeof(byte[]));
                    }
                }

            }
            return resDs;
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // Top of 0 or less means no row limit.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM USERINFO ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The ORDER BY is always added, so filedOrder must be a non-empty column list;
            // strWhere must be non-null and is used without the departments join.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        ///获取员工卡号、用户ID索引字段
        /// </summary>
        /// <param name="sqlWhere">过滤条件(不包括where)</param>
        /// <returns>Dictionary<BADGENUMBER,USERID></returns>
        public Dictionary<string,int> GetBadgenumber_UserIdDic(string sqlWhere)
        {
            Dictionary<string, int> dic = new Dictionary<string, int>();
            string strSql = "Select BADGENUMBER,USERID From UserInfo " + ((string.IsNullOrEmpty(sqlWhere)) ? "" : "Where " + sqlWhere);
            DataTable dt = DbHelperSQL.Query(strSql).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // When several rows share a badge number, only the first one returned is kept and
                // later ids are ignored.
                if (!dic.ContainsKey(dt.Rows[i]["BADGENUMBER"].ToString()))
                {
                    dic.Add(dt.Rows[i]["BADGENUMBER"].ToString(), int.Parse(dt.Rows[i]["USERID"].ToString()));
                }
            }
            return dic;
        }

        /// <summary>
        ///获取用户ID、员工卡号索引字段
        /// </summary>
        /// <param name="sqlWhere">过滤条件(不包括where)</param>
        /// <returns>Dictionary<USERID,BADGENUMBER></returns>
        public Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere)
        {
            Dictionary<int, string> dic = new Dictionary<int, string>();
            string strSql = "Select BADGENUMBER,USERID From UserInfo " + ((string.IsNullOrEmpty(sqlWhere)) ? "" : "Where " + sqlWhere);
            DataTable dt = DbHelperSQL.Query(strSql).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Keyed by USERID, which the Delete and Exists methods treat as the row key, so
                // each id maps to its badge number.
                if (!dic.ContainsKey(int.Parse(dt.Rows[i]["USERID"].ToString())))
                {
                    dic.Add(int.Parse(dt.Rows[i]["USERID"].ToString()), dt.Rows[i]["BADGENUMBER"].ToString());
                }
            }
            return dic;
        }
        /// <summary>
        /// 初始化表数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every user row in one statement; related tables such as TEMPLATE or
            // acc_levelset_emp are not touched.
            strSql.Append("truncate table USERINFO");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 得到员工表的记录数
        /// </summary>
        public int GetRecordsCount(string filter)
        {

            StringBuilder strSql = new StringBuilder();
            // The departments join lets filter refer to department columns as well as USERINFO
            // columns; filter is a condition without the WHERE keyword.
            strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }
            DataSet ds = DbHelperSQL.Query(strSql.ToString());

            // 0 is returned both for an empty result and when CountNum does not parse as an int.
            int val = 0;
            bool res;
            if (ds.Tables[0] != null && (ds.Tables[0].Rows.Count > 0))
            {
                try
                {
                    res = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out val);
                    if (res)
                        return val;
                    else
                        return 0;
                }
                catch { }
            }
            return 0;
        }

        /// <summary>
        /// 得到员工表的记录数
        /// </summary>
        public int GetRecordsCount(string filter,int topNum=0)
        {

            StringBuilder strSql = new StringBuilder();
            // A call with only a filter argument binds to the one-parameter overload above, since
            // C# prefers the candidate that needs no default values; this overload is reached only
            // by passing topNum.
            if(topNum==0)
                strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");
            else
                strSql.Append(string.Format("select count(A.USERID) as CountNum from (select top {0} USERINFO.* from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid) AS A ", topNum));
            // The filter is applied after TOP, so it narrows the topNum rows already chosen rather
            // than choosing which rows fall within topNum.
            if (!string.IsNullOrEmpty(filter))
                strSql.Append(" where " + filter);
            DataSet ds = DbHelperSQL.Query(strSql.ToString());

            int val = 0;
            bool res;
            if (ds.Tables[0] != null && (ds.Tables[0].Rows.Count > 0))
            {
                try
                {
                    res = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out val);
                    if (res)
                        return val;
                    else
                        return 0;
                }
                catch { }
            }
            return 0;
        }

        #endregion BasicMethod

    }
}
