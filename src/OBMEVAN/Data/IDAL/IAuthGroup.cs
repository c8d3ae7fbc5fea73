using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAuthGroup
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AuthGroup model);
        bool Update(AuthGroup model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AuthGroup DataConvert(DataRow dr);
        AuthGroup GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
