/*
 * Declares the members a data plug-in must implement for BioTemplate records, with single and list
 * forms of add, update and delete, record counts, field selection and count maps built from a
 * template type and version.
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
    public interface IBioTemplate
    {
        int Add(BioTemplate model);
        int Add(List<BioTemplate> list);
        bool Update(BioTemplate model);
        /// <summary>
        /// The list forms of Add, Update and the delete methods return an int, while the
        /// single-model Update and Delete return a bool.
        /// </summary>
        int Update(List<BioTemplate> list);
        bool Delete(int ID);
        int DeleteList(List<int> list);
        int DeleteUserIDList(List<int> list);
        int DeletePinList(List<string> list);
        int InitTable();
        int GetMaxId();
        bool Exists(int ID);
        /// <summary>
        /// This Exists overload takes six values, including an ID, so a caller must supply every
        /// one of them for each check.
        /// </summary>
        bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID);
        BioTemplate GetModel(int ID);
        BioTemplate DataRowToModel(DataRow row);
        DataSet GetList(string strWhere);
        DataTable GetFields(string Fields, string strWhere);
        /// <summary>
        /// Both count maps take the same BioType and Version inputs but differ in key type: int for
        /// the first, string for the second.
        /// </summary>
        Dictionary<int, int> GetUserId_BioTemplateCountDic(BioTemplateType BioType, string Version);
        Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version);
        /// <summary>
        /// This one-argument GetFields takes a whole statement string instead of separate field and
        /// filter strings.
        /// </summary>
        DataTable GetFields(string SqlStatements);
        int GetRecordCount(string strWhere);
    }
}
