/*
 * Reads one table of records from a device through the application's IDeviceServer and turns each
 * record into a model object. The constructor finds that server among the application's services,
 * or creates and registers one. GetList then receives the raw text into one large buffer, trims it
 * with DataConvert.GetDataBuffer and decodes it in chunks of whole lines. The first line holds the
 * column names, which AnalyzeModelBuffer maps to properties of the object returned by
 * GetModelEvent. Each later line becomes a fresh object filled through DataConvert.SetKValue or,
 * when no column mapped, DataConvert.InitModel.
 */
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Design;
using System.Text.RegularExpressions;
using System.Reflection;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 基类
    /// </summary>
    public class BaseServer
    {
        /// <summary>
        /// 数据访问
        /// </summary>
        protected IDeviceServer m_devServer = null;

        /// <summary>
        /// 程序环境
        /// </summary>
        protected IApplication m_application = null;

        /// <summary>
        /// Setting this replaces only the application; m_devServer stays the one resolved in the
        /// constructor.
        /// </summary>
        public virtual IApplication Application
        {
            get { return m_application; }
            set { m_application = value; }
        }

        /// <summary>
        /// Takes the IDeviceServer from the application's services; if none is found, a DevServer
        /// is created and added to the application under IDeviceServer. With a null application
        /// m_devServer stays null, and GetList then sets ret to -1 and returns null.
        /// </summary>
        public BaseServer(IApplication ia)
        {
            m_application = ia;
            if (m_application != null)
            {
                object devser = m_application.GetService(typeof(IDeviceServer));
                if (devser != null)
                {
                    m_devServer = devser as IDeviceServer;
                }
                else
                {
                    IDeviceServer driver = new DevServer();
                    Application.AddService(typeof(IDeviceServer), driver);
                    m_devServer = driver;
                }
            }
        }

        /// <summary>
        /// 获取相应设备数据
        /// </summary>
        /// <param name="filter">过滤条件，为空获取全部，如 User 这是发送完整的SQL 语句语句的WHERE参数 </param>
        /// <param name="options"> 该命令选项找出个别用户或右用户缓冲区 
        /// 如options 为User=*指定返回所有用户记录, options为User=1,2,3,4即返回指定的用户记录</param>
        /// <param name="tableName">表名</param>
        /// <param name="ret">函数返回数量，小于零表示操作失败，等于零返回0条记录，大于0返回记录条数</param>
        public List<object> GetList(string filter, string options, string tableName, ref int ret)
        {
            byte[] buffer = null;
            try
            {
                // UTF-8 is used only when CompatOldFirmware is "0", language is "86" and the table
                // is user in any case; every other read decodes with Encoding.Default, so changing
                // this alters how text fields come out.
                Encoding encType = (m_devServer.DevInfo.CompatOldFirmware == "0" && m_devServer.DevInfo.language == "86" && tableName != null && tableName.ToLower() == "user") ? Encoding.UTF8 : Encoding.Default;
                //获取出所有数据
                ret = 0;
                // The whole result lands in one fixed array of 83886080 bytes; unit is both its
                // size and the capacity passed to the device call, and the unused tail is cut off
                // after the call.
                int unit = 83886080;
                buffer = new byte[unit];
                string field = "*";
                // ret keeps the value returned here; a negative value skips all parsing, and the
                // method returns null.
                ret = m_devServer.GetDeviceData(ref buffer[0], unit, tableName, field, filter, options);
                if (ret >= 0)
                {
                    // The ssrface7 table is cut after its last CR or LF byte; every other table is
                    // cut where the first run of six zero bytes begins.
                    buffer = DataConvert.GetDataBuffer(buffer, tableName.ToLower() == "ssrface7");
                    List<object> lst = new List<object>();
                    int pos = 0;
                    string nitem;

                    // Decoding in chunks keeps any one string to about baseLen bytes plus the rest
                    // of a line, instead of the whole buffer.
                    int baseLen = 100000;
                    //泛型的缓存字段
                    Dictionary<PropertyInfo, int> cahePropertyList = new Dictionary<PropertyInfo, int>();
                    bool isFirst = true;
                    string columNames = null;
                    do
                    {
                        nitem = "";
                        int dex = -1;
                        // If more than baseLen bytes remain, the chunk runs from pos up to the
                        // first CR or LF at or after pos + baseLen, so it ends on a line break.
                        // Example: pos 0, 250000 bytes, first break at 100012, so bytes 0 to
                        // 100011 are decoded and pos becomes 100012. With no later break, or with
                        // baseLen bytes or fewer left, the rest is taken whole.
                        if (buffer.Length - pos > baseLen)
                        {
                            for (int i = pos + baseLen; i < buffer.Length; i++)
                            {
                                if (buffer[i] == 10 || buffer[i] == 13)
                                {
                                    dex = i;
                                    nitem = encType.GetString(buffer, pos, dex - pos);
                                    // The break byte is not consumed, so the next chunk begins
                                    // with it.
                                    pos = dex;
                                    break;
                                }
                            }
                            if (dex < 0)
                            {
                                nitem = encType.GetString(buffer, pos, buffer.Length - pos);
                                pos = buffer.Length;
                            }
                        }
                        else
                        {
                            nitem = encType.GetString(buffer, pos, buffer.Length - pos);
                            pos = buffer.Length;
                        }

                        if (!string.IsNullOrEmpty(nitem))
                        {
                            int start = 0;
                            // Lines are separated on CR LF only.
                            string[] lstn = Regex.Split(nitem, "\r\n", RegexOptions.IgnoreCase);
                            // Only the first non-empty chunk carries the column line; its mapping
                            // is built once and reused for every later chunk.
                            if (isFirst)
                            {
                                columNames = lstn[0];
                                AnalyzeModelBuffer(GetModelEvent(), columNames, out cahePropertyList);
                                start = 1;
                            }

                            if (lstn != null && lstn.Length > start)
                            {
                                if (cahePropertyList != null && cahePropertyList.Count > 0)
                                {
                                    while (start < lstn.Length)
                                    {
                                        // Empty entries come from blank lines, a trailing CR LF,
                                        // or a chunk that begins on a CR LF left by the previous
                                        // one.
                                        if (string.IsNullOrEmpty(lstn[start]))
                                        {
                                            start++;
                                            continue;
                                        }

                                        // A new instance per line, since each is added to the
                                        // result as its own record.
                                        object cont = GetModelEvent();
                                        if (cont == null)
                                        {
                                            start++;
                                            continue;
                                        }

                                        // A row with fewer fields than a mapped column index
                                        // leaves the missing properties unset.
                                        string[] lstnNext = lstn[start].Split(",".ToCharArray());
                                        if (lstnNext == null || lstnNext.Length == 0)
                                        {
                                            start++;
                                            continue;
                                        }

                                        foreach (KeyValuePair<PropertyInfo, int> item in cahePropertyList)
                                        {
                                            if (item.Value < lstnNext.Length)
                                                DataConvert.SetKValue(cont, lstnNext[item.Value], item.Key);
                                        }
                                        lst.Add(cont);
                                        start++;
                                    }
                                }
                                else
                                {
                                    // When no column matched a property, each line goes to
                                    // DataConvert.InitModel together with the column line, which
                                    // fills only lines whose value count equals the column count.
                                    while (start < lstn.Length)
                                    {
                                        object cont = GetModelEvent();
                                        if (cont == null)
                                        {
                                            start++;
                                            continue;
                                        }

                                        DataConvert.InitModel(cont, columNames, lstn[start]);
                                        lst.Add(cont);
                                        start++;
                                    }
                                }
                            }

                            isFirst = false;
                        }

                    } while (pos < buffer.Length);
                    return lst;
                }
            }
            catch
            {
                // Any exception while reading or parsing sets ret to -1 and discards a partly
                // built list.
                ret = -1;
            }
            finally
            {
                buffer = null;
            }

            return null;
        }

        /// <summary>
        /// 泛型数据解析
        /// </summary>
        /// <param name="ColumNames">列名称</param>
        private void AnalyzeModelBuffer(object model, string ColumNames, out Dictionary<PropertyInfo, int> list)
        {
            // Maps each column name to its position, matching property names without regard to
            // case. Positions count only non-empty names, because the split drops empty entries.
            // When two columns match one property, the first keeps it: columns pin,PIN give Pin
            // index 0. A null model, a type without public properties, or a column line with no
            // names yields an empty map.
            list = new Dictionary<PropertyInfo, int>();
            if (model == null) return;
            Type t = model.GetType();
            PropertyInfo[] pis = t.GetProperties();
            if (pis == null || pis.Length == 0) return;
            string[] lstColumns = ColumNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (lstColumns == null || lstColumns.Length == 0) return;
            for (int i = 0; i < lstColumns.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lstColumns[i])) continue;

                foreach (PropertyInfo item in pis)
                {
                    if (item.Name.ToLower() != lstColumns[i].ToLower()) continue;
                    if (!list.ContainsKey(item)) list.Add(item, i);
                }
            }
        }

        /// <summary>
        /// 初始化实例
        /// </summary>
        public virtual object GetModelEvent()
        {
            // The base version returns null, so nothing is mapped and every line is skipped; a
            // successful read then gives an empty list. Overrides must return a new instance on
            // each call, because every instance returned is filled and added as a separate record.
            return null;
        }
    }
}
