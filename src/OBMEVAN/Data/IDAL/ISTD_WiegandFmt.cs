using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface ISTD_WiegandFmt
    {
        int GetMaxId();
        bool Exists(int id);
        bool ExistsDoorId(int DoorId);
        int Add(STD_WiegandFmt model);
        bool Update(STD_WiegandFmt model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        STD_WiegandFmt DataConvert(DataRow dr);
        STD_WiegandFmt GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
