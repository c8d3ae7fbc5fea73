/*
 * Declares the members a data plug-in must implement for DevCmds records, covering single and list
 * adds and updates, status updates, deletes by several string arguments, counts and paged listing.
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
    public interface IDevCmds
    {
        int GetMaxId();
        bool Exists(int id);
        /// <summary>
        /// Add and AddEx return nothing for one model, while the list Add returns an int.
        /// </summary>
        void Add(DevCmds model);
        void AddEx(DevCmds model);
        int Add(List<DevCmds> modelList);
        bool Update(DevCmds model);
        bool UpdateEx(DevCmds model);
        bool Update(List<DevCmds> lstModel);
        int UpdateStatus(int status, string strWhere);
        bool Delete(int id);
        bool DeleteList(string idlist);
        int DeleteDateTime(string where);
        int DeleteByMachineId(string idList);
        DevCmds DataConvert(DataRow dr);
        DevCmds GetModel(int id);
        DataSet GetList(string strWhere);
        void InitTable();
        void Clear();
        /// <summary>
        /// The two counting members differ in return type: GetCount returns a long, while
        /// GetRecordsCount returns an int.
        /// </summary>
        long GetCount(string strWhere);
        /// <summary>
        /// Paged listing takes a page size, a current page number and a filter string.
        /// </summary>
        DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere);
        int GetRecordsCount(string filter);
    }
}
