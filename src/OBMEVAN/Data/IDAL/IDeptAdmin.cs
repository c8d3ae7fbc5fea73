using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IDeptAdmin
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(DeptAdmin model);
        bool Update(DeptAdmin model);
        bool Delete(int id);
        bool DeleteByUserID(int id);
        bool DeleteByDeptID(int id);
        bool DeleteList(string idlist);
        DeptAdmin DataConvert(DataRow dr);
        DeptAdmin GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
