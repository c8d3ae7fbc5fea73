using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAttParam
    {
        bool Exists(string PARANAME);
        void Add(AttParam model);
        bool Update(AttParam model);
        bool Delete(string PARANAME);
        bool DeleteList(string PARANAMElist);
        AttParam DataConvert(DataRow dr);
        AttParam GetModel(string PARANAME);
        DataSet GetList(string strWhere);
    }
}
