/*
 * Declares how UserInfo rows are stored and read, keyed by an int USERID. A user can also be found
 * or checked by badge number, identity card number, card number or department. Group membership is
 * changed for many users at once, with the user ids passed as one string. Reads take
 * caller-written where strings, and the two dictionary methods map badge numbers to ids and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IUserInfo
    {
        int GetMaxId();
        bool Exists(int USERID);
        bool ExistsBadgenumber(string number);
        bool ExistsIdentitycard(string IDnumber);
        bool ExistsCardNo(string cardno);
        int GetUserID(string number);
        bool ExistsDept(int deptID);
        /// <summary>
        /// Unlike ITemplate.Add(List), the batch add returns an int.
        /// </summary>
        int Add(List<UserInfo> list);
        int Add(UserInfo model);
        void AddMutilGroup(int groupid, string userIDlist);
        void DelMutilGroup(int groupid);
        void DelMutilGroup(string userIDlist);
        bool Update(UserInfo model);
        bool Update(List<UserInfo> list);
        /// <summary>
        /// Both FieldValues and filter are raw strings, and the int result is a count chosen by the
        /// implementation.
        /// </summary>
        int UpdateFields(string FieldValues, string filter);
        void DeleteGroupID(int groupId);
        void DeleteGroupID();
        bool Delete(int USERID);
        bool DeleteList(string USERIDlist);
        UserInfo DataConvert(DataRow dr);
        UserInfo GetModel(int USERID);
        DataSet GetList(string strWhere, bool WithPhoto = false);
        /// <summary>
        /// This is the paged form of GetList, selected by pageSize and currentPage. WithPhoto
        /// defaults to false here too, so photos come back only when a caller asks for them.
        /// </summary>
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere, bool WithPhoto = false);
        /// <summary>
        /// This map and the next one hold the same pairs in opposite directions: badge number to
        /// id, and id to badge number.
        /// </summary>
        Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere);
        Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere);
        void InitTable();
        int GetRecordsCount(string filter);
        /// <summary>
        /// Because topNum is optional, C# binds a call with only a filter to the one-parameter
        /// overload above. This overload runs only when topNum is written out.
        /// </summary>
        int GetRecordsCount(string filter, int topNum = 0);
    }
}
