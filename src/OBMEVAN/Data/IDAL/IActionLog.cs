using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IActionLog
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(ActionLog model);
        bool Update(ActionLog model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        int DeleteDateTime(string dateTime);
        ActionLog DataConvert(DataRow dr);
        ActionLog GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
