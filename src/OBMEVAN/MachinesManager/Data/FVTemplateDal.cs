/*
 * Reads, writes, counts and deletes rows of the device's "fvtemplate" table through the
 * m_devServer connection inherited from BaseServer. Each add or delete builds a text argument of
 * Name=value fields joined by tabs, with one record per line ending in \r\n, and passes it to
 * SetDeviceData or DeleteDeviceData. Reads go through the base GetList, and its untyped rows are
 * cast back to ObjFVTemplate and sorted. Every method catches exceptions from the device layer and
 * returns m_errorNo instead, so callers must check the returned int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class FVTemplateDal : BaseServer, IFVTemplate
    {
        /// <summary>
        /// Sentinel returned for null or empty input and for any exception from m_devServer. Device
        /// results, including their own negative codes, are passed back unchanged.
        /// </summary>
        int m_errorNo = -999;

        //定义表名
        string tableName = "fvtemplate";
       
        public FVTemplateDal(IApplication ia)
            : base(ia)
        {

        }

        #region IFVTemplate 成员

        public int Add(ObjFVTemplate model)
        {
            StringBuilder strArg = new StringBuilder();
            // Devices whose device_type is 102 get no Fv_ID_Index field, and every other type gets
            // it first in the record. The list overload applies the same rule to each record.
            if (this.m_devServer.DevInfo.device_type != 102)
            {
                strArg.Append("Fv_ID_Index=" + model.Fv_ID_Index + "\t");
            }
            strArg.Append("Size=" + model.Size + "\t");
            strArg.Append("PIN2=" + model.Pin2 + "\t");
            strArg.Append("FingerID=" + model.FingerID + "\t");
            strArg.Append("Duress=" + model.Duress + "\t");
            strArg.Append("UserCode=" + model.UserCode + "\t");
            strArg.Append("Fv=" + model.Fv+" ");            
            try
            {
                int jb = this.m_devServer.SetDeviceData(tableName, strArg.ToString(), "");
                return jb;
            }
            catch
            {
                return m_errorNo;
            }
        }

        public int Add(List<ObjFVTemplate> list)
        {
            // A null or empty list is not sent and yields m_errorNo.
            if (list != null && list.Count > 0)
            {
                ObjFVTemplate item = null;
                StringBuilder strArg = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    if (this.m_devServer.DevInfo.device_type != 102)
                    {
                        strArg.Append("Fv_ID_Index=" + item.Fv_ID_Index + "\t");
                    }
                    strArg.Append("Size=" + item.Size + "\t");
                    strArg.Append("PIN2=" + item.Pin2 + "\t");
                    strArg.Append("FingerID=" + item.FingerID + "\t");
                    strArg.Append("Duress=" + item.Duress + "\t");
                    strArg.Append("UserCode=" + item.UserCode + "\t");
                    strArg.Append("Fv=" + item.Fv + "\r\n");
                    // A batch is flushed whenever i reaches a nonzero multiple of 1000. The first
                    // batch therefore holds 1001 records (indexes 0 to 1000) and later ones hold
                    // 1000 each, so 2500 items go out as 1001, 1000 and then 499 after the loop.
                    if (i > 0 && i % 1000 == 0)
                    {
                        int result;
                        try
                        {
                            result = this.m_devServer.SetDeviceData(tableName, strArg.ToString(), "");
                        }
                        catch
                        {
                            return m_errorNo;
                        }
                        // A negative device result stops the upload at once and is returned, and
                        // batches already sent are not undone.
                        if (result < 0)
                        {
                            return result;
                        }
                        strArg = new StringBuilder();
                    }
                }
                try
                {
                    // The buffer is empty here only when the last index was itself a flush point.
                    // For example, 1001 items are all flushed at i=1000, so 0 is returned instead
                    // of that flush's result.
                    if (!string.IsNullOrEmpty(strArg.ToString()))
                    {
                        int j = this.m_devServer.SetDeviceData(tableName, strArg.ToString(), "");
                        return j;
                    }
                    return 0;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }

        public List<ObjFVTemplate> GetList(ref int ret)
        {
            return GetList(string.Empty, string.Empty, ref ret);
        }

        /// <summary>
        /// filter and options go unchanged to the base GetList along with the table name, and ret
        /// is passed on by reference. Returns null when the base returns null or no rows. Otherwise
        /// rows that are not ObjFVTemplate are dropped, which can leave an empty list.
        /// </summary>
        public List<ObjFVTemplate> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            //返回结果不为null,并且个数大于0
            if (list != null && list.Count > 0)
            {
                List<ObjFVTemplate> global = new List<ObjFVTemplate>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjFVTemplate model = list[i] as ObjFVTemplate;

                    if (model != null)
                    {
                        global.Add(model);
                    }
                    // The sort runs after each row is added, so the returned list ends up ordered
                    // by Pin2, then Fv, then FingerID, then Fv_ID_Index.
                    if (global != null && global.Count > 0)
                        global = global.OrderBy(a => a.Pin2).ThenBy(b => b.Fv).ThenBy(c => c.FingerID).ThenBy(d => d.Fv_ID_Index).ToList();
                }
                return global;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gives a new, empty ObjFVTemplate on every call.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjFVTemplate model = new ObjFVTemplate();
            return model;
        }

        #region IFVTemplate 成员


        public int GetAllCount()
        {
            try
            {
                int jb = this.m_devServer.GetDeviceDataCount(this.tableName, "", "");
                return jb;
            }
            catch
            {
                return m_errorNo;
            }
        }

        #endregion

        #region IFVTemplate 成员


        public int GetAllCount(string filter, string options)
        {
            try
            {
                int jb = this.m_devServer.GetDeviceDataCount(this.tableName, filter, options);
                return jb;
            }
            catch
            {
                return m_errorNo;
            }
        }

        #endregion

        #region IFVTemplate 成员


        /// <summary>
        /// Deletes by FingerID and PIN2 together, tab-separated like a record. A null model yields
        /// m_errorNo without a device call.
        /// </summary>
        public int Delete(ObjFVTemplate model)
        {
            if (model != null)
            {
                StringBuilder strArg = new StringBuilder();
                strArg.Append("FingerID=" + model.FingerID + "\t");
                strArg.Append("PIN2=" + model.Pin2??"");
                try
                {
                    int jb = this.m_devServer.DeleteDeviceData(this.tableName, strArg.ToString(), "");
                    return jb;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Unlike the single-model Delete, this condition carries only PIN2 and no FingerID.
        /// Records with a null or empty PIN2 are skipped, and pins makes each PIN2 appear once. For
        /// PIN2 values "1", "1", "", "2" the condition is PIN2=1 and PIN2=2 on two lines.
        /// </summary>
        public int Delete(List<ObjFVTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFVTemplate item = null;
                StringBuilder strArg = new StringBuilder();
                List<string> pins = new List<string>();

                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];                    
                    if (!string.IsNullOrEmpty(item.Pin2) && !pins.Contains(item.Pin2))
                    {
                        strArg.Append("PIN2=" + item.Pin2 + "\r\n");
                        pins.Add(item.Pin2);
                    }
                }
                // If no record had a PIN2, the condition would be empty, which is the argument
                // Delete() below sends, so m_errorNo is returned without a device call.
                if (strArg.Length == 0)
                {
                    return m_errorNo;
                }
                try
                {
                    int jb = this.m_devServer.DeleteDeviceData(this.tableName, strArg.ToString(), "");
                    return jb;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }
        #endregion

        #region IFVTemplate 成员


        public int Delete()
        {
            try
            {
                int jb = this.m_devServer.DeleteDeviceData(this.tableName, "", "");
                return jb;
            }
            catch
            {
                return m_errorNo;
            }
        }

        #endregion

        #endregion
        
        
    }
}
