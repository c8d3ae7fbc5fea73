/*
 * Declares how Template rows are stored and read, keyed by an int TEMPLATEID. Templates can be
 * added, updated and deleted one at a time or as a list, and rows are queried with caller-written
 * filter strings. DataConvert builds one model from a DataRow, and GetModel and GetList return
 * models by id or by filter.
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
    public interface ITemplate
    {
        int GetMaxId();
        bool Exists(int TEMPLATEID);
        void Add(List<Template> list);
        int Add(Template model);
        bool Update(Template model);
        void Update(List<Template> list);
        /// <summary>
        /// The same list update, with an added FpVersion argument that the other overload lacks.
        /// </summary>
        void Update(List<Template> list, int FpVersion);
        bool Delete(int TEMPLATEID);
        /// <summary>
        /// Unlike Delete, the ids arrive as one string, and the bool reports the outcome for the
        /// whole batch.
        /// </summary>
        bool DeleteList(string TEMPLATEIDlist);
        Template DataConvert(DataRow dr);
        Template GetModel(int TEMPLATEID);
        DataSet GetList(string strWhere);
        /// <summary>
        /// Returns an int-to-int map; Filter is a condition string that limits which rows are
        /// counted.
        /// </summary>
        Dictionary<int, int> GetUserId_TemplateCountDic(string Filter);
        DataTable GetFields(string Fields, string strWhere);
        void InitTable();
        bool Update_StateMigrationFlag(int TEMPLATEID);
        bool UpdateList_StateMigrationFlag(List<int> lists);
    }
}
