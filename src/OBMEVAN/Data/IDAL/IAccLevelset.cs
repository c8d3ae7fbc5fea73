using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccLevelset
    {
        int GetMaxId();
        bool Exists(int id);
        int Search(string strdata);
        bool Exists(string name);
        int Add(AccLevelset model);
        bool Update(AccLevelset model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        bool DeleteByTimeID(int id);
        AccLevelset DataConvert(DataRow dr);
        AccLevelset GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
