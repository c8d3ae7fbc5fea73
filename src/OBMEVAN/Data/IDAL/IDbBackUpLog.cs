using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IDbBackUpLog
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(DbBackUpLog model);
        bool Update(DbBackUpLog model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        DbBackUpLog DataConvert(DataRow dr);
        DbBackUpLog GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
