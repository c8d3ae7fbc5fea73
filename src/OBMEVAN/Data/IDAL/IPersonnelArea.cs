using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IPersonnelArea
    {
        int GetMaxId();
        bool Exists(int id);
        bool ExistsAreaID(string areaID);
        bool ExistsAreaName(string areaName);
        int Add(PersonnelArea model);
        bool Update(PersonnelArea model);
        bool DeleteByAreaId(string areaid);
        bool Delete(int id);
        bool DeleteList(string idlist);
        PersonnelArea DataConvert(DataRow dr);
        PersonnelArea GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
