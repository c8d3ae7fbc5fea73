/*
 * Writes, reads, counts and deletes rows of the device's "TransAction" table. Each ObjTransAction
 * becomes tab-separated Name=value fields in this order: Cardno, DoorID, Pin, EventType,
 * InOutState, Time_second, Verified. EventType and Verified are written as integer enum values,
 * and batch text puts CRLF between records. The same full set of fields is the condition for both
 * Delete overloads that take records. The batch Add sends the whole list in one call. Exceptions
 * become -999, except in the filtered count, which returns -1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class TransActionDal : BaseServer, ITransAction
    {
        /// <summary>
        /// Returned for caught exceptions and for null or empty input in every method except
        /// GetAllCount(filter, options).
        /// </summary>
        private int m_errorNo = -999;

        private string tableName = "TransAction";
        public TransActionDal(IApplication ia)
            : base(ia)
        {

        }
        /// <summary>
        /// 添加
        /// </summary>
        public int Add(ObjTransAction model)
        {
            // model must not be null, because the text is built outside the try.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Cardno=" + model.Cardno + "\t");
            stringBuilder.Append("DoorID=" + model.DoorID + "\t");
            stringBuilder.Append("Pin=" + model.Pin + "\t");
            // The int cast sends the enum's number, not its name; the same applies to Verified.
            stringBuilder.Append("EventType=" + (int)model.EventType + "\t");
            stringBuilder.Append("InOutState=" + model.InOutState + "\t");
            stringBuilder.Append("Time_second=" + model.Time_second + "\t");
            // Verified closes the record with no separator because only one record is sent.
            stringBuilder.Append("Verified=" + (int)model.Verified ?? "");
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
        public int Add(List<ObjTransAction> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTransAction objTransAction = null;
                StringBuilder stringBuilder = new StringBuilder();
                // All events go into one builder and one SetDeviceData call, with no batch limit.
                // For example, two events give two CRLF-terminated lines of seven fields each.
                for (int i = 0; i < list.Count; i++)
                {
                    objTransAction = list[i];
                    stringBuilder.Append("Cardno=" + objTransAction.Cardno + "\t");
                    stringBuilder.Append("DoorID=" + objTransAction.DoorID + "\t");
                    stringBuilder.Append("Pin=" + objTransAction.Pin + "\t");
                    stringBuilder.Append("EventType=" + (int)objTransAction.EventType + "\t");
                    stringBuilder.Append("InOutState=" + objTransAction.InOutState + "\t");
                    stringBuilder.Append("Time_second=" + objTransAction.Time_second + "\t");
                    stringBuilder.Append("Verified=" + (int)objTransAction.Verified + "\r\n");
                }
                try
                {
                    // The single result returned covers the whole list.
                    int result = m_devServer.SetDeviceData(tableName, stringBuilder.ToString(), "");
                    return result;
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
        public List<ObjTransAction> GetList(ref int ret)
        {
            // Empty filter and options, so the query has no condition.
            return GetList("", "", ref ret);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public List<ObjTransAction> GetList(string filter, string options, ref int ret)
        {
            // ret is passed by reference to the base query and is not changed here.
            List<object> list = GetList(filter, options, tableName, ref ret);
            // A null or empty base result gives null rather than an empty list.
            if (list != null && list.Count > 0)
            {
                List<ObjTransAction> objTransActionList = new List<ObjTransAction>();

                foreach (object obj in list)
                {
                    // Entries of any other type are dropped silently, so the returned list can be
                    // shorter than the base list, or empty.
                    ObjTransAction objTransAction = obj as ObjTransAction;
                    if (objTransAction != null)
                    {
                        objTransActionList.Add(objTransAction);
                    }
                }
                return objTransActionList;
            }
            else
                return null;
        }
        
        public override object GetModelEvent()
        {
            // A new, empty ObjTransAction for the base class on every call.
            ObjTransAction objTransAction = new ObjTransAction();
            return objTransAction;
        }
        /// <summary>
        /// 获取查询命令的记录条数
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts with no condition.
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
                // An exception here returns -1, not m_errorNo, so a caller checking for failure
                // must handle both values depending on the overload it uses.
                return -1;
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public int Delete(ObjTransAction model)
        {
            // A null model returns m_errorNo without a device call.
            if (model != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // All seven fields form the condition, in the same order and format that Add
                // writes them.
                stringBuilder.Append("Cardno=" + model.Cardno + "\t");
                stringBuilder.Append("DoorID=" + model.DoorID + "\t");
                stringBuilder.Append("Pin=" + model.Pin + "\t");
                stringBuilder.Append("EventType=" + (int)model.EventType + "\t");
                stringBuilder.Append("InOutState=" + model.InOutState + "\t");
                stringBuilder.Append("Time_second=" + model.Time_second + "\t");
                stringBuilder.Append("Verified=" + (int)model.Verified ?? "");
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

        public int Delete(List<ObjTransAction> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjTransAction objTransAction = null;
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    objTransAction = list[i];
                    // Events with an empty Pin are skipped. If all are skipped, nothing is sent to the
                    // device.
                    if (!string.IsNullOrEmpty(objTransAction.Pin))
                    {
                        // Each kept event becomes one CRLF-terminated condition line with all
                        // seven fields.
                        stringBuilder.Append("Cardno=" + objTransAction.Cardno + "\t");
                        stringBuilder.Append("DoorID=" + objTransAction.DoorID + "\t");
                        stringBuilder.Append("Pin=" + objTransAction.Pin + "\t");
                        stringBuilder.Append("EventType=" + (int)objTransAction.EventType + "\t");
                        stringBuilder.Append("InOutState=" + objTransAction.InOutState + "\t");
                        stringBuilder.Append("Time_second=" + objTransAction.Time_second + "\t");
                        stringBuilder.Append("Verified=" + (int)objTransAction.Verified + "\r\n");
                    }
                }

                // If every event had an empty Pin, m_errorNo is returned and the device is not
                // called.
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
                // An empty condition, where the other Delete overloads pass full event records.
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
