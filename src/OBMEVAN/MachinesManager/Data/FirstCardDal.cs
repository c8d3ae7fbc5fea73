/*
 * Manages the device's "FirstCard" table, whose rows carry DoorID, Pin and TimezoneID fields,
 * through m_devServer from BaseServer. Adds and deletes build tab-separated Name=value records,
 * one per line for lists, and pass them to SetDeviceData or DeleteDeviceData. Reads cast the base
 * GetList rows to ObjFirstCard. Exceptions from the device layer become m_errorNo rather than
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    public class FirstCardDal : BaseServer, IFirstCard
    {
        /// <summary>
        /// Sentinel result for null or empty input and for caught exceptions.
        /// </summary>
        int m_errorNo = -999;

        //定义表名
        string tableName = "FirstCard";
        public FirstCardDal(IApplication ia)
            : base(ia)
        {

        }

        #region IFirstCard 成员

        /// <summary>
        /// Sends one record of DoorID, Pin and TimezoneID, tab-separated with no line ending. model
        /// must not be null, since its fields are read before the try block.
        /// </summary>
        public int Add(ObjFirstCard model)
        {
            StringBuilder strArg = new StringBuilder();
            strArg.Append("DoorID=" + model.DoorID + "\t");
            strArg.Append("Pin=" + model.Pin + "\t");
            strArg.Append("TimezoneID=" + model.TimezoneID??"");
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

        public int Add(List<ObjFirstCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFirstCard item = null;
                StringBuilder strArg = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    strArg.Append("DoorID=" + item.DoorID + "\t");
                    strArg.Append("Pin=" + item.Pin + "\t");
                    strArg.Append("TimezoneID=" + item.TimezoneID + "\r\n");
                    // Uses the same 1000-record batching as the fingervein uploads. For 1500
                    // cards, 1001 go out at i=1000 and the remaining 499 after the loop.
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
                        // Stops on the first negative batch result, and earlier batches stay on
                        // the device.
                        if (result < 0)
                        {
                            return result;
                        }
                        strArg = new StringBuilder();
                    }
                }
                try
                {
                    // Returns 0 when the loop's last flush already sent everything. This happens
                    // with exactly 1001 or 2001 cards, which are flushed at i=1000 and i=2000.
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

        public List<ObjFirstCard> GetList(ref int ret)
        {
            return GetList(string.Empty, string.Empty, ref ret);
        }

        /// <summary>
        /// Returns null when the base GetList returns null or nothing. Otherwise returns the
        /// ObjFirstCard rows in the order they came back, which may be an empty list.
        /// </summary>
        public List<ObjFirstCard> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            //返回结果不为null,并且个数大于0
            if (list != null && list.Count > 0)
            {
                List<ObjFirstCard> global = new List<ObjFirstCard>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjFirstCard model = list[i] as ObjFirstCard;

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
        /// Returns a new ObjFirstCard each time.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjFirstCard model = new ObjFirstCard();
            return model;
        }

        #region IFirstCard 成员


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

        #region IFirstCard 成员


        /// <summary>
        /// Filter and options are forwarded unchanged, and an exception gives m_errorNo.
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

        #endregion

        #region IFirstCard 成员


        /// <summary>
        /// The condition holds only Pin; DoorID and TimezoneID are left out.
        /// </summary>
        public int Delete(ObjFirstCard model)
        {
            if (model != null)
            {
                StringBuilder strArg = new StringBuilder();
                strArg.Append("Pin=" + model.Pin??"");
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
        /// Collects each distinct, non-empty Pin once. pins both removes duplicates and, through
        /// its count, shows whether anything was collected.
        /// </summary>
        public int Delete(List<ObjFirstCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFirstCard item = null;
                StringBuilder strArg = new StringBuilder();
                List<string> pins = new List<string>();

                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];                    
                    if (!string.IsNullOrEmpty(item.Pin) && !pins.Contains(item.Pin))
                    {
                        strArg.Append("Pin=" + item.Pin + "\r\n");
                        pins.Add(item.Pin);
                    }
                }
                // With no usable Pin, the condition would be empty, which is the argument Delete()
                // sends, so m_errorNo is returned without calling the device.
                if (pins.Count == 0)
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

        #region IFirstCard 成员


        /// <summary>
        /// Sends an empty condition and empty options to DeleteDeviceData for this table.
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

        #endregion
        
    }
}
