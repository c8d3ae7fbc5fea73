using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IReportField
    {
        int Add(ReportField model);
        int Add(List<ReportField> lstModel);
        bool Delete(int CRId, string TableName, string FieldName);
        bool DeleteByReportIdList(string Idlist);
        ReportField DataConvert(DataRow dr);
        ReportField GetModel(int Id);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
