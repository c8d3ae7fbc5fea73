using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IFingerVein
    {
        int GetMaxId();
        bool Exists(int FVID);
        int Add(FingerVein model);
        void Add(List<FingerVein> list);
        void Update(List<FingerVein> list);
        bool Update(FingerVein model);
        bool Delete(int FVID);
        bool DeleteList(string FVIDlist);
        FingerVein DataConvert(DataRow dr);
        FingerVein GetModel(int FVID);
        DataSet GetList(string strWhere);
        Dictionary<int, int> GetUserId_FingerVeinCountDic();
        DataTable GetFields(string Fields, string strWhere);
        void InitTable();
        int DeleteBy(string where);
        bool Update_StateMigrationFlag(int FVID);
        bool UpdateList_StateMigrationFlag(List<int> lists);
    }
}
