using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccLinkAgeIo
    {
        int GetMaxId();
        bool Exists(int id);
        bool Exists(string name);
        int Add(AccLinkAgeIo model);
        bool Update(AccLinkAgeIo model);
        bool DeleteByDevID(int id);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccLinkAgeIo DataConvert(DataRow dr);
        AccLinkAgeIo GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
