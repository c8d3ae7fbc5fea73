/*
 * Reads and writes employee rows of the USERINFO table. Single-row queries and writes are built as
 * SQL text and run through DbHelperOleDb, while the list versions of Add and Update write row by
 * row through an ADODB recordset on DbHelperADODB's connection string. Every write path applies
 * the same photo and privilege rules: a photo whose first two bytes are zero is stored as null,
 * and privilege 14 is stored as 3. DataConvert reverses the privilege rule when a row is read,
 * turning 3 back into 14. The static flag AccCommon.IsECardTong is read at each use and decides
 * whether the password goes to MVerifyPass or to PASSWORD. Deleting users also clears rows keyed
 * by their ids in five related tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;

using Log;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:UserInfoDal
    /// </summary>
    public class UserInfoDal : IUserInfo
    {
        /// <summary>
        /// Holds no state. Each method opens its own work through DbHelperOleDb or an ADODB
        /// connection, so one instance can serve any number of calls.
        /// </summary>
        public UserInfoDal()
        { }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Delegates to DbHelperOleDb.GetMaxID, passing the USERID column and the USERINFO
            // table, and returns its result unchanged.
            return DbHelperOleDb.GetMaxID("USERID", "USERINFO");
        }

        /// <summary>
        /// 判断是否存在该记录
        /// </summary>
        public bool Exists(int USERID)
        {
            // Counts the rows with this USERID. The query and its one parameter go to
            // DbHelperOleDb.Exists, which returns the boolean.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where USERID=@p_USERID");
            // OleDb binds parameters by their position in the SQL text rather than by name. The
            // order of the array must therefore follow the order of the placeholders; here there
            // is only one.
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
            parameters[0].Value = USERID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        public bool ExistsBadgenumber(string number)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // The placeholder is named @p_USERID but is compared with Badgenumber. Because binding
            // is positional, the name has no effect, and the badge string is sent as VarChar of
            // size 20.
            strSql.Append(" where Badgenumber=@p_USERID");
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_USERID", OleDbType.VarChar,20)			};
            parameters[0].Value = number;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        public bool ExistsIdentitycard(string IDnumber)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // Same pattern as ExistsBadgenumber, checking whether any row already holds this
            // identitycard value. The value is sent as VarChar of size 50.
            strSql.Append(" where identitycard=@p_identitycard");
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_identitycard", OleDbType.VarChar,50)			};
            parameters[0].Value = IDnumber;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        public bool ExistsCardNo(string cardno)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where CardNo=@p_CardNo");
            // The CardNo parameter is declared as VarChar with no size given, so its length comes
            // from the value that is assigned.
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_CardNo", OleDbType.VarChar)			};
            parameters[0].Value = cardno;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        public int GetUserID(string number)
        {
            // The badge number is put straight into the SQL text rather than bound as a parameter.
            // A null number becomes an empty string, and each single quote is doubled so the text
            // stays one literal: for example, 1'2 becomes '1''2'.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select USERID");
            strSql.Append(" FROM USERINFO ");
            strSql.Append(" where Badgenumber='" + (number ?? "").Replace("'", "''") + "'");
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // When no row matches, or the column is DBNull, the method returns -1. Callers get -1
            // in place of an id when the badge number is not found.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                // The value is converted through its string form, so a USERID that does not parse
                // as an int would throw a FormatException.
                return int.Parse(obj.ToString());
            }
        }
        /// <summary>
        ///  判断照片是否存在
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool IsPicture(UserInfo model)
        {
            // Only the first two bytes of Photo are inspected. If Photo is null, the MemoryStream
            // constructor throws; if it holds fewer than two bytes, ReadByte throws
            // EndOfStreamException. In both cases the catch returns false, so the caller stores
            // DBNull.
            try
            {
                System.IO.MemoryStream fs = new System.IO.MemoryStream(model.Photo);
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                String temp;
                byte data;
                byte[] b = new byte[2];
                data = br.ReadByte();
                b[0] = data;
                // Concatenates the decimal text of the two bytes. The result is "00" only when
                // both bytes are 0, because a non-zero byte never prints with a leading zero. For
                // example, bytes 0 and 0 give "0"+"0" = "00", while bytes 0 and 10 give "010".
                temp = data.ToString();
                data = br.ReadByte();
                b[1] = data;
                temp = temp + data.ToString();
                // Closing the BinaryReader also closes the MemoryStream underneath it.
                br.Close();
                if (temp == "00")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }


        }
        public bool ExistsDept(int deptID)
        {
            // Reports whether any user has this department as DEFAULTDEPTID. The department id is
            // bound as an Integer parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where DEFAULTDEPTID=@p_DEFAULTDEPTID");
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer)			};
            parameters[0].Value = deptID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(UserInfo model)
        {
            // Builds an INSERT of 37 columns. The first 36 columns are fixed, and the last one is
            // picked by the IsECardTong flag. The parameter array below must keep exactly this
            // column order.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into USERINFO(");
            strSql.Append("Badgenumber,SSN,Name,Gender,TITLE,PAGER,BIRTHDAY,HIREDDAY,street,CITY,STATE,ZIP,");
            strSql.Append("OPHONE,FPHONE,DEFAULTDEPTID,HOLIDAY,MINZU,PHOTO,CardNo,status,lastname,");
            strSql.Append("AccGroup,TimeZones,identitycard,Education,morecard_group_id,acc_startdate,acc_enddate,");
            strSql.Append("birthplace,Political,contry,hiretype,email,homeaddress,emptype,privilege");
            // When the flag is 1, the password goes to MVerifyPass; otherwise it goes to PASSWORD.
            // The brackets make PASSWORD read as a column name.
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                strSql.Append(",MVerifyPass");
            }
            else
            {
                strSql.Append(",[PASSWORD]");
            }
            strSql.Append(") values (");
            strSql.Append("@p_Badgenumber,@p_SSN,@p_Name,@p_Gender,@p_TITLE,@p_PAGER,@p_BIRTHDAY,@p_HIREDDAY,@p_street,@p_CITY,@p_STATE,@p_ZIP,");
            strSql.Append("@p_OPHONE,@p_FPHONE,@p_DEFAULTDEPTID,@p_HOLIDAY,@p_MINZU,@p_PHOTO,@p_CardNo,@p_status,@p_lastname,");
            strSql.Append("@p_AccGroup,@p_TimeZones,@p_identitycard,@p_Education,@p_morecard_group_id,@p_acc_startdate,@p_acc_enddate,");
            strSql.Append("@p_birthplace,@p_Political,@p_contry,@p_hiretype,@p_email,@p_homeaddress,@p_emptype,@p_privilege");
            // The placeholder switches on the same flag, so the number of values always equals the
            // number of columns in the list above.
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                strSql.Append(",@p_MVerifyPass");
            }
            else
            {
                strSql.Append(",@p_PASSWORD");
            }
            strSql.Append(")");
            // Indexes 0 to 35 follow the column list in the INSERT text. Index 36 is the password
            // parameter, created by the same flag test as its column and placeholder.
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_Badgenumber", OleDbType.VarChar,20),
					new OleDbParameter("@p_SSN", OleDbType.VarChar,20),
					new OleDbParameter("@p_Name", OleDbType.VarChar,50),
					new OleDbParameter("@p_Gender", OleDbType.VarChar,8),
					new OleDbParameter("@p_TITLE", OleDbType.VarChar,20),
					new OleDbParameter("@p_PAGER", OleDbType.VarChar,20),
					new OleDbParameter("@p_BIRTHDAY", OleDbType.Date),
					new OleDbParameter("@p_HIREDDAY", OleDbType.Date),
					new OleDbParameter("@p_street", OleDbType.VarChar,80),
					new OleDbParameter("@p_CITY", OleDbType.VarChar,50),
					new OleDbParameter("@p_STATE", OleDbType.VarChar,50),
					new OleDbParameter("@p_ZIP", OleDbType.VarChar,50),
					new OleDbParameter("@p_OPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_FPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer),
					new OleDbParameter("@p_HOLIDAY", OleDbType.SmallInt),
					new OleDbParameter("@p_MINZU", OleDbType.VarChar,8),				   
					new OleDbParameter("@p_PHOTO", OleDbType.Binary),
					new OleDbParameter("@p_CardNo",OleDbType.VarChar,20),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_lastname", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccGroup", OleDbType.Integer,4),
					new OleDbParameter("@p_TimeZones", OleDbType.VarChar,50),
					new OleDbParameter("@p_identitycard", OleDbType.VarChar,50),
					new OleDbParameter("@p_Education", OleDbType.VarChar,50),
					new OleDbParameter("@p_morecard_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acc_startdate", OleDbType.Date),
					new OleDbParameter("@p_acc_enddate", OleDbType.Date),
					new OleDbParameter("@p_birthplace", OleDbType.VarChar,50),
					new OleDbParameter("@p_Political", OleDbType.VarChar,50),
					new OleDbParameter("@p_contry", OleDbType.VarChar,50),
				    new OleDbParameter("@p_hiretype", OleDbType.Integer,4),
					new OleDbParameter("@p_email", OleDbType.VarChar,50),
					new OleDbParameter("@p_homeaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_emptype", OleDbType.Integer,4),
					new OleDbParameter("@p_privilege", OleDbType.Integer,4),
                    Data.Model.AccCommon.IsECardTong == 1 ? new OleDbParameter("@p_MVerifyPass", OleDbType.VarChar, 20): new OleDbParameter("@p_PASSWORD", OleDbType.VarChar, 20)		};
            // The badge number is written as given, with no default applied.
            parameters[0].Value = model.BadgeNumber;
            // A null or empty SSN is written as the text "0"; otherwise the model's SSN is used.
            if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
            {
                parameters[1].Value = "0";
            }
            else
            {
                parameters[1].Value = model.SSN;
            }
            // Null or empty text fields from here to MinZu are written as an empty string, never
            // as null.
            if (model.Name == null || string.IsNullOrEmpty(model.Name))
            {
                parameters[2].Value = "";
            }
            else
            {
                parameters[2].Value = model.Name;
            }
            if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
            {
                parameters[3].Value = "";
            }
            else
            {
                parameters[3].Value = model.Gender;
            }
            if (model.Title == null || string.IsNullOrEmpty(model.Title))
            {
                parameters[4].Value = "";
            }
            else
            {
                parameters[4].Value = model.Title;
            }
            // The equality test is covered by IsNullOrEmpty as well, so a null Pager also takes
            // this branch and is written as "".
            if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
            {
                parameters[5].Value = "";
            }
            else
            {
                parameters[5].Value = model.Pager;
            }
            // Both dates are bound as OleDbType.Date straight from the model, with no checks.
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            if (model.Street == null || string.IsNullOrEmpty(model.Street))
            {
                parameters[8].Value = "";
            }
            else
            {
                parameters[8].Value = model.Street;
            }
            if (model.City == null || string.IsNullOrEmpty(model.City))
            {
                parameters[9].Value = "";
            }
            else
            {
                parameters[9].Value = model.City;
            }
            if (model.State == null || string.IsNullOrEmpty(model.State))
            {
                parameters[10].Value = "";
            }
            else
            {
                parameters[10].Value = model.State;
            }
            if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
            {
                parameters[11].Value = "";
            }
            else
            {
                parameters[11].Value = model.Zip;
            }
            if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
            {
                parameters[12].Value = "";
            }
            else
            {
                parameters[12].Value = model.OPhone;
            }
            if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
            {
                parameters[13].Value = "";
            }
            else
            {
                parameters[13].Value = model.FPhone;
            }
            // The department id is bound as Integer, and HoliDay as SmallInt.
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
            {
                parameters[16].Value = "";
            }
            else
            {
                parameters[16].Value = model.MinZu;
            }
            // Photo is stored only when it exists and IsPicture accepts it. A null array, one
            // shorter than two bytes, or one that starts with two zero bytes is stored as DBNull.
            if (model.Photo == null)
            {
                parameters[17].Value = DBNull.Value;
            }
            else
            {
                if (!IsPicture(model))
                {
                    parameters[17].Value = DBNull.Value;
                }
                else
                {
                    parameters[17].Value = model.Photo;
                }
            }
            // The fields from CardNo through EmpType are bound as they are, with no empty-string
            // defaults.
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
            // A privilege of 14 is stored as 3, and any other value is stored unchanged.
            // DataConvert maps a stored 3 back to 14, so a model holding 14 reads back as 14.
            if (model.Privilege == 14)
            {
                parameters[35].Value = 3;
            }
            else
            {
                parameters[35].Value = model.Privilege;
            }
            // A null password is written as an empty string, whichever column the flag selected.
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                parameters[36].Value = model.MVerifyPass??"";
            }
            else
            {
                parameters[36].Value = model.PassWord??"";
            }

            // Returns the value that ExecuteSql gives for the INSERT.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Inserts many users through a single ADODB recordset instead of one INSERT statement per
        /// user. The result is the number of rows saved, or 0 when the list is empty or any step
        /// throws.
        /// </summary>
        public int Add(List<UserInfo> list)
        {
            // A null or empty list returns 0 without opening a connection.
            if (list == null || list.Count <= 0)
            {
                return 0;
            }

            // Uses a separate ADODB connection string from DbHelperADODB, not the OleDb helper's
            // connection.
            string strConnection = DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            int count = 0;
            try
            {
                conn.Open(strConnection, "", "", 0);
                // Opens the whole UserInfo table with a keyset cursor and optimistic locking so
                // that new rows can be appended. The last argument, 2, is ADODB's adCmdTable,
                // which makes "UserInfo" read as a table name.
                rs.Open("UserInfo", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 2);
                // Missing.Value fills the optional COM parameters of AddNew and Update.
                object m_Nothing = Missing.Value;
                foreach (UserInfo model in list )
                {
                    // AddNew starts a new row, the field assignments fill it, and rs.Update saves
                    // it. Count rises once for each saved row.
                    rs.AddNew(m_Nothing, m_Nothing);
                    rs.Fields["Badgenumber"].Value = model.BadgeNumber;
                    // Same field rules as the single-row Add: an empty SSN becomes "0", and other
                    // empty text becomes "".
                    if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                    {
                        rs.Fields["SSN"].Value = "0";
                    }
                    else
                    {
                        rs.Fields["SSN"].Value = model.SSN;
                    }
                    // Name is assigned as given in either branch, so a null name is passed through
                    // as null here, unlike in the single-row Add.
                    if (model.Name == null || string.IsNullOrEmpty(model.Name))
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    else
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                    {
                        rs.Fields["Gender"].Value = "";
                    }
                    else
                    {
                        rs.Fields["Gender"].Value = model.Gender;
                    }
                    if (model.Title == null || string.IsNullOrEmpty(model.Title))
                    {
                        rs.Fields["TITLE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["TITLE"].Value = model.Title;
                    }
                    if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                    {
                        rs.Fields["PAGER"].Value = "";
                    }
                    else
                    {
                        rs.Fields["PAGER"].Value = model.Pager;
                    }
                    rs.Fields["BIRTHDAY"].Value = model.Birthday;
                    rs.Fields["HIREDDAY"].Value = model.HiredDay;
                    if (model.Street == null || string.IsNullOrEmpty(model.Street))
                    {
                        rs.Fields["street"].Value = "";
                    }
                    else
                    {
                        rs.Fields["street"].Value = model.Street;
                    }
                    if (model.City == null || string.IsNullOrEmpty(model.City))
                    {
                        rs.Fields["CITY"].Value = "";
                    }
                    else
                    {
                        rs.Fields["CITY"].Value = model.City;
                    }
                    if (model.State == null || string.IsNullOrEmpty(model.State))
                    {
                        rs.Fields["STATE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["STATE"].Value = model.State;
                    }
                    if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                    {
                        rs.Fields["ZIP"].Value = "";
                    }
                    else
                    {
                        rs.Fields["ZIP"].Value = model.Zip;
                    }
                    if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                    {
                        rs.Fields["OPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["OPHONE"].Value = model.OPhone;
                    }
                    if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                    {
                        rs.Fields["FPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["FPHONE"].Value = model.FPhone;
                    }
                    rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                    rs.Fields["HOLIDAY"].Value = model.HoliDay;
                    if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                    {
                        rs.Fields["MINZU"].Value = "";
                    }
                    else
                    {
                        rs.Fields["MINZU"].Value = model.MinZu;
                    }
                    // The password column is chosen by the IsECardTong flag, as in Add, and a null
                    // password is written as "".
                    if (Data.Model.AccCommon.IsECardTong == 1)
                    {
                        rs.Fields["MVerifyPass"].Value = model.MVerifyPass??"";
                    }
                    else
                    {
                        rs.Fields["PASSWORD"].Value = model.PassWord ?? "";
                    }
                    // Same photo rule as Add: the bytes are stored only when IsPicture accepts
                    // them, and DBNull is stored otherwise.
                    if (model.Photo == null)
                    {
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else
                    {
                        if (!IsPicture(model))
                        {
                            rs.Fields["PHOTO"].Value = DBNull.Value;
                        }
                        else
                        {
                            rs.Fields["PHOTO"].Value = model.Photo;
                        }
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
                    // Same privilege mapping as Add: 14 is stored as 3.
                    if (model.Privilege == 14)
                    {
                        rs.Fields["privilege"].Value = 3;
                    }
                    else
                    {
                        rs.Fields["privilege"].Value = model.Privilege;
                    }


                    rs.Update(m_Nothing, m_Nothing);
                    count++;
                }
                // The recordset and connection are closed only on the normal path, after every row
                // in the list has been saved.
                rs.Close();
                conn.Close();
                return count;
            }
            catch (Exception e)
            {
                // The error is logged through LogHelper.Error and 0 is returned. Rows saved by
                // earlier rs.Update calls in this loop are not undone here, so 0 does not mean
                // that nothing was written.
                LogHelper.Error("Add UserList Failed:" + e.Message, e);
                return 0;
            }
        }
        /// <summary>
        /// The id list is put into the SQL as text and should be comma-separated numbers. For
        /// example, group 5 with "3,7,9" gives "update USERINFO set morecard_group_id=5 where
        /// USERID in(3,7,9)".
        /// </summary>
        public void AddMutilGroup(int groupid, string userIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=" + groupid);
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Resets morecard_group_id to 0 for every user that currently belongs to the given group.
        /// </summary>
        public void DelMutilGroup(int groupid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where morecard_group_id =" + groupid + " ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Resets morecard_group_id to 0 for the users in the comma-separated id list, whatever
        /// group they were in.
        /// </summary>
        public void DelMutilGroup(string userIDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(UserInfo model)
        {
            // The SET clause lists 37 columns. Its order fixes the parameter order below, and
            // USERID comes last for the WHERE clause.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update USERINFO set ");
            strSql.Append("Badgenumber=@p_Badgenumber,");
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
            strSql.Append("MINZU=@p_MINZU,");
            // Unlike Add, the password column sits in the middle of the clause, after MINZU, so
            // its parameter is at index 17 and not at the end.
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                strSql.Append("[MVerifyPass]=@p_MVerifyPass,");
            }
            else
            {
                strSql.Append("[PASSWORD]=@p_PASSWORD,");
            }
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
            strSql.Append(" where USERID=@p_USERID");
            // Positional binding: index 17 is the password parameter created by the flag, index 18
            // is PHOTO, and index 37 is USERID for the WHERE clause.
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_Badgenumber", OleDbType.VarChar,20),
					new OleDbParameter("@p_SSN", OleDbType.VarChar,20),
					new OleDbParameter("@p_Name", OleDbType.VarChar,50),
					new OleDbParameter("@p_Gender", OleDbType.VarChar,8),
					new OleDbParameter("@p_TITLE", OleDbType.VarChar,20),
					new OleDbParameter("@p_PAGER", OleDbType.VarChar,20),
					new OleDbParameter("@p_BIRTHDAY", OleDbType.Date),
					new OleDbParameter("@p_HIREDDAY", OleDbType.Date),
					new OleDbParameter("@p_street", OleDbType.VarChar,80),
					new OleDbParameter("@p_CITY", OleDbType.VarChar,50),
					new OleDbParameter("@p_STATE", OleDbType.VarChar,50),
					new OleDbParameter("@p_ZIP", OleDbType.VarChar,50),
					new OleDbParameter("@p_OPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_FPHONE", OleDbType.VarChar,20),
					new OleDbParameter("@p_DEFAULTDEPTID", OleDbType.Integer),
					new OleDbParameter("@p_HOLIDAY", OleDbType.SmallInt),
					new OleDbParameter("@p_MINZU", OleDbType.VarChar,8),					
					Data.Model.AccCommon.IsECardTong == 1? new OleDbParameter("@p_MVerifyPass", OleDbType.VarChar,20):new  OleDbParameter("@p_PASSWORD", OleDbType.VarChar,20),					
					new OleDbParameter("@p_PHOTO", OleDbType.Binary),
					new OleDbParameter("@p_CardNo",OleDbType.VarChar,20),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_lastname", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccGroup", OleDbType.Integer,4),
					new OleDbParameter("@p_TimeZones", OleDbType.VarChar,50),
					new OleDbParameter("@p_identitycard", OleDbType.VarChar,50),
					new OleDbParameter("@p_Education", OleDbType.VarChar,50),
					new OleDbParameter("@p_morecard_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acc_startdate", OleDbType.Date),
					new OleDbParameter("@p_acc_enddate", OleDbType.Date),
					new OleDbParameter("@p_birthplace", OleDbType.VarChar,50),
					new OleDbParameter("@p_Political", OleDbType.VarChar,50),
					new OleDbParameter("@p_contry", OleDbType.VarChar,50),
					 new OleDbParameter("@p_hiretype", OleDbType.Integer,4),
					new OleDbParameter("@p_email", OleDbType.VarChar,50),
					new OleDbParameter("@p_homeaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_emptype", OleDbType.Integer,4),
					new OleDbParameter("@p_privilege", OleDbType.Integer,4),
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)};
            // Values from the model are bound as they are. Unlike Add, empty text is not replaced
            // with "" and an empty SSN is not turned into "0".
            parameters[0].Value = model.BadgeNumber;
            parameters[1].Value = model.SSN;
            parameters[2].Value = model.Name;
            parameters[3].Value = model.Gender;
            parameters[4].Value = model.Title;
            parameters[5].Value = model.Pager;
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            parameters[8].Value = model.Street;
            parameters[9].Value = model.City;
            parameters[10].Value = model.State;
            parameters[11].Value = model.Zip;
            parameters[12].Value = model.OPhone;
            parameters[13].Value = model.FPhone;
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            parameters[16].Value = model.MinZu;
            // A null password becomes an empty string in whichever column the flag selected.
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                parameters[17].Value = model.MVerifyPass??"";
            }
            else
            {
                parameters[17].Value = model.PassWord??"";
            }
            // Same photo rule as Add: the bytes are stored only when IsPicture accepts them, and
            // DBNull is stored otherwise.
            if (model.Photo == null)
            {
                parameters[18].Value = DBNull.Value;
            }
            else
            {
                if (!IsPicture(model))
                {
                    parameters[18].Value = DBNull.Value;
                }
                else
                {
                    parameters[18].Value = model.Photo;
                }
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
            // Same privilege mapping as Add: 14 is stored as 3.
            if (model.Privilege == 14)
            {
                parameters[36].Value = 3;
            }
            else
            {
                parameters[36].Value = model.Privilege;
            }
            parameters[37].Value = model.UserId;

            // Returns true only when the UPDATE changed at least one row, meaning model.UserId
            // matched an existing user.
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
        /// Updates each listed user through an ADODB recordset opened on that user's row. The
        /// result is true when at least one row was saved, and false when the list is empty, no id
        /// matched, or any step threw.
        /// </summary>
        public bool Update(List<UserInfo> list)
        {
            int count = 0;
            // A null or empty list returns false without opening a connection.
            if (list == null || list.Count <= 0)
            {
                return false;
            }

            string strConnection = DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            try
            {
                conn.Open(strConnection, "", "", 0);
                object m_Nothing = Missing.Value;
                // The id is formatted into the query text. For example, UserId 42 gives "Select *
                // from UserInfo where userid=42".
                string provSQL = "Select * from UserInfo where userid={0}";
                foreach (UserInfo model in list)
                {
                    // The one Recordset object is reused for every model, so it must be closed
                    // before it can be opened again on the next id.
                    if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    {
                        rs.Close();
                    }
                    // The last argument, 1, is ADODB's adCmdText, so the first argument is read as
                    // SQL. A keyset cursor with optimistic locking lets the fetched row be
                    // changed.
                    rs.Open(string.Format(provSQL, model.UserId), conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 1);
                    // When BOF and EOF are both true, the query found no row for this id. That
                    // model is skipped and not counted.
                    if (rs.BOF && rs.EOF)
                    {
                        continue;
                    }
                    else
                    {
                       // Puts the cursor on the single fetched row before its fields are assigned.
                       rs.MoveFirst();
                        
                        rs.Fields["Badgenumber"].Value = model.BadgeNumber;
                        // From here on, the field rules match the list version of Add, including
                        // Name being passed through as given.
                        if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                        {
                            rs.Fields["SSN"].Value = "0";
                        }
                        else
                        {
                            rs.Fields["SSN"].Value = model.SSN;
                        }
                        if (model.Name == null || string.IsNullOrEmpty(model.Name))
                        {
                            rs.Fields["Name"].Value = model.Name;
                        }
                        else
                        {
                            rs.Fields["Name"].Value = model.Name;
                        }
                        if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                        {
                            rs.Fields["Gender"].Value = "";
                        }
                        else
                        {
                            rs.Fields["Gender"].Value = model.Gender;
                        }
                        if (model.Title == null || string.IsNullOrEmpty(model.Title))
                        {
                            rs.Fields["TITLE"].Value = "";
                        }
                        else
                        {
                            rs.Fields["TITLE"].Value = model.Title;
                        }
                        if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                        {
                            rs.Fields["PAGER"].Value = "";
                        }
                        else
                        {
                            rs.Fields["PAGER"].Value = model.Pager;
                        }
                        rs.Fields["BIRTHDAY"].Value = model.Birthday;
                        rs.Fields["HIREDDAY"].Value = model.HiredDay;
                        if (model.Street == null || string.IsNullOrEmpty(model.Street))
                        {
                            rs.Fields["street"].Value = "";
                        }
                        else
                        {
                            rs.Fields["street"].Value = model.Street;
                        }
                        if (model.City == null || string.IsNullOrEmpty(model.City))
                        {
                            rs.Fields["CITY"].Value = "";
                        }
                        else
                        {
                            rs.Fields["CITY"].Value = model.City;
                        }
                        if (model.State == null || string.IsNullOrEmpty(model.State))
                        {
                            rs.Fields["STATE"].Value = "";
                        }
                        else
                        {
                            rs.Fields["STATE"].Value = model.State;
                        }
                        if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                        {
                            rs.Fields["ZIP"].Value = "";
                        }
                        else
                        {
                            rs.Fields["ZIP"].Value = model.Zip;
                        }
                        if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                        {
                            rs.Fields["OPHONE"].Value = "";
                        }
                        else
                        {
                            rs.Fields["OPHONE"].Value = model.OPhone;
                        }
                        if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                        {
                            rs.Fields["FPHONE"].Value = "";
                        }
                        else
                        {
                            rs.Fields["FPHONE"].Value = model.FPhone;
                        }
                        rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                        rs.Fields["HOLIDAY"].Value = model.HoliDay;
                        if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                        {
                            rs.Fields["MINZU"].Value = "";
                        }
                        else
                        {
                            rs.Fields["MINZU"].Value = model.MinZu;
                        }
                        if (Data.Model.AccCommon.IsECardTong == 1)
                        {
                            rs.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                        }
                        else
                        {
                            rs.Fields["PASSWORD"].Value = model.PassWord ?? "";
                        }
                        if (model.Photo == null)
                        {
                            rs.Fields["PHOTO"].Value = DBNull.Value;
                        }
                        else
                        {
                            if (!IsPicture(model))
                            {
                                rs.Fields["PHOTO"].Value = DBNull.Value;
                            }
                            else
                            {
                                rs.Fields["PHOTO"].Value = model.Photo;
                            }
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
                        {
                            rs.Fields["privilege"].Value = 3;
                        }
                        else
                        {
                            rs.Fields["privilege"].Value = model.Privilege;
                        }
                        // Saves the row, counts it, and closes the recordset, so the check at the
                        // top of the next pass finds it already closed.
                        rs.Update(m_Nothing, m_Nothing);
                        count++;
                        rs.Close();
                    }
                }
                // Closes whatever is still open after the loop ends.
                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    rs.Close();
                }
                if ((conn != null) && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                // On any exception, the recordset and connection are closed and false is returned.
                // Rows saved earlier in the loop stay saved.
                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    rs.Close();
                }
                if ((conn != null) && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    conn.Close();
                }
                string mi = e.Message;
                return false;
            }
            // True when at least one listed user was found and saved.
            if (count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Both arguments go into the SQL as raw text. For example, "status=1" with
        /// "DEFAULTDEPTID=2" gives "update userinfo set status=1  where DEFAULTDEPTID=2". An empty
        /// or null filter updates every row. Returns ExecuteSql's result.
        /// </summary>
        public int UpdateFields(string FieldValues, string filter)
        {
            int rows;
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("update userinfo set {0} {1}", FieldValues, string.IsNullOrEmpty( filter)?"":" where "+filter);
            rows = DbHelperOleDb.ExecuteSql(sql.ToString());
            return rows;
        }
        /// <summary>
        /// Clears morecard_group_id to 0 for the users of the given group.
        /// </summary>
        public void DeleteGroupID(int groupId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update USERINFO set morecard_group_id=0 where  morecard_group_id=" + groupId);
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// With no WHERE clause, this resets morecard_group_id to 0 on every row of USERINFO.
        /// </summary>
        public void DeleteGroupID()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update USERINFO set morecard_group_id=0 ");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int USERID)
        {

            // Deletes the user row through a bound Integer parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID=@p_USERID");
            OleDbParameter[] parameters = {					
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
            parameters[0].Value = USERID;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // The related rows are cleared only when a USERINFO row was actually removed. Each
            // table is cleared by its own ExecuteSql call, in the order shown, and their results
            // are not checked.
            if (rows > 0)
            {
                DbHelperOleDb.ExecuteSql("delete from personnel_issuecard where UserID_id=" + USERID + " ");
                DbHelperOleDb.ExecuteSql("delete from acc_firstopen_emp where employee_id =" + USERID + "" + "");
                DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where employee_id=" + USERID + "" + "");
                DbHelperOleDb.ExecuteSql("delete from TEMPLATE where USERID=" + USERID + "" + "");
                DbHelperOleDb.ExecuteSql("delete from FingerVein where USERID=" + USERID + "" + "");
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DeleteList(string USERIDlist)
        {

            // USERIDlist is put into the IN clause as text and should be comma-separated numeric
            // ids, such as "3,7,9".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID in (" + USERIDlist + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

            // Unlike Delete, the related tables are cleared whether or not any user row was
            // removed.
            DbHelperOleDb.ExecuteSql("delete from acc_levelset_emp where employee_id in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from TEMPLATE where USERID in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from personnel_issuecard where UserID_id in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from acc_firstopen_emp where employee_id in (" + USERIDlist + ") ");
            DbHelperOleDb.ExecuteSql("delete from FingerVein where UserID in (" + USERIDlist + ") ");
            // The result reflects only the USERINFO delete: true if it removed at least one row.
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
        /// 数据行转换成类
        /// </summary>
        public UserInfo DataConvert(DataRow dr)
        {
            // Copies one DataRow into a new UserInfo. A column is read only when its string form
            // is non-empty, and DBNull prints as "", so null columns leave the model's defaults.
            // Every column named here must exist in the row, except DEPTNAME, or the DataRow
            // indexer throws.
            UserInfo model = new UserInfo();
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.UserId = int.Parse(dr["USERID"].ToString());
            }
            if (dr["Badgenumber"] != null && dr["Badgenumber"].ToString() != "")
            {
                // Line breaks are removed from Badgenumber, Name, PASSWORD and CardNo. For
                // example, "1001\r\n" becomes "1001".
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
                // Gender is upper-cased and trimmed. For example, " m " becomes "M".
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
                // Dates are converted through their string form and parsed back with
                // DateTime.Parse, which uses the current culture.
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
                // HOLIDAY is parsed as a short, matching the SmallInt parameter used when writing.
                model.HoliDay = short.Parse(dr["HOLIDAY"].ToString());
            }
            if (dr["MINZU"] != null && dr["MINZU"].ToString() != "")
            {
                model.MinZu = dr["MINZU"].ToString();
            }
            // PASSWORD is always read, so that column must be present even when the flag is 1.
            // MVerifyPass is read only when the flag is 1.
            if (dr["PASSWORD"] != null && dr["PASSWORD"].ToString() != "")
            {
                model.PassWord = dr["PASSWORD"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (Data.Model.AccCommon.IsECardTong == 1)
            {
                if (dr["MVerifyPass"] != null && dr["MVerifyPass"].ToString() != "")
                {
                    model.MVerifyPass =dr["MVerifyPass"].ToString();
                }
            }
            if (dr["PHOTO"] != null && dr["PHOTO"].ToString() != "")
            {
                // The PHOTO value is cast directly to byte[]. GetList and GetList_ByPage add an
                // empty PHOTO column when they leave the photo out, and that null value is skipped
                // by the string check.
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
                // Reverses the write-side mapping: a stored 3 becomes 14, and any other value is
                // kept. A model saved with privilege 3 therefore also reads back as 14.
                if (int.Parse(dr["privilege"].ToString()) == 3)
                {
                    model.Privilege = 14;
                }
                else
                {
                    model.Privilege = int.Parse(dr["privilege"].ToString());
                }
            }
            // DEPTNAME exists only in rows from the department join, as in GetList. For GetModel's
            // plain select, the indexer throws, the empty catch swallows it, and DeptName stays
            // unset.
            try
            {
                if (dr["DEPTNAME"] != null && dr["DEPTNAME"].ToString() != "")
                {
                    model.DeptName = dr["DEPTNAME"].ToString();
                }

            }
            catch { }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public UserInfo GetModel(int USERID)
        {

            // The integer id is formatted into the SQL. The first matching row is converted with
            // DataConvert, and null is returned when the query gives no DataSet, no table or no
            // row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" * ");
            strSql.Append(" from USERINFO ");
            strSql.Append(" where USERID=" + USERID + "");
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
        public DataSet GetList(string strWhere, bool WithPhoto = false)
        {
            // With WithPhoto set to true, every USERINFO column is selected, PHOTO included.
            string colums = "USERINFO.*";
            if (!WithPhoto)
            {
                // "where 1=0" returns no rows but does return the column schema. PHOTO is removed
                // from it, and each remaining name is bracketed and qualified, giving for example
                // "USERINFO.[USERID],USERINFO.[Badgenumber]". The last comma is then cut off.
                DataSet columsds = DbHelperOleDb.Query("select * from userinfo where 1=0");
                if (columsds != null && columsds.Tables.Count > 0)
                {
                    colums = "";
                    DataTable  columnsDTable = columsds.Tables[0];
                    columnsDTable.Columns.Remove("PHOTO");
                    for (int i = 0; i < columnsDTable.Columns.Count; i++)
                    {
                        colums += "USERINFO." + "[" + columnsDTable.Columns[i].ColumnName + "],";
                    }
                    colums = colums.Substring(0, colums.Length - 1);
                }
            }

            StringBuilder strSql = new StringBuilder();
            // The inner select joins departments for DEPTNAME and code, and is aliased AA. The
            // outer select nests its two further left joins in parentheses, as Jet/Access SQL
            // requires when a query has more than one join.
            strSql.AppendFormat(" SELECT B.ACOUNT,C.ACOUNTFV, AA.* FROM ((select {0},departments.DEPTNAME,departments.code ",colums);
            strSql.Append(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            // strWhere must not be null, since Trim is called on it. Because it is applied inside
            // AA, it may refer to both USERINFO and departments columns.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // ACOUNT is the number of template rows per USERID, and ACOUNTFV is the number of
            // FingerVein rows. Users with no such rows get null counts because of the left joins.
            strSql.Append(" ) AS  AA  LEFT join (SELECT USERID,COUNT(*) AS ACOUNT FROM template GROUP BY USERID ) AS b on b.USERID = AA.USERID) ");
            strSql.Append("LEFT join (Select UserID,COUNT(FingerID) AS ACOUNTFV from FingerVein group by USERID) AS c on c.USERID = AA.USERID");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // When the photo was left out, an empty PHOTO column of type byte[] is added. Callers
            // such as DataConvert, which index dr["PHOTO"], then find the column and see null.
            if (!WithPhoto)
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable table = ds.Tables[0];
                    if (!table.Columns.Contains("PHOTO"))
                    {
                        table.Columns.Add("PHOTO", typeof(byte[]));
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere,bool WithPhoto=false)
        {
            // Returns one page of users ordered by the numeric value of Badgenumber, with the same
            // photo handling as GetList. pageSize must be non-zero, because it is used as a
            // divisor.
            string colums = "USERINFO.*";
            StringBuilder strSql = new StringBuilder();
            if (!WithPhoto)
            {
                DataSet columsds = DbHelperOleDb.Query("select * from userinfo where 1=0");
                if (columsds != null && columsds.Tables.Count > 0)
                {
                    colums = "";
                    DataTable  columnsDTable = columsds.Tables[0];
                    columnsDTable.Columns.Remove("PHOTO");
                    for (int i = 0; i < columnsDTable.Columns.Count; i++)
                    {
                        colums += "USERINFO." + "[" + columnsDTable.Columns[i].ColumnName + "],";
                    }
                    colums = colums.Substring(0, colums.Length - 1);
                }
            }
            // Counts matching rows only up to currentPage*pageSize. For example, with pageSize 10,
            // page 3 and 25 matches, the count is min(25, 30) = 25.
            int recordsCount = GetRecordsCount(strWhere, currentPage * pageSize);
            int lastPageItemsCount = recordsCount / pageSize;

            // Recomputes currentPage as the count divided by pageSize, rounded up. With 25 the
            // page becomes 3, and with 30 it becomes 3. A page past the end is therefore pulled
            // back to the last page, and a zero count gives page 0, which is raised to 1.
            currentPage = recordsCount % pageSize == 0 ? (lastPageItemsCount) : (lastPageItemsCount + 1);
            if (!(currentPage > 0))
                currentPage = 1;

            // lastPageItemsCount becomes the size of the page to return. With a count of 25, the
            // remainder 5 is used. With a count of 30, or on page 1 with at least pageSize rows,
            // it is pageSize. On page 1 with fewer rows, such as 4, it is that remainder.
            if (currentPage >1)
            {
                if (recordsCount % pageSize == 0)
                    lastPageItemsCount = pageSize;
                else
                    lastPageItemsCount = recordsCount % pageSize;
            }
            else
            {
                if (recordsCount % pageSize != 0 && lastPageItemsCount == 0)
                    lastPageItemsCount = recordsCount % pageSize;
                else
                    lastPageItemsCount = pageSize;
            }
            strSql = new StringBuilder();
            strSql.AppendFormat(" SELECT * FROM (");
            // Nested TOP queries: the inner query takes the first pageSize*currentPage rows, the
            // middle query keeps the last lastPageItemsCount of them by taking the top rows in
            // descending order, and the outer query restores ascending order.
            strSql.AppendFormat(" SELECT TOP {0} * FROM (", lastPageItemsCount);
            if (!(currentPage > 1))
                currentPage = 1;
            strSql.AppendFormat(" SELECT TOP {0} {1},departments.DEPTNAME,departments.code ", (pageSize * currentPage), colums);
            strSql.AppendFormat(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            if (!string.IsNullOrWhiteSpace(strWhere))
                strSql.Append(" where " + strWhere);
            strSql.AppendFormat(" ORDER BY val(Badgenumber) ");
            // For a partial page, the inner order is descending as well. With 25 rows and TOP 30,
            // all 25 rows come back, and the middle TOP 5 in descending order keeps rows 21 to 25.
            if (lastPageItemsCount != pageSize)
                strSql.AppendFormat(" DESC ");
            strSql.AppendFormat(" ) AS TT ORDER BY val(TT.Badgenumber) DESC) ");
            // Final ascending sort, so the returned page reads in badge-number order whichever way
            // the inner query was sorted.
            strSql.AppendFormat(" ORDER BY val(Badgenumber)");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // As in GetList, an empty PHOTO column is added when the photo was left out, so
            // callers see the same columns either way.
            if (!WithPhoto)
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable table = ds.Tables[0];
                    if (!table.Columns.Contains("PHOTO"))
                    {
                        table.Columns.Add("PHOTO", typeof(byte[]));
                    }
                }
            }
            return ds;
        }
        /// <summary>
        /// 通过badgenumber获取key为badgenumber value为userID 的dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere)
        {

            // Builds a map from badge number to user id. When two rows share a badge number, the
            // first one read wins and later ones are skipped. A non-empty sqlWhere is appended
            // after "Where" as raw text.
            string sql = "Select BADGENUMBER,USERID From UserInfo " + (string.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere);
            DataTable table = Data.DBUtility.DbHelperOleDb.Query(sql).Tables[0];
            Dictionary<string, int> result = new Dictionary<string, int>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (!result.ContainsKey(table.Rows[i]["BADGENUMBER"].ToString()))
                {
                    result.Add(table.Rows[i]["BADGENUMBER"].ToString(), int.Parse(table.Rows[i]["USERID"].ToString()));
                }
            }
            return result;
        }
        /// <summary>
        /// 通过userID 获取key为userID value为badgenumber 的dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere)
        {

            // The reverse map, from user id to badge number, again keeping the first row read for
            // each id. Each USERID is parsed with int.Parse.
            string sql = "Select BADGENUMBER,USERID From UserInfo " + (string.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere);
            DataTable table = Data.DBUtility.DbHelperOleDb.Query(sql).Tables[0];
            Dictionary<int, string> result = new Dictionary<int, string>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (!result.ContainsKey(int.Parse(table.Rows[i]["USERID"].ToString())))
                {
                    result.Add(int.Parse(table.Rows[i]["USERID"].ToString()), table.Rows[i]["BADGENUMBER"].ToString());
                }
            }
            return result;
        }
        /// <summary>
        /// 初始化员工表
        /// </summary>
        public void InitTable()
        {

            // Deletes every row of USERINFO. The related tables that Delete clears are not touched
            // here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from USERINFO");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordsCount(string filter)
        {

            // Counts users across the department join, so the filter may use departments columns.
            // A call with a single argument binds to this overload, because C# prefers the
            // candidate that needs no default argument.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(" where " + filter);
            }
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int countNum;
                    // Any count that cannot be parsed, and any exception while reading it, gives
                    // 0.
                    bool is_result = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out countNum);
                    if (is_result)
                    {
                        return countNum;
                    }
                    else
                        return 0;
                }
                catch
                { }
            }
            return 0;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordsCount(string filter, int topNum = 0)
        {

            // A topNum of 0 counts every matching row. A positive topNum counts at most that many.
            // For example, topNum 30 over 25 matches gives 25, and over 100 matches gives 30.
            // GetList_ByPage relies on this cap.
            StringBuilder strSql = new StringBuilder();
            if (topNum == 0)
            {
                strSql.Append("select count(USERID) as CountNum from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid");
                if (!string.IsNullOrEmpty(filter))
                    strSql.Append(" where " + filter);
            }
            else
            {
                // The limited count wraps the filtered join in a subquery with "select top N". The
                // filter is placed inside it, before the closing parenthesis.
                strSql.Append(string.Format("select count(USERID) as CountNum from (select top {0} * from USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ", topNum));
                if (!string.IsNullOrEmpty(filter))
                    strSql.Append(" where " + filter);
                strSql.Append(" ) ");
            }
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    int countNum;
                    // Parsing follows the first overload: any value that cannot be parsed, or any
                    // exception, gives 0.
                    bool is_result = int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out countNum);
                    if (is_result)
                    {
                        return countNum;
                    }
                    else
                        return 0;
                }
                catch
                { }
            }
            return 0;
        }
    }
}
