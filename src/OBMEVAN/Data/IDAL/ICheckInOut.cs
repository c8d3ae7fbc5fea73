using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface ICheckInOut
    {
        int GetMaxId();
        bool Exists(int USERID);
        int Add(CheckInOut model);
        int Add(List<CheckInOut> list, out List<CheckInOut> lstCheckInOut);
        bool Update(CheckInOut model);
        bool Delete(int USERID);
        bool DeleteList(string USERIDlist);
        CheckInOut DataConvert(DataRow dr);
        CheckInOut GetModel(int USERID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
