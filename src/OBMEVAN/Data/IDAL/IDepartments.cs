using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IDepartments
    {
        int GetMaxId();
        bool Exists(int DEPTID);
        bool ExistsDeptName(string name);
        bool ExistsCode(string code);
        int Add(Departments model);
        bool Update(Departments model);
        bool Delete(int DEPTID);
        bool DeleteList(string DEPTIDlist);
        Departments DataConvert(DataRow dr);
        Departments GetModel(int DEPTID);
        DataSet GetList(string strWhere);
        string GetDptCode(int DEPTID);
        void InitTable();
    }
}
