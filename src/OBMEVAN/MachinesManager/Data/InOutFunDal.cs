/*
 * Manages the device's "InOutFun" table, whose records hold EventType, InAddr, Index, OutAddr,
 * OutTime, OutType and Reserved fields, using m_devServer from BaseServer. Writes and deletes
 * build tab-separated Name=value records, one line per record for lists, and send them in a single
 * device call. Reads cast the base GetList rows to ObjInOutFun. Exceptions from the device layer
 * come back as m_errorNo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class InOutFunDal : BaseServer, IInOutFun
    {
        /// <summary>
        /// Sentinel for null or empty input and for caught exceptions.
        /// </summary>
        int m_errorNo = -999;

        //定义表名
        string tableName = "InOutFun";
        public InOutFunDal(IApplication ia)
            : base(ia)
        {

        }

        #region IInOutFun 成员

        /// <summary>
        /// EventType, InAddr, OutAddr and OutType are written as int values, while Index, OutTime
        /// and Reserved are written as given. model must not be null, because its fields are read
        /// before the try block.
        /// </summary>
        public int Add(ObjInOutFun model)
        {
            StringBuilder strArg = new StringBuilder();
            strArg.Append("EventType=" + ((int)model.EventType).ToString() + "\t");
            strArg.Append("InAddr=" + ((int)model.InAddr).ToString() + "\t");
            strArg.Append("Index=" + model.Index + "\t");
            strArg.Append("OutAddr=" + ((int)model.OutAddr).ToString() + "\t");
            strArg.Append("OutTime=" + model.OutTime + "\t");
            strArg.Append("OutType=" + ((int)model.OutType).ToString() + "\t");
            strArg.Append("Reserved=" + model.Reserved??"");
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
        /// No batching is done: every record goes in one SetDeviceData call, and its single result
        /// covers the whole list.
        /// </summary>
        public int Add(List<ObjInOutFun> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjInOutFun item = null;
                StringBuilder strArg = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    strArg.Append("EventType=" + ((int)item.EventType).ToString() + "\t");
                    strArg.Append("InAddr=" + ((int)item.InAddr).ToString() + "\t");
                    strArg.Append("Index=" + item.Index + "\t");
                    strArg.Append("OutAddr=" + ((int)item.OutAddr).ToString() + "\t");
                    strArg.Append("OutTime=" + item.OutTime + "\t");
                    strArg.Append("OutType=" + ((int)item.OutType).ToString() + "\t");
                    strArg.Append("Reserved=" + item.Reserved + "\r\n");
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

        public List<ObjInOutFun> GetList(ref int ret)
        {
            return GetList(string.Empty, string.Empty, ref ret);
        }

        /// <summary>
        /// ret goes by reference to the base GetList. Returns null when that call returns null or
        /// no rows. Otherwise returns only the rows that cast to ObjInOutFun, possibly none.
        /// </summary>
        public List<ObjInOutFun> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            //返回结果不为null,并且个数大于0
            if (list != null && list.Count > 0)
            {
                List<ObjInOutFun> global = new List<ObjInOutFun>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjInOutFun model = list[i] as ObjInOutFun;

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
        /// New ObjInOutFun on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjInOutFun model = new ObjInOutFun();
            return model;
        }

        #region IInOutFun 成员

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
        /// The caller's filter and options reach GetDeviceDataCount unchanged.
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
        /// Deletes by Index alone. A null model returns m_errorNo without a device call.
        /// </summary>
        public int Delete(ObjInOutFun model)
        {
            if (model != null)
            {
                StringBuilder strArg = new StringBuilder();
                strArg.Append("Index=" + model.Index??"");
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
        /// Every non-empty Index becomes its own Index=... line. Duplicates are not removed, so an
        /// Index listed twice appears twice in the condition.
        /// </summary>
        public int Delete(List<ObjInOutFun> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjInOutFun item = null;
                StringBuilder strArg = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    if (!string.IsNullOrEmpty(item.Index))
                    {
                        strArg.Append("Index=" + item.Index + "\r\n");
                    }
                }
                if (strArg.Length == 0)
                {
                    return m_errorNo;
                }
                try
                {
                    // An empty condition is never sent here, as that is the form
                    // Delete() uses for the whole table.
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
        /// Passes an empty condition and empty options to DeleteDeviceData for this table.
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
