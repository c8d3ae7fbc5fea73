/*
 * Holds one face template record and converts it to and from the tab-separated Key=value text used
 * with pull SDK devices. ToPullCmdString writes the fields with the template bytes in Base64.
 * PullCmd2Model reads such text back into a new instance, matching keys without regard to case.
 * Both methods use the same key names, so text written by one can be parsed by the other. FaceType
 * is written only for standalone SDK devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.Data.Model
{
    public class FaceTemp
    {
        public long TemplateId { get; set; }
        public int UserId { get; set; }
        public int Size { get; set; }
        public string Pin{get;set;}
        public int FaceId { get; set; }
        public int Valid { get; set; }
        public int Reserve { get; set; }
        public int ActiveTime { get; set; }
        public int VFCOUNT { get; set; }
        /// <summary>
        /// Raw template bytes; while this is null, ToPullCmdString writes no fields at all.
        /// </summary>
        public byte[] Template { get; set; }
        public byte FaceType { get; set; }
        #region 拷贝

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public FaceTemp Copy()
        {
            // MemberwiseClone copies field by field, so the copy and the original share the same
            // Template array, and byte changes made through one show through the other.
            return (FaceTemp)this.MemberwiseClone();
        }
        #endregion
        #region 指令转换
        public string ToPullCmdString(Machines machine)
        {
            // Converts the machine to its device description and hands it to the overload below,
            // so both overloads produce the same text.
            return this.ToPullCmdString(machine.ToDeviceModel());
        }

        public string ToPullCmdString(PullSDK.ObjDevice dev)
        {
            const string sep = "\t";
            StringBuilder objWriter = new StringBuilder();
            if(Template != null)
            {
                //1.8为必发字段。
                objWriter.Append(string.Format("{0}={1}{2}", "Size", Size,sep));
                objWriter.Append(string.Format("{0}={1}{2}", "FaceID", FaceId, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Valid", Valid, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Reserved", Reserve, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "ActiveTime", ActiveTime, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "VfCount", VFCOUNT, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Pin", Pin, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Face", Template == null ? "" : Convert.ToBase64String(Template), sep));
                #region 设备类型区域
                if (dev.DevSDKType == SDKType.StandaloneSDK)
                {
                    objWriter.Append(string.Format("{0}={1}{2}", "FaceType", this.FaceType, sep));
                }
                #endregion
            }
            // Each pair ends with a tab, so the last tab is trimmed here: "Size=2\tPin=7\t"
            // becomes "Size=2\tPin=7". With a null Template the builder is empty and an empty
            // string is returned.
            if (objWriter != null && objWriter.Length > 0 && objWriter[objWriter.Length - 1] == '\t')
            {
                objWriter.Remove(objWriter.Length - 1, 1);
            }
            return objWriter.ToString();
        }

        /// <summary>
        /// 拉一体机数据
        /// </summary>
        /// <param name="CmdString"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool PullCmd2Model(string CmdString, out FaceTemp model)
        {
            model = new FaceTemp();
            int num;
            bool ret = false;
            if (string.IsNullOrEmpty(CmdString))
                return ret;

            // Pairs may be separated by tabs or line breaks, and empty pieces from doubled
            // separators are dropped.
            var strlist = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strlist.Length == 0)
            {
                return ret;
            }

            foreach (string str in strlist)
            {
                var temp = str.Split("=".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                if (temp.Length < 2)
                    continue;
                switch (temp[0].ToLower())
                {
                    case "size":
                        ret = int.TryParse(temp[1], out num);
                        if (ret) model.Size = num;
                        break;
                    case "faceid":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.FaceId = num;
                        break;
                    case "valid":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.Valid = num;
                        break;
                    case "reserved":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.Reserve = num;
                        break;
                    case "activetime":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.ActiveTime = num;
                        break;
                    case "vfcount":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.VFCOUNT = num;
                        break;
                    case "pin":
                        model.Pin = temp[1];
                        ret = true;
                        break;
                    case "face":
                        // The value is taken from everything after the first '=', not from
                        // temp[1], because Base64 text can end in '=' padding that the split above
                        // removes. Invalid Base64 makes Convert.FromBase64String throw
                        // FormatException, which leaves this method instead of returning false.
                        num = str.IndexOf('=') + 1;
                        model.Template = Convert.FromBase64String(str.Substring(num, str.Length - num));
                        ret = true;
                        break;
                    case "facetype":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.FaceType = (Byte)num;
                        break;
                    default:
                        // Unknown keys jump past the ret check below, so they never stop the loop.
                        continue;
                }

                // The first integer field that fails to parse ends the loop and false is returned,
                // and the model keeps the fields set before it. Otherwise the result is that of
                // the last recognised key, and text with no recognised key returns false.
                if (!ret)
                    break;
            }
            return ret;
        }

        #endregion
    }

}
