/*
 * Holds one device's anti-passback setting with status and audit fields, and converts that setting
 * to and from the device's "AntiPassback=value" text. ToPullCmdString writes the key with the
 * current AntibackType, and PullCmd2Model reads the same key back into a new instance. Only
 * AntibackType takes part in either string. The nine mode flags, the status and the audit fields
 * live on the object alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A . 防潜回设置
    /// </summary>
    [Serializable]
    public class AccAntiback
    {
        #region Model
        private int _id = 0;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status = 0;
        private int _device_id = 0;
        private bool _one_mode = false;
        private bool _two_mode = false;
        private bool _three_mode = false;
        private bool _four_mode = false;
        private bool _five_mode = false;
        private bool _six_mode = false;
        private bool _seven_mode = false;
        private bool _eight_mode = false;
        private bool _nine_mode = false;
        /// <summary>
        /// Starts at 0, and PullCmd2Model stores any parsed integer here without checking it
        /// against the listed values.
        /// </summary>
        private int _antibackType = 0; //0:无  1:软件防潜锁  2:硬件防潜锁

        /// <summary>
        /// property
        /// </summary>
        public int AntibackType
        {
            set { _antibackType = value; }
            get { return _antibackType; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string change_operator
        {
            set { _change_operator = value; }
            get { return _change_operator; }
        }
        public DateTime? change_time
        {
            set { _change_time = value; }
            get { return _change_time; }
        }
        public string create_operator
        {
            set { _create_operator = value; }
            get { return _create_operator; }
        }
        public DateTime? create_time
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        public string delete_operator
        {
            set { _delete_operator = value; }
            get { return _delete_operator; }
        }
        public DateTime? delete_time
        {
            set { _delete_time = value; }
            get { return _delete_time; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        public bool one_mode
        {
            set { _one_mode = value; }
            get { return _one_mode; }
        }
        public bool two_mode
        {
            set { _two_mode = value; }
            get { return _two_mode; }
        }
        public bool three_mode
        {
            set { _three_mode = value; }
            get { return _three_mode; }
        }
        public bool four_mode
        {
            set { _four_mode = value; }
            get { return _four_mode; }
        }
        public bool five_mode
        {
            set { _five_mode = value; }
            get { return _five_mode; }
        }
        public bool six_mode
        {
            set { _six_mode = value; }
            get { return _six_mode; }
        }
        public bool seven_mode
        {
            set { _seven_mode = value; }
            get { return _seven_mode; }
        }
        public bool eight_mode
        {
            set { _eight_mode = value; }
            get { return _eight_mode; }
        }
        public bool nine_mode
        {
            set { _nine_mode = value; }
            get { return _nine_mode; }
        }
        #endregion Model
        //浅复制, 值类型都复制, 只对引用类型都是引用.
        public AccAntiback Copy()
        {
            // Every field is a value type, a nullable DateTime or a string, so the copy shares no
            // mutable object with the original.
            return (AccAntiback)this.MemberwiseClone();
        }
        /// <summary>
        /// 组织命令字符串
        /// </summary>
        public string ToPullCmdString(Machines machine)
        {
            StringBuilder sb = new StringBuilder();
            // With AntibackType 2 this yields "AntiPassback=2\t", and the trailing tab is removed
            // below, so the result is "AntiPassback=2".
            sb.Append(string.Format("{0}={1}\t", "AntiPassback", AntibackType));

            //去掉最后的分隔符号
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// 解析从设备下载的命令字符串.
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccAntiback model)
        {
            model = null;
            int Value;
            bool IsSuccess = false;
            // model is always set to a new instance, even when false is returned, so callers must
            // check the return value before relying on its contents.
            model = new AccAntiback();
            if (!string.IsNullOrEmpty(CmdString))
            {
                // Splitting on '=', tab, CR and LF with empty entries dropped turns
                // "AntiPassback=2\r\n" into ["AntiPassback", "2"]; only the first two tokens are
                // read, so any later pairs are ignored.
                string[] cmds = CmdString.Split("=\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (cmds.Length > 1)
                {
                    // The key comparison ignores case, so "antipassback=1" is accepted as well.
                    if (cmds[0].ToLower() == "AntiPassback".ToLower())
                    {
                        // A non-numeric value such as "AntiPassback=x" returns false and leaves
                        // AntibackType at 0.
                        IsSuccess = Int32.TryParse(cmds[1], out Value);
                        if (IsSuccess)
                        {
                            model._antibackType = Value;
                        }
                    }
                }
            }
            // Returns false for null or empty input, for fewer than two tokens, or when the first
            // key is not AntiPassback.
            return IsSuccess;
        }
    }
}
