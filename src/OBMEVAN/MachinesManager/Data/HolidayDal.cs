/*
 * Manages the device's "Holiday" table through m_devServer from BaseServer, writing each entry as
 * tab-separated Holiday, HolidayType and Loop fields. Unlike the fingervein, face and first-card
 * classes here, a list upload goes out in one SetDeviceData call with no batching. List deletion
 * also keeps duplicate Holiday values. Reads cast the base GetList rows to ObjHoliday, and any
 * exception from the device layer becomes m_errorNo.
 */
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class HolidayDal : BaseServer, IHoliday
    {
        /// <summary>
        /// Returned for null or empty input and whenever a device call throws.
        /// </summary>
        int m_errorNo = -999;

        //定义表名
        string tableName = "Holiday";
        public HolidayDal(IApplication ia)
            : base(ia)
        {

        }

        #region IHoliday 成员

        public int Add(ObjHoliday model)
        {
            StringBuilder strArg = new StringBuilder();
            strArg.Append("Holiday=" + model.Holiday + "\t");
            // HolidayType and Loop are cast to int and written as those int values.
            strArg.Append("HolidayType=" + ((int)model.HolidayType).ToString() + "\t");
            strArg.Append("Loop=" + ((int)model.Loop).ToString()??"");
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

        /// <summary>
        /// All records go into one builder and one device call, so the caller gets a single
        /// SetDeviceData result for the whole list. The buffer is never empty after a non-empty
        /// list, so no 0 is returned here.
        /// </summary>
        public int Add(List<ObjHoliday> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjHoliday item = null;
                StringBuilder strArg = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    strArg.Append("Holiday=" + item.Holiday + "\t");
                    strArg.Append("HolidayType=" + ((int)item.HolidayType).ToString() + "\t");
                    strArg.Append("Loop=" + ((int)item.Loop).ToString() + "\r\n");
                }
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
            else
            {
                return m_errorNo;
            }
        }

        public List<ObjHoliday> GetList(ref int ret)
        {
            return GetList(string.Empty, string.Empty, ref ret);
        }

        /// <summary>
        /// Returns null when the base returns null or nothing. Rows that do not cast to ObjHoliday
        /// are skipped.
        /// </summary>
        public List<ObjHoliday> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            //返回结果不为null,并且个数大于0
            if (list != null && list.Count > 0)
            {
                List<ObjHoliday> global = new List<ObjHoliday>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjHoliday model = list[i] as ObjHoliday;

                    if (model != null)
                    {
                        global.Add(model);
                    }
                }
                return global;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// New ObjHoliday on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjHoliday model = new ObjHoliday();
            return model;
        }

        #region IHoliday 成员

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

        /// <summary>
        /// Forwards the caller's filter and options to GetDeviceDataCount.
        /// </summary>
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

        /// <summary>
        /// Deletes by the Holiday value alone, so HolidayType and Loop are not in the condition. A
        /// null model gives m_errorNo.
        /// </summary>
        public int Delete(ObjHoliday model)
        {
            if (model != null)
            {
                StringBuilder strArg = new StringBuilder();
                strArg.Append("Holiday=" + model.Holiday??"");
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
        /// Each non-empty Holiday becomes one line. Repeats are not removed, so a value listed
        /// twice is sent as two identical lines.
        /// </summary>
        public int Delete(List<ObjHoliday> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjHoliday item = null;
                StringBuilder strArg = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];

                    if (!string.IsNullOrEmpty(item.Holiday))
                    {
                        strArg.Append("Holiday=" + item.Holiday + "\r\n");
                    }
                }
                // If every Holiday was empty, the condition string would be empty, which is the same
                // form Delete() uses to clear the table, so nothing is sent.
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

        /// <summary>
        /// Passes an empty condition and empty options, which the list overload refuses to send.
        /// </summary>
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
    }
}
