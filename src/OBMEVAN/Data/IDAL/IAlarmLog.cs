using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAlarmLog
    {
        int GetMaxId();
        bool Exists(int ID);
        int Add(AlarmLog model);
        bool Update(AlarmLog model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        AlarmLog DataConvert(DataRow dr);
        AlarmLog GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
