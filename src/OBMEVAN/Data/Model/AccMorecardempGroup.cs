/*
 * Serializable record for a group with audit fields, a name and memo, plus controller fields, and
 * a text form used to exchange it with a machine. ToPullCmdString writes id, name, memo and four
 * controller integers as tab-separated Key=Value pairs. PullCmd2Model reads that text back into a
 * new instance, matching keys regardless of case. The audit fields, status and StdValidOnHoliday
 * take part in neither direction, so they do not survive the round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 序列化类
    /// </summary>
    [Serializable]
    public class AccMorecardempGroup
    {
        private int _id;
        public int id { get { return _id; } set { _id = value; } }

        private string _change_operator;
        public string change_operator { get { return _change_operator; } set { _change_operator = value; } }

        private DateTime? _change_time;
        public DateTime? change_time { get { return _change_time; } set { _change_time = value; } }

        private string _create_operator;
        public string create_operator { get { return _create_operator; } set { _create_operator = value; } }

        private DateTime? _create_time;
        public DateTime? create_time { get { return _create_time; } set { _create_time = value; } }

        private string _delete_operator;
        public string delete_operator { get { return _delete_operator; } set { _delete_operator = value; } }

        private DateTime? _delete_time;
        public DateTime? delete_time { get { return _delete_time; } set { _delete_time = value; } }

        private int _status = 0;
        public int status { get { return _status; } set { _status = value; } }

        private string _group_name;
        public string group_name { get { return _group_name; } set { _group_name = value; } }

        private string _memo;
        public string memo { get { return _memo; } set { _memo = value; } }

        #region 控制器部分字段
        /// <summary>
        /// The fields in this region are the ones carried in the command text; of them, only
        /// StdValidOnHoliday is left out of it.
        /// </summary>
        public int Acount { get; set; }
        public int StdGroupNo { get; set; }
        public int StdGroupTz { get; set; }
        public int StdGroupVT { get; set; }
        public bool StdValidOnHoliday { get; set; }
        #endregion

        public AccMorecardempGroup Copy()
        {
            return (AccMorecardempGroup)this.MemberwiseClone();
        }

        /// <summary>
        /// 生成拉取的命令字符串
        /// </summary>
        /// <param name="machine">所属的机器</param>
        /// <returns>返回的命令字符串</returns>
        public string ToPullCmdString(Machines machine)
        {
            // Each pair is written with a trailing tab in a fixed order, for example id 3, name
            // "A", memo "m" and zeros give "Id=3\tGroupName=A\tMemo=m\tAcount=0\t..." until the
            // final tab is trimmed.
            System.Text.StringBuilder cmd = new System.Text.StringBuilder();
            cmd.Append(string.Format("{0}={1}\t", "Id", this.id));
            // A null name is formatted as empty, giving "GroupName=", which PullCmd2Model later
            // skips because it has no value.
            cmd.Append(string.Format("{0}={1}\t", "GroupName", this.group_name));
            cmd.Append(string.Format("{0}={1}\t", "Memo", this.memo));

            cmd.Append(string.Format("{0}={1}\t", "Acount", this.Acount));
            cmd.Append(string.Format("{0}={1}\t", "StdGroupNo", this.StdGroupNo));
            cmd.Append(string.Format("{0}={1}\t", "StdGroupTz", this.StdGroupTz));
            cmd.Append(string.Format("{0}={1}\t", "StdGroupVT", this.StdGroupVT));
            
            
            //删除命令最后的TAB制表符
            if (cmd != null && cmd.Length > 0 && cmd[cmd.Length - 1] == '\t') cmd.Remove(cmd.Length - 1, 1);
            // The result ends with "StdGroupVT=<value>" and has no trailing separator.
            return cmd.ToString();
        }

        /// <summary>
        /// 命令字符串转化成 Model对象
        /// </summary>
        /// <param name="CmdString">命令行</param>
        /// <param name="model">转换后的model</param>
        /// <returns>转换是否成功</returns>
        public static bool PullCmd2Model(String CmdString,out AccMorecardempGroup model)
        {
            // The out model is always a new object, even when parsing fails, and it keeps any
            // fields set before a failure.
            model = new AccMorecardempGroup();
            int val;
            bool rslt = false;
            if (string.IsNullOrEmpty(CmdString)) return rslt;
            // Tabs, carriage returns and line feeds all act as separators, so text spread over
            // several lines still fills one model.
            string[] cmdGroup = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (cmdGroup.Length == 0) return rslt;
            foreach (string cmd in cmdGroup)
            {
                // A value that contains "=" is cut at it, so "Memo=a=b" stores only "a".
                string[] setCmd = cmd.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Entries with no value are skipped without changing the running result.
                if (setCmd.Length < 2) continue;
                switch (setCmd[0].ToLower())
                {
                    case "id":
                        rslt = int.TryParse(setCmd[1], out val);
                        if (rslt) model.id = val;
                        break;
                    case "groupname":
                        model.group_name = setCmd[1];
                        rslt = true;
                        break;
                    case "memo":
                        model.memo = setCmd[1];
                        rslt = true;
                        break;
                    case "acount":
                        rslt = int.TryParse(setCmd[1], out val);
                        if (rslt) model.Acount = val;
                        break;
                    case "stdgroupno":
                        rslt = int.TryParse(setCmd[1], out val);
                        if (rslt) model.StdGroupNo = val;
                        break;
                    case "stdgrouptz":
                        rslt = int.TryParse(setCmd[1], out val);
                        if (rslt) model.StdGroupTz = val;
                        break;
                    case "stdgroupvt":
                        rslt = int.TryParse(setCmd[1], out val);
                        if (rslt) model.StdGroupVT = val;
                        break;
                    // An unknown key leaves rslt as it was, so "Foo=1\tId=2" stops at Foo with
                    // rslt still false and returns false.
                    default:
                        break;

                }
                // Parsing stops at the first entry that fails, such as "Acount=x"; later entries
                // are not read.
                if (!rslt) break;
            }
            // The return value reflects the last entry processed, and it is false when no entry
            // carried a value.
            return rslt;

        }



    }
}
