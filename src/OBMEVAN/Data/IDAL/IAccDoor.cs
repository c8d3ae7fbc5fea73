using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccDoor
    {
        int GetMaxId();
        bool Exists(int id);
        bool Exists(string name);
        int Add(AccDoor model);
        bool Update(AccDoor model);
        bool Delete(int id);
        bool DeleteList(string idlist);
        AccDoor DataConvert(DataRow dr);
        AccDoor GetModel(int id);
        DataSet GetList(string strWhere);
        int GetListCount(string strWhere);
        DataSet GetListCount(string strWhere, bool isConect);
        void IsConnectDb(bool isConnect);
        void InitTable();
        int Count();
    }
}
