using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface ISystemLog
    {
        int GetMaxId();
        bool Exists(int ID);
        int Add(SystemLog model);
        bool Update(SystemLog model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        SystemLog DataConvert(DataRow dr);
        SystemLog GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
