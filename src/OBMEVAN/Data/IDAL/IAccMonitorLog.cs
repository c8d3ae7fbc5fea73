using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccMonitorLog
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(List<AccMonitorLog> list);
        int Add(AccMonitorLog model);
        bool Update(AccMonitorLog model);
        bool Delete(int id);
        bool DeleteAll();
        bool DeleteList(string idlist);
        int Delete(string where);
        AccMonitorLog DataConvert(DataRow dr);
        AccMonitorLog GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
        void InitTableTmp();
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere);
        int GetRecordCount(string where);
    }
}
