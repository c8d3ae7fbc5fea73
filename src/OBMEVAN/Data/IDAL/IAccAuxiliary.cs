using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccAuxiliary
    {
        int GetMaxId();
        bool Exists(int ID);
        int Add(AccAuxiliary model);
        int Add(List<AccAuxiliary> lstModel);
        bool Update(AccAuxiliary model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        bool DeleteByMachineIdList(string strIDs);
        AccAuxiliary DataConvert(DataRow dr);
        AccAuxiliary GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
