using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccFirstOpenEmp
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(List<AccFirstOpenEmp> list);
        int Add(AccFirstOpenEmp model);
        bool Update(AccFirstOpenEmp model);
        bool Delete(int id);
        bool DeleteByUserID(int uid);
        bool DeleteByOpenID(int fid);
        bool DeleteByOpenIDAndUserList(int fid, string uidlist);
        bool DeleteByUserAndOpenID(int uid, int fid);
        bool Delete(string strWhere);
        bool DeleteList(string idlist);
        AccFirstOpenEmp DataConvert(DataRow dr);
        AccFirstOpenEmp GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
