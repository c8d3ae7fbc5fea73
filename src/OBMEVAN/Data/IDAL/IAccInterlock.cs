using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccInterlock
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AccInterlock model);
        bool Update(AccInterlock model);
        bool DeleteByDevID(int id);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccInterlock DataConvert(DataRow dr);
        AccInterlock GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
