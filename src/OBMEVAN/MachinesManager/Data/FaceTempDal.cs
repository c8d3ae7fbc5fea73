/*
 * Reads, writes, counts and deletes rows of the device's "ssrface7" table via m_devServer from
 * BaseServer, in the same way as the other Dal classes here. Records are Name=value fields joined
 * by tabs, one record per line, and exceptions are turned into m_errorNo. A list upload is split
 * into batches of about 500 records. Reads cast the base GetList rows to ObjFaceTemp without
 * sorting them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager.Data
{
    internal class FaceTempDal : BaseServer, IFaceTemp
    {
        /// <summary>
        /// Returned for null or empty input and for any exception. Device return codes pass through
        /// unchanged.
        /// </summary>
        int m_errorNo = -999;

        //定义表名
        string tableName = "ssrface7";

        public FaceTempDal(IApplication ia)
            : base(ia)
        {

        }

        #region IFaceTemp 成员

        /// <summary>
        /// model must be non-null. Its fields are read before the try block, so a null model throws
        /// instead of returning m_errorNo.
        /// </summary>
        public int Add(ObjFaceTemp model)
        {

            StringBuilder strArg = new StringBuilder();
            strArg.Append("Size=" + model.Size + "\t");
            strArg.Append("FaceID=" + model.FaceID + "\t");
            strArg.Append("Valid=" + model.Valid + "\t");
            strArg.Append("Reserved=" + model.Reserved + "\t");
            strArg.Append("ActiveTime=" + model.ActiveTime + "\t");
            strArg.Append("VfCount=" + model.VfCount + "\t");
            strArg.Append("Pin=" + model.Pin + "\t");
            strArg.Append("Face=" + model.Face + " ");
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
        /// A null or empty list yields m_errorNo without contacting the device.
        /// </summary>
        public int Add(List<ObjFaceTemp> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp item = null;
                StringBuilder strArg = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    item = list[i];
                    strArg.Append("Size=" + item.Size + "\t");
                    strArg.Append("FaceID=" + item.FaceID + "\t");
                    strArg.Append("Valid=" + item.Valid + "\t");
                    strArg.Append("Reserved=" + item.Reserved + "\t");
                    strArg.Append("ActiveTime=" + item.ActiveTime + "\t");
                    strArg.Append("VfCount=" + item.VfCount + "\t");
                    strArg.Append("Pin=" + item.Pin + "\t");
                    strArg.Append("Face=" + item.Face + "\r\n");
                    // Batches here are half the size of the fingervein uploads. The first flush at
                    // i=500 carries 501 records and later ones carry 500, so 1200 items go out as
                    // 501, 500 and then 199.
                    if (i > 0 && i % 500 == 0)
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
                        // A negative batch result is returned immediately. Earlier batches stay on
                        // the device and the rest are never sent.
                        if (result < 0)
                        {
                            return result;
                        }
                        strArg = new StringBuilder();
                    }
                }
                try
                {
                    // With exactly 501 items, the only flush happens at i=500 and empties the
                    // buffer, so 0 is returned here rather than that flush's result.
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

        public List<ObjFaceTemp> GetList(ref int ret)
        {
            return GetList(string.Empty, string.Empty, ref ret);
        }

        /// <summary>
        /// Rows that do not cast to ObjFaceTemp are dropped. Null comes back only when the base
        /// GetList returns null or no rows, while a result where every row is dropped is an empty
        /// list.
        /// </summary>
        public List<ObjFaceTemp> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, tableName, ref ret);
            //返回结果不为null,并且个数大于0
            if (list != null && list.Count > 0)
            {
                List<ObjFaceTemp> global = new List<ObjFaceTemp>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjFaceTemp model = list[i] as ObjFaceTemp;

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
        /// New empty ObjFaceTemp on each call.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjFaceTemp model = new ObjFaceTemp();
            return model;
        }

        #region IFaceTemp 成员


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

        #region IFaceTemp 成员


        public int GetAllCount(string filter, string options)
        {
            try
            {
                // Same as GetAllCount() but passes the caller's filter and options through
                // unchanged.
                int jb = this.m_devServer.GetDeviceDataCount(this.tableName, filter, options);
                return jb;
            }
            catch
            {
                return m_errorNo;
            }
        }

        #endregion

        #region IFaceTemp 成员


        /// <summary>
        /// Matches on Pin only, so FaceID is not part of the condition. A null model gives
        /// m_errorNo with no device call.
        /// </summary>
        public int Delete(ObjFaceTemp model)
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
        /// Sends one Pin=... line for each distinct non-empty Pin, in first-seen order. For Pins
        /// "7", "7", null, "9" the condition is Pin=7 and Pin=9.
        /// </summary>
        public int Delete(List<ObjFaceTemp> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjFaceTemp item = null;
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
                try
                {
                    // If every Pin was empty or null, nothing is sent and m_errorNo is returned,
                    // since Delete() passes an empty condition to clear the whole table.
                    if (strArg.Length == 0)
                    {
                        return m_errorNo;
                    }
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

        #region IFaceTemp 成员


        /// <summary>
        /// Unlike the list overload, this sends an empty condition.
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
