using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface ICustomReport
    {
        int GetMaxId();
        bool Exists(int Id);
        int Add(CustomReport model);
        int Add(List<CustomReport> lstModel);
        bool Update(CustomReport model);
        bool Delete(int Id);
        bool DeleteList(string Idlist);
        CustomReport DataConvert(DataRow dr);
        CustomReport GetModel(int Id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
