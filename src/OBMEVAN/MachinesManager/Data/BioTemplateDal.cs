/*
 * Reads, writes, counts and deletes biometric template records on a device through the inherited
 * m_devServer, working mostly against the templatev9 table. Writes flatten each ObjBioTemplate
 * into one tab-separated line of Key=Value pairs ending in CRLF, so several records can share one
 * payload, and bulk adds send these lines in batches. Queries go through the base GetList with a
 * table name and keep only the returned objects that are ObjBioTemplate. Device return codes are
 * passed back unchanged, while rejected input and thrown exceptions in the add, count and delete
 * methods both become the -999 sentinel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 生物特征数据库处理
    /// </summary>
    public class BioTemplateDal : BaseServer, IBioTemplate
    {
        /// <summary>
        /// Sentinel returned by the add, count and delete methods when input is rejected (null or
        /// empty) or when a device call throws, so the value alone does not tell those two causes
        /// apart.
        /// </summary>
        private int m_errorNo = -999;

        /// <summary>
        /// 架构函数
        /// </summary>
        /// <param name="ia"></param>
        public BioTemplateDal(IApplication ia)
            : base(ia)
        { }
        /// <summary>
        /// 添加一条生物特证数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Add(ObjBioTemplate model)
        {
            StringBuilder sb = new StringBuilder();
            // Serialization happens before the try, so only exceptions from the device call are
            // mapped to -999.
            BioTemplate2SB(model, sb);
            try
            {
                int ret = m_devServer.SetDeviceData(Tables.templatev9.ToString(), sb.ToString(), "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 添加多条生物特征数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Add(List<ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjBioTemplate model = null;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    BioTemplate2SB(model, sb);
                    // The flush check runs after record i is appended, so the first batch holds
                    // records 0 to 1000 (1001 lines) and each later batch 1000; with 2500 items,
                    // batches go out at i=1000 and i=2000, and the remaining 499 records go in the
                    // final call below.
                    if (i > 0 && (i % 1000) == 0)
                    {
                        int ret1 = m_devServer.SetDeviceData(Tables.templatev9.ToString(), sb.ToString(), "");
                        // A negative device result stops the loop and is returned at once; batches
                        // already sent are not undone here.
                        if (ret1 < 0)
                        {
                            return ret1;
                        }
                        // A fresh builder starts the next batch so no record is sent twice.
                        sb = new StringBuilder();
                    }
                }
                try
                {
                    // An empty builder means the last in-loop flush already sent everything: with
                    // 1001 items the flush at i=1000 empties it, and the method returns 0 instead
                    // of a device result.
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        int ret = m_devServer.SetDeviceData(Tables.templatev9.ToString(), sb.ToString(), "");
                        return ret;
                    }
                    else
                        return 0;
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
        /// 生物特征数据转换为键值组合
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sb"></param>
        private static void BioTemplate2SB(ObjBioTemplate model, StringBuilder sb)
        {
            // Each field becomes Key=Value followed by a tab, and Tmp ends the record with CRLF,
            // so one record is exactly one line; values are written in their default string form.
            sb.Append(string.Format("Pin={0}\t", model.Pin));
            sb.Append(string.Format("Valid={0}\t", model.Valid));
            sb.Append(string.Format("Duress={0}\t", model.Duress));
            sb.Append(string.Format("Type={0}\t", model.Type));
            sb.Append(string.Format("MajorVer={0}\t", model.MajorVer));
            sb.Append(string.Format("MinorVer={0}\t", model.MinorVer));
            sb.Append(string.Format("Format={0}\t", model.Format));
            sb.Append(string.Format("No={0}\t", model.No));
            sb.Append(string.Format("Index={0}\t", model.Index));
            sb.Append(string.Format("Tmp={0}\r\n", model.Tmp));

        }
        /// <summary>
        /// 获取生物特征数据
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public List<ObjBioTemplate> GetList(ref int ret)
        {
            // Empty filter and options query the whole templatev9 table.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据指纹类型获取生物特征数据表名
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">扩展条件</param>
        /// <param name="bioType">生物特征数据类型</param>
        /// <param name="ret">返回值</param>
        /// <returns>生物特征数据，或错误号</returns>
        public List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret)
        {
            string tableName = Tables.templatev9.ToString();
            List<ObjBioTemplate> list = new List<ObjBioTemplate>();
            // v10 switches to a literal table name, while v9 and any other value keep the
            // templatev9 default set above.
            switch (bioType)
            {
                case BioTemplateType.v10:
                    tableName = "templatev10";
                    break;
                case BioTemplateType.v9:
                    break;
            }
            List<Object> ret_objs = GetList(filter, options, tableName, ref ret);
            // A null or empty result from the base query yields null rather than an empty list, so
            // callers must check for null; entries that are not ObjBioTemplate are dropped without
            // notice.
            if (ret_objs != null && ret_objs.Count > 0)
            {
                for (int i = 0; i < ret_objs.Count; i++)
                {
                    ObjBioTemplate info = ret_objs[i] as ObjBioTemplate;
                    if (info != null)
                    {
                        list.Add(info);
                    }
                }
                return list;
            }
            else
                return null;
        }

        /// <summary>
        /// 查询生物特征数据
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">扩展条件</param>
        /// <param name="ret">返回值</param>
        /// <returns>生物特征数据，或错误号</returns>
        public List<ObjBioTemplate> GetList(string filter, string options, ref int ret)
        {
            // Same narrowing as the bioType overload, but always against templatev9.
            List<Object> ret_objs = GetList(filter, options, Tables.templatev9.ToString(), ref ret);
            if (ret_objs != null && ret_objs.Count > 0)
            {
                List<ObjBioTemplate> list = new List<ObjBioTemplate>();
                for (int i = 0; i < ret_objs.Count; i++)
                {
                    ObjBioTemplate info = ret_objs[i] as ObjBioTemplate;
                    if (info != null)
                    {
                        list.Add(info);
                    }
                }
                return list;
            }
            else
                return null;
        }
        /// <summary>
        /// 返回一个对象
        /// </summary>
        /// <returns></returns>
        public override object GetModelEvent()
        {
            // Returns a new, empty instance on each call.
            ObjBioTemplate data = new ObjBioTemplate();
            return data;
        }


        /// <summary>
        /// 获取所有数量
        /// </summary>
        /// <returns></returns>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options count every record in templatev9; an exception becomes
                // -999.
                int ret = m_devServer.GetDeviceDataCount(Tables.templatev9.ToString(), "", "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">扩展条件</param>
        /// <returns>生物特征数据，或错误号</returns>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                int ret = m_devServer.GetDeviceDataCount(Tables.templatev9.ToString(), filter, options);
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除指定的生物特征记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Delete(ObjBioTemplate model)
        {
            if (model != null)
            {
                StringBuilder sb = new StringBuilder();
                // Only Pin goes into the delete condition, so the model's other fields do not
                // narrow which records are removed.
                sb.Append("Pin=" + model.Pin);
                try
                {
                    int ret = m_devServer.DeleteDeviceData(Tables.templatev9.ToString(), sb.ToString(), "");
                    return ret;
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
        /// 删除指定的生物特征记录
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int Delete(List<ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjBioTemplate model = null;
                StringBuilder sb = new StringBuilder();
                List<string> m_List = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    model = list[i];
                    // Empty pins are skipped and duplicates are sent once; if every pin is empty
                    // nothing is sent to the device.
                    if (!string.IsNullOrEmpty(model.Pin) && !m_List.Contains(model.Pin))
                    {
                        // Each kept pin becomes its own CRLF-terminated Pin= line; pins "1", "",
                        // "1", "2" produce "Pin=1\r\nPin=2\r\n".
                        sb.Append("Pin=" + model.Pin + "\r\n");
                        m_List.Add(model.Pin);
                    }
                }
                // With no usable pin the method returns -999 instead of sending an empty
                // condition, which is the same call Delete() makes to clear the whole table.
                if (sb.Length == 0)
                    return m_errorNo;
                try
                {
                    int ret = m_devServer.DeleteDeviceData(Tables.templatev9.ToString(), sb.ToString(), "");
                    return ret;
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
        /// 删除所有的生物特征记录
        /// </summary>
        /// <returns></returns>
        public int Delete()
        {
            try
            {
                // An empty condition targets every record in templatev9.
                int ret = m_devServer.DeleteDeviceData(Tables.templatev9.ToString(), "", "");
                return ret;
            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
