/*
 * Writes, reads, counts and deletes rows of the device's "multimcard" table through m_devServer,
 * which comes from BaseServer. Each ObjMultimCard becomes a text record of Name=value fields
 * separated by tabs, and records sent together are separated by CRLF. Reads go through the base
 * GetList with this table name, and the result is filtered down to ObjMultimCard instances. Every
 * device call sits in a try/catch that turns any exception into m_errorNo, so callers only ever
 * get integers: the device's own return value, or -999. Null or empty input lists also return
 * -999, so that value alone does not tell an exception apart from rejected input.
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
    public class MultimCardDal : BaseServer, IMultimCard
    {
        /// <summary>
        /// Returned both for caught exceptions and for rejected input, such as a null model or an
        /// empty list. It is negative, like the results the batch Add treats as failures (ret &lt;
        /// 0).
        /// </summary>
        private int m_errorNo = -999;
        
        /// <summary>
        /// Passed to every device call and to the base GetList, so every method in the class works
        /// on this one table.
        /// </summary>
        private string tableName = "multimcard";
        public MultimCardDal(IApplication ia)
            : base(ia)
        {

        }
        /// <summary>
        /// 添加
        /// </summary>
        public int Add(ObjMultimCard model)
        {
            // model must not be null: the string is built before the try, so a null model throws
            // to the caller instead of returning m_errorNo.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("DoorId=" + model.DoorId + "\t");
            // Empty Group fields are left out of the single-record text, while the batch Add
            // always writes all five. For example, DoorId 3, Group1 "A", the other groups empty
            // and Index "7" give "DoorId=3\tGroup1=A\tIndex=7".
            if (!string.IsNullOrEmpty(model.Group1))
            {
                stringBuilder.Append("Group1=" + model.Group1 + "\t");
            }
            if (!string.IsNullOrEmpty(model.Group2))
            {
                stringBuilder.Append("Group2=" + model.Group2 + "\t");
            }
            if (!string.IsNullOrEmpty(model.Group3))
            {
                stringBuilder.Append("Group3=" + model.Group3 + "\t");
            }
            if (!string.IsNullOrEmpty(model.Group4))
            {
                stringBuilder.Append("Group4=" + model.Group4 + "\t");
            }
            if (!string.IsNullOrEmpty(model.Group5))
            {
                stringBuilder.Append("Group5=" + model.Group5 + "\t");
            }
            // Index closes the record with no trailing separator because only one record is sent.
            stringBuilder.Append("Index=" + model.Index ?? "");

            try
            {
                // The device's result is returned unchanged; only an exception is mapped to
                // m_errorNo.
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
        public int Add(List<ObjMultimCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjMultimCard objMultimCard = null;
                StringBuilder stringBuilder = new StringBuilder();
                // Records collect in one builder, which is flushed whenever i is a nonzero
                // multiple of 1000. With 2500 records, flushes happen at i=1000 (records 0 to
                // 1000, which is 1001 rows) and at i=2000 (1000 rows). The last 499 rows go in the
                // call after the loop.
                for (int i = 0; i < list.Count; i++)
                {
                    objMultimCard = list[i];
                    stringBuilder.Append("DoorId=" + objMultimCard.DoorId + "\t");
                    stringBuilder.Append("Group1=" + objMultimCard.Group1 + "\t");
                    stringBuilder.Append("Group2=" + objMultimCard.Group2 + "\t");
                    stringBuilder.Append("Group3=" + objMultimCard.Group3 + "\t");
                    stringBuilder.Append("Group4=" + objMultimCard.Group4 + "\t");
                    stringBuilder.Append("Group5=" + objMultimCard.Group5 + "\t");
                    stringBuilder.Append("Index=" + objMultimCard.Index + "\r\n");
                    
                    // Any negative result stops the loop and is returned. Batches flushed before
                    // it are already on the device. After a successful flush the builder is
                    // replaced, so the next batch starts empty.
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
                    // The builder is empty here only when the last record caused a flush, for
                    // example with exactly 1001 records; in that case 0 is returned instead of a
                    // device result. On the other paths, only the last call's result is returned,
                    // not a total over all batches.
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
        public List<ObjMultimCard> GetList(ref int ret)
        {
            // Empty filter and options, so the query carries no condition.
            return GetList("", "", ref ret);
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public List<ObjMultimCard> GetList(string filter, string options, ref int ret)
        {
            // ret is passed to the base query by reference and is not touched here. The caller
            // reads the query's status from it.
            List<object> list = GetList(filter, options, tableName, ref ret);
            // A null or empty base result gives null, not an empty list. A non-empty result whose
            // entries are all of another type gives an empty list.
            if (list != null && list.Count > 0)
            {
                List<ObjMultimCard> objMultimCardList = new List<ObjMultimCard>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjMultimCard objMultimCard = list[i] as ObjMultimCard;
                    if (objMultimCard != null)
                    {
                        objMultimCardList.Add(objMultimCard);
                    }
                }
                return objMultimCardList;
            }
            else
                return null;
        }
       


        public override object GetModelEvent()
        {
            // Hands the base class a new, empty ObjMultimCard on every call, typed as object.
            ObjMultimCard objMultimCard = new ObjMultimCard();
            return objMultimCard;
        }
        /// <summary>
        /// 获取查询命令的记录条数
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Counts with an empty filter and options. The overload below passes the caller's
                // values instead.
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
                // filter and options go straight to the device without any checks.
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
        public int Delete(ObjMultimCard model)
        {
            // A null model returns m_errorNo without contacting the device.
            if (model != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Only Index forms the delete condition; DoorId and the group fields are ignored.
                stringBuilder.Append("Index=" + model.Index ?? "");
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

        public int Delete(List<ObjMultimCard> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjMultimCard objMultimCard = null;
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    objMultimCard = list[i];
                    // Records with an empty Index are skipped. If every record is skipped,
                    // nothing is sent and m_errorNo is returned.
                    if (!string.IsNullOrEmpty(objMultimCard.Index))
                    {
                        // Each Index becomes its own CRLF-terminated line, so one call carries all
                        // the conditions. Duplicate Index values are sent as they are.
                        stringBuilder.Append("Index=" + objMultimCard.Index + "\r\n");
                    }
                }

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
                // Passes an empty condition where the other Delete overloads pass Index lines.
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
