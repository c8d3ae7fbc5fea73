using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccAntiback
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AccAntiback model);
        bool Update(AccAntiback model);
        bool DeleteByDevID(int id);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccAntiback DataConvert(DataRow dr);
        AccAntiback GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
