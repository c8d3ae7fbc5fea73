/*
 * Holds one finger vein template and converts it to and from the tab-separated Key=value text used
 * with pull SDK devices. ToPullCmdString writes size, PIN2, finger id, duress flag, user code and
 * the Base64 template, and adds Fv_ID_Index unless the device type is 0x66. PullCmd2Model splits
 * received text into pairs and fills a new instance from them. Valid, MayorVer, MinorVer and
 * Format are fixed read-only values that neither method writes or reads.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Object "FingerVein".
    /// </summary>
    [Serializable]
    public class FingerVein
    {
        #region 构造函数
        public FingerVein()
		{
		}
        #endregion

        #region 属性
        private int _fvid;
        private int _userid = 0;
		private int _fingerid = 0;
        private byte[] _template;
        private int _size = 0;
        private int _duressflag = 0;
        private string _usercode;
		public int FVID
		{
			get { return _fvid; }
			set { _fvid = value; }
		}

        public int UserID
		{
			get { return _userid; }
			set { _userid = value; }
		}

        public int FingerID
		{
			get { return _fingerid; }
			set { _fingerid = value; }
		}

        public byte[] Template
		{
			get { return _template; }
			set { _template = value; }
		}

        public int Size
		{
			get { return _size; }
			set { _size = value; }
		}
        public int DuressFlag
        {
            get { return _duressflag; }
            set { _duressflag = value; }
        }

        public string UserCode
        {
            get { return _usercode; }
            set { _usercode = value; }
        }
        public string Pin { get; set; }
        public int Fv_ID_Index { get; set; }
        public int Valid { get { return 1; } }
        public int MayorVer { get { return 3; } }
        public int MinorVer { get { return 0; } }
        public int Format { get { return 0; } }
        #endregion

        #region 拷贝

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public FingerVein Copy()
        {
            // Shallow copy: the clone shares the Template byte array with the original, so
            // changing its bytes affects both.
            return (FingerVein)this.MemberwiseClone();
        }
        #endregion

        #region 指令转换
        public string ToPullCmdString(Machines machine)
        {
            return this.ToPullCmdString(machine.ToDeviceModel());
        }

        public string ToPullCmdString(PullSDK.ObjDevice dev)
        {
            const string sep = "\t";
            StringBuilder objWriter = new StringBuilder();
            // Without a template no fields are written and an empty string is returned.
            if (Template != null)
            {
                //1.8、1.9SDK的指纹是一体式，所以使用时不用管userid、UserCode、Fv_ID_Index,但要填充
                objWriter.Append(string.Format("{0}={1}{2}", "Size", Size, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "PIN2", Pin, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "FingerID", FingerID, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Duress", DuressFlag, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "UserCode", UserCode, sep));
                objWriter.Append(string.Format("{0}={1}{2}", "Fv", Convert.ToBase64String(Template), sep));
                //110-SDK指纹静脉组织类型和指纹一样,不需要特殊处理
                //SDK指纹存储形式有区别，部分旧版设备(S920e,S21,U60,iFace318) 采用一体式存储，另一部分新设备采用分离式存储（D1000,H5,H6,iFace550,...）
                if (!(dev.DeviceType == 0x66))
                {
                    objWriter.Append(string.Format("{0}={1}{2}", "Fv_ID_Index", Fv_ID_Index, sep));
                }
            }
            // Removes the tab that follows the last pair, so the text ends with a value rather
            // than a separator.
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
        public static bool PullCmd2Model(string CmdString, out FingerVein model)
        {
            model = new FingerVein();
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
                var temp = str.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (temp.Length < 2)
                    continue;
                //需要修正一下 Base64编码中本身带有'='导致字符串解析错误(因为temp已经分割为两部分,所以重新赋值)
                temp[1] = str.Substring((temp[0] + "=").Length);
                switch (temp[0].ToLower())
                {
                    case "size":
                        ret = int.TryParse(temp[1], out num);
                        if (ret) model.Size = num;
                        break;
                    case "fingerid":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.FingerID = num;
                        break;
                    case "duress":
                        ret = int.TryParse(temp[1], out num);
                        if (ret) model.DuressFlag = num;
                        break;
                    case "usercode":
                        model.UserCode = temp[1];
                        ret = true;
                        break;
                    // PIN2 is the key ToPullCmdString writes for Pin, so this field round-trips
                    // between the two methods.
                    case "pin2":
                        model.Pin = temp[1];
                        ret = true;
                        break;
                    case "fv":
                        // Invalid Base64 throws FormatException out of this method rather than
                        // returning false.
                        model.Template = Convert.FromBase64String(temp[1]);
                        ret = true;
                        break;
                    case "fv_id_index":
                        ret = int.TryParse(temp[1], out num);
                        if (ret)
                            model.Fv_ID_Index = num;
                        break;
                }

                // There is no default case, so a key not listed above leaves ret unchanged. After
                // a recognised key, parsing goes on, but as the first entry it ends the loop with
                // false. A failed integer parse also stops the loop, and fields already set stay
                // on the model.
                if (!ret)
                    break;
            }
            return ret;
        }
        #endregion

    }
}
