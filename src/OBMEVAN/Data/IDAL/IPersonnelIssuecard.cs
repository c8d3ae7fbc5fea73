using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IPersonnelIssuecard
    {
        int GetMaxId();
        bool ExistsCard(string cardNO);
        int Search(int userID);
        bool Exists(int id);
        int Add(PersonnelIssuecard model);
        int Add(List<PersonnelIssuecard> mList);
        int AddEx(List<PersonnelIssuecard> mList);
        bool Update(PersonnelIssuecard model);
        bool DeleteByUserId(int userID);
        bool Delete(int id);
        bool DeleteList(string idlist);
        bool DeleteListByUserIDs(string idlist);
        PersonnelIssuecard DataConvert(DataRow dr);
        PersonnelIssuecard GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
