using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccReader
    {
        int GetMaxId();
        bool Exists(int ID);
        int Add(AccReader model);
        int Add(List<AccReader> lstModel);
        bool Update(AccReader model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        bool DeleteByDoorIdList(string strIDs);
        AccReader DataConvert(DataRow dr);
        AccReader GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
