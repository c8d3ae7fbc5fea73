using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccMorecardempGroup
    {
        int GetMaxId();
        int Search(string strdata);
        bool Exists(int id);
        bool Exists(string name);
        int Add(AccMorecardempGroup model);
        bool Update(AccMorecardempGroup model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccMorecardempGroup DataConvert(DataRow dr);
        AccMorecardempGroup GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
