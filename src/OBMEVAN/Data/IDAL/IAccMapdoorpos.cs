using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccMapdoorpos
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AccMapdoorpos model);
        bool Update(AccMapdoorpos model);
        bool Delete(int id);
        bool DeleteByDoorID(int id);
        bool DeleteByMapID(int id);
        bool DeleteList(string idlist);
        AccMapdoorpos DataConvert(DataRow dr);
        AccMapdoorpos GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
