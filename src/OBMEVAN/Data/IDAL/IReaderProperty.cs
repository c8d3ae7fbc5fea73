using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IReaderProperty
    {
        bool Delete(int id);
        void InitTable();
        int Add(ReaderProperty model);
        bool Update(ReaderProperty model);
        int GetMaxId();
        DataSet GetList(string strWhere);
    }
}
