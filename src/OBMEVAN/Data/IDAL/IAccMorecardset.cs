using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccMorecardset
    {
        int GetMaxId();
        bool Exists(int id);
        bool Exists(string name);
        int Add(AccMorecardset model);
        bool Update(AccMorecardset model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccMorecardset DataConvert(DataRow dr);
        AccMorecardset GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
