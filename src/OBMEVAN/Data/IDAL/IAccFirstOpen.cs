using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccFirstOpen
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AccFirstOpen model);
        bool Update(AccFirstOpen model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        bool DeleteByTimeId(int id);
        bool DeleteByDoorId(int id);
        AccFirstOpen DataConvert(DataRow dr);
        AccFirstOpen GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
