/*
 * Stores, reads, counts and deletes rows of the device's "TimeZone" table. Each ObjTimeZone
 * becomes one line of 31 tab-separated Name=value fields: Time1 to Time3 for each weekday and for
 * Hol1 to Hol3, ordered alphabetically by day name, then TimezoneId last, followed by CRLF. Both
 * Add overloads send all their text in one SetDeviceData call and never split it into batches.
 * Reads filter the base GetList result down to ObjTimeZone instances, and deletes match on
 * TimezoneId only. Any exception from the device becomes -999, which is also the result for a null
 * model or a null or empty list.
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
    public class TimeZoneDal : BaseServer, ITimeZone
    {
        /// <summary>
        /// Returned for caught exceptions and for rejected input.
        /// </summary>
        private int m_errorNo = -999;
       
        /// <summary>
        /// The table name is passed exactly as written, with this capitalisation, to every device
        /// call and to the base GetList.
        /// </summary>
        private string tableName = "TimeZone";
        public TimeZoneDal(IApplication ia)
            : base(ia)
        {

        }
        /// <summary>
        /// 添加
        /// </summary>
        public int Add(ObjTimeZone model)
        {
            // model must not be null, because building the text happens before the try.
            StringBuilder stringBuilder = new StringBuilder();
            // Values are appended as they are; whatever text the TimeN properties hold reaches the
            // device with no conversion or checks.
            stringBuilder.Append("FriTime1=" + model.FriTime1 + "\t");
            stringBuilder.Append("FriTime2=" + model.FriTime2 + "\t");
            stringBuilder.Append("FriTime3=" + model.FriTime3 + "\t");
            stringBuilder.Append("Hol1Time1=" + model.Hol1Time1 + "\t");
            stringBuilder.Append("Hol1Time2=" + model.Hol1Time2 + "\t");
            stringBuilder.Append("Hol1Time3=" + model.Hol1Time3 + "\t");
            stringBuilder.Append("Hol2Time1=" + model.Hol2Time1 + "\t");
            stringBuilder.Append("Hol2Time2=" + model.Hol2Time2 + "\t");
            stringBuilder.Append("Hol2Time3=" + model.Hol2Time3 + "\t");
            stringBuilder.Append("Hol3Time1=" + model.Hol3Time1 + "\t");
            stringBuilder.Append("Hol3Time2=" + model.Hol3Time2 + "\t");
            stringBuilder.Append("Hol3Time3=" + model.Hol3Time3 + "\t");
            stringBuilder.Append("MonTime1=" + model.MonTime1 + "\t");
            stringBuilder.Append("MonTime2=" + model.MonTime2 + "\t");
            stringBuilder.Append("MonTime3=" + model.MonTime3 + "\t");
            stringBuilder.Append("SatTime1=" + model.SatTime1 + "\t");
            stringBuilder.Append("SatTime2=" + model.SatTime2 + "\t");
            stringBuilder.Append("SatTime3=" + model.SatTime3 + "\t");
            stringBuilder.Append("SunTime1=" + model.SunTime1 + "\t");
            stringBuilder.Append("SunTime2=" + model.SunTime2 + "\t");
            stringBuilder.Append("SunTime3=" + model.SunTime3 + "\t");
            stringBuilder.Append("ThuTime1=" + model.ThuTime1 + "\t");
            stringBuilder.Append("ThuTime2=" + model.ThuTime2 + "\t");
            stringBuilder.Append("ThuTime3=" + model.ThuTime3 + "\t");
            stringBuilder.Append("TueTime1=" + model.TueTime1 + "\t");
            stringBuilder.Append("TueTime2=" + model.TueTime2 + "\t");
            stringBuilder.Append("TueTime3=" + model.TueTime3 + "\t");
            stringBuilder.Append("WedTime1=" + model.WedTime1 + "\t");
            stringBuilder.Append("WedTime2=" + model.WedTime2 + "\t");
            stringBuilder.Append("WedTime3=" + model.WedTime3 + "\t");
            // This single record ends with CRLF, the same terminator as each line of the batch
            // Add, so one-record and many-record text have the same shape.
            stringBuilder.Append("TimezoneId=" + model.TimezoneId + "\r\n");


            try
            {
                // The device result is returned unchanged; only an exception maps to m_errorNo.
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
        public int Add(List<ObjTimeZone> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTimeZone objTimeZone = null;
                StringBuilder stringBuilder = new StringBuilder();
                // Every zone is appended to one builder. For example, three zones give three
                // CRLF-terminated lines of 31 fields each, sent in a single call. Unlike the card
                // and template batch writes, there is no split at 1000 records, so very large
                // lists go to the device as one string.
                for (int i = 0; i < list.Count; i++)
                {
                    objTimeZone = list[i];
                    stringBuilder.Append("FriTime1=" + objTimeZone.FriTime1 + "\t");
                    stringBuilder.Append("FriTime2=" + objTimeZone.FriTime2 + "\t");
                    stringBuilder.Append("FriTime3=" + objTimeZone.FriTime3 + "\t");
                    stringBuilder.Append("Hol1Time1=" + objTimeZone.Hol1Time1 + "\t");
                    stringBuilder.Append("Hol1Time2=" + objTimeZone.Hol1Time2 + "\t");
                    stringBuilder.Append("Hol1Time3=" + objTimeZone.Hol1Time3 + "\t");
                    stringBuilder.Append("Hol2Time1=" + objTimeZone.Hol2Time1 + "\t");
                    stringBuilder.Append("Hol2Time2=" + objTimeZone.Hol2Time2 + "\t");
                    stringBuilder.Append("Hol2Time3=" + objTimeZone.Hol2Time3 + "\t");
                    stringBuilder.Append("Hol3Time1=" + objTimeZone.Hol3Time1 + "\t");
                    stringBuilder.Append("Hol3Time2=" + objTimeZone.Hol3Time2 + "\t");
                    stringBuilder.Append("Hol3Time3=" + objTimeZone.Hol3Time3 + "\t");
                    stringBuilder.Append("MonTime1=" + objTimeZone.MonTime1 + "\t");
                    stringBuilder.Append("MonTime2=" + objTimeZone.MonTime2 + "\t");
                    stringBuilder.Append("MonTime3=" + objTimeZone.MonTime3 + "\t");
                    stringBuilder.Append("SatTime1=" + objTimeZone.SatTime1 + "\t");
                    stringBuilder.Append("SatTime2=" + objTimeZone.SatTime2 + "\t");
                    stringBuilder.Append("SatTime3=" + objTimeZone.SatTime3 + "\t");
                    stringBuilder.Append("SunTime1=" + objTimeZone.SunTime1 + "\t");
                    stringBuilder.Append("SunTime2=" + objTimeZone.SunTime2 + "\t");
                    stringBuilder.Append("SunTime3=" + objTimeZone.SunTime3 + "\t");
                    stringBuilder.Append("ThuTime1=" + objTimeZone.ThuTime1 + "\t");
                    stringBuilder.Append("ThuTime2=" + objTimeZone.ThuTime2 + "\t");
                    stringBuilder.Append("ThuTime3=" + objTimeZone.ThuTime3 + "\t");
                    stringBuilder.Append("TueTime1=" + objTimeZone.TueTime1 + "\t");
                    stringBuilder.Append("TueTime2=" + objTimeZone.TueTime2 + "\t");
                    stringBuilder.Append("TueTime3=" + objTimeZone.TueTime3 + "\t");
                    stringBuilder.Append("WedTime1=" + objTimeZone.WedTime1 + "\t");
                    stringBuilder.Append("WedTime2=" + objTimeZone.WedTime2 + "\t");
                    stringBuilder.Append("WedTime3=" + objTimeZone.WedTime3 + "\t");
                    stringBuilder.Append("TimezoneId=" + objTimeZone.TimezoneId + "\r\n");
                }
                try
                {
                    // The one result returned stands for the whole list.
                    int num = m_devServer.SetDeviceData(tableName, stringBuilder.ToString(), "");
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
        /// 获取设备数据列表对象数据
        /// </summary>
        public List<ObjTimeZone> GetList(ref int ret)
        {
            // Empty filter and options, so no condition is applied.
            return GetList("", "", ref ret);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public List<ObjTimeZone> GetList(string filter, string options, ref int ret)
        {
            // ret goes to the base query by reference and is not changed here.
            List<object> list = GetList(filter, options, tableName, ref ret);
            // A null or empty base result gives null. Otherwise the list holds only the
            // ObjTimeZone entries, and it can be empty.
            if (list != null && list.Count > 0)
            {
                List<ObjTimeZone> objTimeZoneList = new List<ObjTimeZone>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjTimeZone objTimeZone = list[i] as ObjTimeZone;
                    if (objTimeZone != null)
                    {
                        objTimeZoneList.Add(objTimeZone);
                    }
                }
                return objTimeZoneList;
            }
            else
                return null;
        }
       


        public override object GetModelEvent()
        {
            // A new, empty ObjTimeZone for the base class on every call.
            ObjTimeZone objTimeZone = new ObjTimeZone();
            return objTimeZone;
        }
        /// <summary>
        /// 获取查询命令的记录条数
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts with no condition; the next overload passes filter and options straight
                // through.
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
                // The caller's filter and options are not checked before they reach the device.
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
        public int Delete(ObjTimeZone model)
        {
            // A null model returns m_errorNo without contacting the device.
            if (model != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Only TimezoneId forms the condition; the day and holiday fields are ignored.
                stringBuilder.Append("TimezoneId=" + model.TimezoneId ?? "");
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

        public int Delete(List<ObjTimeZone> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTimeZone objTimeZone = null;
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    objTimeZone = list[i];
                    // Records with an empty TimezoneId are skipped. If all are skipped, nothing is
                    // sent to the device.
                    if (!string.IsNullOrEmpty(objTimeZone.TimezoneId))
                    {
                        // Each id becomes its own line. For example, ids "1" and "3" give
                        // "TimezoneId=1\r\nTimezoneId=3\r\n" in one call. Duplicate ids are sent
                        // as they are.
                        stringBuilder.Append("TimezoneId=" + objTimeZone.TimezoneId + "\r\n");
                    }
                }
                // No device call is made when no line was written.
                if (stringBuilder.Length == 0)
                    return m_errorNo;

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
                // An empty condition, where the other Delete overloads pass TimezoneId lines.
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
