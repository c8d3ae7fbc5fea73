/*
 * Reflection helpers that turn raw device output into model objects. GetDataBuffer cuts a receive
 * buffer down to its data; SetKValue converts one text value to a property's type and assigns it.
 * The two InitModel overloads parse either a comma-separated row lined up with a column line or a
 * list of name=value pairs, and both pass every value through SetKValue. Property names match
 * without regard to case, and conversion errors are swallowed rather than thrown.
 */
using OBMEVAN.Data.Model.PullSDK;
using System;
using System.Reflection;

namespace OBMEVAN.MachinesManager
{
    public class DataConvert
    {
        /// <summary>
        /// 初始化获取出来的缓冲区数据
        /// </summary>
        public static byte[] GetDataBuffer(byte[] buffer, bool Reverse = false, string splitChar = "\r\n")
        {
            // A null or empty buffer is returned as given.
            if (buffer != null && buffer.Length != 0)
            {
                int index = 0;
                // Scans forward counting consecutive zero bytes; at the sixth in a row the data is
                // taken to end where that run began. Example: two data bytes then zeros at indexes
                // 2 to 7 give length 7 + 1 - 6 = 2. Shorter zero runs reset on the next non-zero
                // byte, and with no run of six the buffer comes back whole.
                if (!Reverse)
                {
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        if (buffer[i] == 0)
                        {
                            index++;
                            if (index > 5)
                            {
                                //出现条件的情况下就是后面为数据的结尾，
                                int length = i + 1 - index;
                                byte[] nbuffer = new byte[length];
                                Array.Copy(buffer, 0, nbuffer, 0, length);
                                buffer = null;
                                return nbuffer;
                            }
                        }
                        else
                        {
                            index = 0;
                        }
                    }
                }
                else
                {
                    // Scans backward for the last byte equal to any character of splitChar, CR or
                    // LF by default, and keeps everything up to and including it. An empty or null
                    // splitChar searches for a zero byte instead, since a new char array holds
                    // '\0'. With no match the buffer comes back unchanged.
                    bool flag = false;
                    char[] chs = null;
                    if (splitChar != null && splitChar.Length > 0)
                    {
                        chs = splitChar.ToCharArray();
                    }
                    else
                    {
                        chs = new char[1];
                    }

                    for (int i = buffer.Length - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < chs.Length; j++)
                        {
                            if (buffer[i] == chs[j])
                            {
                                byte[] myByte = new byte[i + 1];
                                Array.Copy(buffer, myByte, myByte.Length);
                                buffer = myByte;
                                flag = true;
                                break;
                            }
                        }
                        if (flag) break;
                    }
                }
            }
            return buffer;
        }

        /// <summary>
        /// 指定例的数据
        /// </summary>
        public static void SetKValue(object info, string pvalue, PropertyInfo pi)
        {
            // Assignment goes by the property's exact type, so nullable and other unlisted types
            // are left untouched. An int or DateTime that fails to parse leaves the old value;
            // strings are set as given.
            if (pi.PropertyType == typeof(int))
            {
                try
                {
                    // int.Parse uses the current culture; a null, empty or non-numeric value
                    // throws and is ignored here.
                    int val = int.Parse(pvalue);
                    pi.SetValue(info, val, null);
                }
                catch
                {
                }
            }
            else if (pi.PropertyType == typeof(string))
            {
                pi.SetValue(info, pvalue, null);
            }
            else if (pi.PropertyType == typeof(DateTime))
            {
                try
                {
                    DateTime val = DateTime.Parse(pvalue);
                    pi.SetValue(info, val, null);
                }
                catch
                {
                }
            }
            else if (pi.PropertyType == typeof(EventType))
            {
                try
                {
                    // Enum.Parse accepts a member name, case-sensitive as called, or a numeric
                    // string. On failure each enum gets a fixed fallback: 0 for EventType,
                    // FingerType and VerifiedType, and 1 for HolidayType, InAddrType, LoopType,
                    // OutAddrType, OutType and ValidType.
                    EventType enum_TimeZoneType = (EventType)Enum.Parse(typeof(EventType), pvalue);
                    pi.SetValue(info, enum_TimeZoneType, null);
                }
                catch
                {
                    pi.SetValue(info, (EventType)0, null);
                }
            }
            else if (pi.PropertyType == typeof(FingerType))
            {
                try
                {
                    FingerType enum_FingerType = (FingerType)Enum.Parse(typeof(FingerType), pvalue);
                    pi.SetValue(info, enum_FingerType, null);
                }
                catch
                {
                    pi.SetValue(info, (FingerType)0, null);
                }
            }
            else if (pi.PropertyType == typeof(HolidayType))
            {
                try
                {
                    HolidayType enum_Tltepthreat_mode = (HolidayType)Enum.Parse(typeof(HolidayType), pvalue);
                    pi.SetValue(info, enum_Tltepthreat_mode, null);
                }
                catch
                {
                    pi.SetValue(info, (HolidayType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(InAddrType))
            {
                try
                {
                    InAddrType enum_InAddrType = (InAddrType)Enum.Parse(typeof(InAddrType), pvalue);
                    pi.SetValue(info, enum_InAddrType, null);
                }
                catch
                {
                    pi.SetValue(info, (InAddrType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(LoopType))
            {
                try
                {
                    LoopType enum_LoopType = (LoopType)Enum.Parse(typeof(LoopType), pvalue);
                    pi.SetValue(info, enum_LoopType, null);
                }
                catch
                {
                    pi.SetValue(info, (LoopType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(OutAddrType))
            {
                try
                {
                    OutAddrType enum_OutAddrType = (OutAddrType)Enum.Parse(typeof(OutAddrType), pvalue);
                    pi.SetValue(info, enum_OutAddrType, null);
                }
                catch
                {
                    pi.SetValue(info, (OutAddrType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(OutType))
            {
                try
                {
                    OutType enum_OutType = (OutType)Enum.Parse(typeof(OutType), pvalue);
                    pi.SetValue(info, enum_OutType, null);
                }
                catch
                {
                    pi.SetValue(info, (OutType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(ValidType))
            {
                try
                {
                    ValidType enum_ValidType = (ValidType)Enum.Parse(typeof(ValidType), pvalue);
                    pi.SetValue(info, enum_ValidType, null);
                }
                catch
                {
                    pi.SetValue(info, (ValidType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(VerifiedType))
            {
                try
                {
                    VerifiedType enum_VerifiedType = (VerifiedType)Enum.Parse(typeof(VerifiedType), pvalue);
                    pi.SetValue(info, enum_VerifiedType, null);
                }
                catch
                {
                    pi.SetValue(info, (VerifiedType)0, null);
                }
            }
        }

        /// <summary>
        /// 填充对象的特定数据
        /// </summary>
        public static void InitModel(object model, string columns, string data)
        {
            // Fills model from one comma-separated row whose values line up by position with the
            // comma-separated column names. The row is ignored entirely unless both split into the
            // same count, so a value holding a comma drops the row. Empty values are skipped, and
            // each column sets only the first property whose name matches. Example: columns
            // Pin,Name and data "5," set Pin from 5 and leave Name alone.
            if (model == null) return;
            Type t = model.GetType();
            PropertyInfo[] pis = t.GetProperties();
            if (pis == null || pis.Length == 0) return;
            string[] datas = data.Split(",".ToCharArray());
            string[] columNames = columns.Split(",".ToCharArray());
            if (datas == null || datas.Length == 0) return;
            if (columNames == null || columNames.Length != datas.Length) return;

            for (int i = 0; i < columNames.Length; i++)
            {
                if (string.IsNullOrEmpty(datas[i])) continue;
                foreach (PropertyInfo pi in pis)
                {
                    if (pi.Name.ToLower() == columNames[i].ToLower())
                    {
                        try
                        {
                            string pvalue = datas[i];
                            if (!string.IsNullOrEmpty(pvalue))
                            {
                                SetKValue(model, pvalue, pi);
                            }
                        }
                        catch
                        {
                        }
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// 初始化对象实体
        /// </summary>
        public static void InitModel(object model, string data)
        {
            // Fills model from name=value pairs separated by commas or tabs. A pair needs exactly
            // one '=' and a non-empty value, and '~' is removed from the name before matching.
            if (model == null) return;
            Type t = model.GetType();
            PropertyInfo[] pis = t.GetProperties();
            if (pis == null || pis.Length == 0) return;
            string[] datas = data.Split(",\t".ToCharArray());
            if (datas == null || datas.Length == 0) return;

            for (int i = 0; i < datas.Length; i++)
            {
                string[] kv = datas[i].Split("=".ToCharArray());
                if (kv == null || kv.Length != 2 || string.IsNullOrEmpty(kv[1])) continue; ;
                kv[0] = kv[0].Replace("~", "");

                foreach (PropertyInfo pi in pis)
                {
                    if (pi.Name.ToLower() == kv[0].ToLower())
                    {
                        try
                        {
                            string pvalue = kv[1];
                            // A blank value or one reading null in any case becomes an empty
                            // string: a string property is emptied, an int or DateTime keeps its
                            // value, and an enum takes its fallback. Example: ~Pin=5 then a tab
                            // and Name=NULL set Pin from 5 and Name to empty.
                            if (string.IsNullOrWhiteSpace(pvalue) || pvalue.Trim().ToLower() == "null".ToLower()) pvalue = string.Empty;

                            SetKValue(model, pvalue, pi);
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
        }
    }

}
