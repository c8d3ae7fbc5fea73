using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccMorecardGroup
    {
        int GetMaxId();
        bool Exists(string id);
        int Add(AccMorecardGroup model);
        bool Update(AccMorecardGroup model);
        bool Delete(string id);
        bool DeleteByCmbID(int cmbid);
        bool DeleteByGroupID(int groupid);
        bool DeleteByGroupAndcmbID(int cmbid, int groupid);
        bool DeleteEx(string strwhere);
        bool DeleteList(string idlist);
        AccMorecardGroup DataConvert(DataRow dr);
        AccMorecardGroup GetModel(string id);
        DataSet GetList(string strWhere);
        void InitTable();
        DataTable GetFields(string Fields, string strWhere);
    }
}
