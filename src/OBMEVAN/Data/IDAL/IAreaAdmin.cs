using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAreaAdmin
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AreaAdmin model);
        bool Update(AreaAdmin model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AreaAdmin DataConvert(DataRow dr);
        AreaAdmin GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
