using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccWiegandfmt
    {
        int GetMaxId();
        bool Exists(int id);
        bool Exists(string wiegand_name);
        int Add(AccWiegandfmt model);
        bool Update(AccWiegandfmt model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccWiegandfmt DataConvert(DataRow dr);
        AccWiegandfmt GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
