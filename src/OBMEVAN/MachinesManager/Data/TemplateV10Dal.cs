/*
 * Converts rows of the device's "templatev10" table to and from ObjTemplateV10 objects, using the
 * tab-separated Name=value text that m_devServer takes, with CRLF between records in batch calls.
 * Writes send EndTag, FingerID, Pin, Resverd, Size, Template, Valid and UID, with FingerID and
 * Valid written as the integer values of their enums. Reads go through the base GetList. Entries
 * whose FingerID is above ldms1 are then adjusted, and the list is sorted by Pin, Valid and
 * FingerID. A single-record delete matches on FingerID and Pin, but the list delete's condition
 * holds only distinct Pin values. Exceptions from the device become -999.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class TemplateV10Dal : BaseServer, ITemplateV10
    {
        /// <summary>
        /// Returned for caught exceptions and for null or empty input.
        /// </summary>
        private  int m_errorNo = -999;
                
        private string tableName = "templatev10";
        public TemplateV10Dal(IApplication ia)
            : base(ia)
        {

        }
        /// <summary>
        /// 添加
        /// </summary>
        public int Add(ObjTemplateV10 model)
        {
            // model must not be null, because the string is built outside the try.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("EndTag=" + model.EndTag + "\t");
            // The int cast writes the enum's number, not its name. The same applies to Valid
            // below.
            stringBuilder.Append("FingerID=" + (int)model.FingerID + "\t");
            stringBuilder.Append("Pin=" + model.Pin + "\t");
            stringBuilder.Append("Resverd=" + model.Resverd + "\t");
            stringBuilder.Append("Size=" + model.Size + "\t");
            stringBuilder.Append("Template=" + model.Template + "\t");
            stringBuilder.Append("Valid=" + (int)model.Valid + "\t");
            // UID closes the record with no separator because only one record is sent.
            stringBuilder.Append("UID=" + model.UID ?? "");

            try
            {
                int result = m_devServer.SetDeviceData(tableName, stringBuilder.ToString(), "");
                return result;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 批量添加设备数据
        /// </summary>
        public int Add(List<ObjTemplateV10> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 objTemplateV10 = null;
                StringBuilder stringBuilder = new StringBuilder();
                // Records collect in one builder that is flushed whenever i is a nonzero multiple
                // of 1000. With 1500 templates, the first call carries records 0 to 1000 (1001
                // rows) and the call after the loop carries the remaining 499.
                for (int i = 0; i < list.Count; i++)
                {
                    objTemplateV10 = list[i];
                    stringBuilder.Append("EndTag=" + objTemplateV10.EndTag + "\t");
                    stringBuilder.Append("FingerID=" + (int)objTemplateV10.FingerID + "\t");
                    stringBuilder.Append("Pin=" + objTemplateV10.Pin + "\t");
                    stringBuilder.Append("Resverd=" + objTemplateV10.Resverd + "\t");
                    stringBuilder.Append("Size=" + objTemplateV10.Size + "\t");
                    stringBuilder.Append("Template=" + objTemplateV10.Template + "\t");
                    stringBuilder.Append("Valid=" + (int)objTemplateV10.Valid + "\t");
                    stringBuilder.Append("UID=" + objTemplateV10.UID + "\r\n");

                    if (i > 0 && i % 1000 == 0)
                    {
                        int ret;
                        try
                        {
                            ret = m_devServer.SetDeviceData(tableName, stringBuilder.ToString(), "");
                        }
                        catch
                        {
                            return m_errorNo;
                        }
                        // A negative result ends the method at once, and earlier batches stay
                        // written. On success a fresh builder starts the next batch.
                        if (ret < 0)
                        {
                            return ret;
                        }
                        else
                        {
                            stringBuilder = new StringBuilder();
                        }
                    }
                }
                try
                {
                    // The builder is empty only when the final record triggered a flush, for
                    // example with exactly 2001 records. Then 0 is returned. Otherwise only the
                    // last call's result comes back.
                    if (!string.IsNullOrEmpty(stringBuilder.ToString()))
                    {
                        int result = m_devServer.SetDeviceData(tableName, stringBuilder.ToString(), "");
                        return result;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
                return m_errorNo;
        }
        /// <summary>
        /// 获取设备数据列表对象数据
        /// </summary>
        public List<ObjTemplateV10> GetList(ref int ret)
        {
            // Empty filter and options, so there is no condition.
            return GetList("", "", ref ret);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public List<ObjTemplateV10> GetList(string filter, string options, ref int ret)
        {
            // ret is passed through by reference and is not changed here.
            List<object> list = GetList(filter, options, tableName, ref ret);
            if (list != null && list.Count > 0)
            {
                List<ObjTemplateV10> objTemplateV10List = new List<ObjTemplateV10>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjTemplateV10 objTemplateV10 = list[i] as ObjTemplateV10;
                    if (objTemplateV10 != null)
                    {
                        // Entries whose FingerID is above ldms1 have FingerID reduced by 16 and
                        // Valid set to FaceData. The objects from the base list are changed in
                        // place.
                        if (objTemplateV10.FingerID > FingerType.ldms1)
                        {
                            objTemplateV10.FingerID = objTemplateV10.FingerID - 16;
                            objTemplateV10.Valid = ValidType.FaceData;
                        }

                        
                        objTemplateV10List.Add(objTemplateV10);
                    }
                }

                // Sorts by Pin, then Valid, then FingerID. Pin is a string compared with the
                // default comparer, so "10" sorts before "9".
                if (objTemplateV10List != null && objTemplateV10List.Count > 0)
                    objTemplateV10List = objTemplateV10List.OrderBy(a => a.Pin).ThenBy(b => b.Valid).ThenBy(c => c.FingerID).ToList<ObjTemplateV10>();
                
                // null is returned only when the base list is null or empty; otherwise a list
                // comes back, which may be empty.
                return objTemplateV10List;
            }
            else
                return null;
        }


        public override object GetModelEvent()
        {
            // A new, empty ObjTemplateV10 for the base class on every call.
            ObjTemplateV10 objTemplateV10 = new ObjTemplateV10();
            return objTemplateV10;
        }
        /// <summary>
        /// 获取查询命令的记录条数
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts with no filter; the next overload passes the caller's filter and options.
                int num = m_devServer.GetDeviceDataCount(tableName, "", "");
                return num;
            }
            catch
            {
                return m_errorNo;
            }
        }

        public int GetAllCount(string filter, string options)
        {
            try
            {
                int num = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return num;
            }
            catch
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(ObjTemplateV10 model)
        {
            // A null model returns m_errorNo without a device call.
            if (model != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // The condition holds FingerID as its integer value, plus Pin, so it names one
                // finger of one Pin.
                stringBuilder.Append("FingerID=" + (int)model.FingerID + "\t");
                stringBuilder.Append("Pin=" + model.Pin ?? "");
                try
                {
                    int num = m_devServer.DeleteDeviceData(tableName, stringBuilder.ToString(), "");
                    return num;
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

        public int Delete(List<ObjTemplateV10> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTemplateV10 objTemplateV10 = null;
                StringBuilder stringBuilder = new StringBuilder();
                // pins records the Pin values already written, so each Pin appears once. For
                // example, three templates for Pin "5" and one for Pin "8" give two lines, "Pin=5"
                // and "Pin=8". Contains scans the list, so the work grows with the square of the
                // number of distinct Pins.
                List<string> pins = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    objTemplateV10 = list[i];
                    // Entries with an empty Pin are skipped. FingerID is not part of this
                    // condition, unlike the single-record Delete.
                    if (!string.IsNullOrEmpty(objTemplateV10.Pin) && !pins.Contains(objTemplateV10.Pin))
                    {
                        stringBuilder.Append("Pin=" + objTemplateV10.Pin + "\r\n");
                        pins.Add(objTemplateV10.Pin);
                    }
                }

                // If every entry was skipped, m_errorNo is returned and the device is not called.
                if (stringBuilder.Length == 0)
                {
                    return m_errorNo;
                }
                try
                {
                    int num = m_devServer.DeleteDeviceData(tableName, stringBuilder.ToString(), "");
                    return num;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
                return m_errorNo;
        }
        /// <summary>
        /// 清空所有的设备数据
        /// </summary>
        public int Delete()
        {
            try
            {
                // An empty condition, where the other Delete overloads pass Pin or FingerID
                // fields.
                int num = m_devServer.DeleteDeviceData(tableName, "", "");
                return num;
            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
