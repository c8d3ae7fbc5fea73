/*
 * Declares the members a data plug-in must implement for AccLevelsetEmp records: id lookups,
 * single and list adds, updates, deletes, DataRow conversion, DataSet queries and table setup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccLevelsetEmp
    {
        int GetMaxId();
        bool Exists(int id);
        /// <summary>
        /// The two list overloads differ in result: Add returns nothing, while
        /// AccLevelsetEmp_Addnew returns a bool, so only the latter gives a caller a result to
        /// check.
        /// </summary>
        void Add(List<AccLevelsetEmp> list);
        bool AccLevelsetEmp_Addnew(List<AccLevelsetEmp> list);
        int AddEx(AccLevelsetEmp model);
        int Add(AccLevelsetEmp model);
        bool Update(AccLevelsetEmp model);
        bool DeleteEmployee(int id);
        bool DeleteByAcclevelsetID(int id);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccLevelsetEmp DataConvert(DataRow dr);
        AccLevelsetEmp GetModel(int id);
        DataSet GetList(string strWhere);
        DataSet GetEmpidList(string strWhere);
        void InitTable();
        void IsConnectDb(bool isConnect);
        /// <summary>
        /// The result maps each int key to its own list of int values.
        /// </summary>
        Dictionary<int, List<int>> GetUserLevelsetIdDic();
    }
}
