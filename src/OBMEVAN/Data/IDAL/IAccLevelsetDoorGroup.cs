using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IAccLevelsetDoorGroup
    {
        int GetMaxId();
        bool Exists(int id);
        int Add(AccLevelsetDoorGroup model);
        bool Update(AccLevelsetDoorGroup model);
        bool Delete(int id);
        bool DeleteByAcclevelsetID(int id);
        bool DeleteByDoorID(int id);
        bool DeleteList(string idlist);
        AccLevelsetDoorGroup DataConvert(DataRow dr);
        AccLevelsetDoorGroup GetModel(int id);
        DataSet GetList(string strWhere);
        Dictionary<int, List<int>> GetLevelsetMachineIdDic();
        void InitTable();
        bool AccLevelsetDoorGroup_Addnew(List<AccLevelsetDoorGroup> list);
    }
}
