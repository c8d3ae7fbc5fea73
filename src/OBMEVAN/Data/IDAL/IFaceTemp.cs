/*
 * Declares the members a data plug-in must implement for FaceTemp records: single and list add and
 * update, deletes by id or string arguments, count maps, field selection and flag updates.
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
    public interface IFaceTemp
    {
        int GetMaxId();
        bool Exists(int TEMPLATEID);
        int Add(FaceTemp model);
        /// <summary>
        /// The list Add and list Update return nothing, unlike the single-model forms, which return
        /// an int and a bool.
        /// </summary>
        void Add(List<FaceTemp> list);
        bool Update(FaceTemp model);
        void Update(List<FaceTemp> list);
        bool Delete(int TEMPLATEID);
        bool DeleteList(string strWhere);
        bool DeleteByPinList(string PinList);
        FaceTemp DataConvert(DataRow dr);
        FaceTemp GetModel(int TEMPLATEID);
        DataSet GetList(string strWhere);
        Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter);
        void InitTable();
        /// <summary>
        /// The result nests two int-keyed dictionaries, so each outer key holds its own inner map
        /// of int to int.
        /// </summary>
        Dictionary<int, Dictionary<int, int>> GetPIN_FaceIdDic();
        DataTable GetFields(string Fields, string strWhere);
        bool Update_StateMigrationFlag(int TEMPLATEID);
        bool UpdateList_StateMigrationFlag(List<int> lists);
    }
}
