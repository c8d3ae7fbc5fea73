using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccHolidays
    {
        int GetMaxId();
        int Search(string strdata);
        bool Exists(string name);
        bool Exists(int id);
        int Add(AccHolidays model);
        bool Update(AccHolidays model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccHolidays DataConvert(DataRow dr);
        AccHolidays GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
