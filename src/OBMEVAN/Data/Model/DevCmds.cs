/*
 * Serializable device command record. It holds the audit operator/time fields, a status, the
 * device and operation ids, the command text, nullable commit, transmit and over times, a return
 * code, returned text and an immediate flag. Properties are plain get/set pairs with no checks,
 * and Copy returns a memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class DevCmds
    {
        private int _id;
        private string _change_operator;

        private DateTime? _change_time;

        private string _create_operator;

        private DateTime? _create_time;

        private string _delete_operator;

        private DateTime? _delete_time;

        /// <summary>
        /// status, SN_id, CmdOperate_id and CmdReturn start at 0 and CmdImmediately starts false,
        /// so a newly built command reads 0 or false in these until they are set.
        /// </summary>
        private int _status = 0;
        private int _sn_id = 0;
        private int _cmdoperate_id = 0;
        private string _cmdcontent;

        /// <summary>
        /// The three command times are independent nullable values. Nothing here sets them or
        /// enforces an order between them, so a missing time is simply null.
        /// </summary>
        private DateTime? _cmdcommittime;

        private DateTime? _cmdtranstime;

        private DateTime? _cmdovertime;
        /// <summary>
        /// CmdReturn is a plain int, and this class defines no fixed set of codes for it.
        /// </summary>
        private int _cmdreturn = 0;

        /// <summary>
        /// CmdReturnContent and CmdContent are free text, null by default; their format is decided
        /// outside this class.
        /// </summary>
        private string _cmdreturncontent;

        private bool _cmdimmediately = false;

        public DevCmds()
        { }
        #region Model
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
        public int SN_id
        {
            set { _sn_id = value; }
            get { return _sn_id; }
        }

        public int CmdOperate_id
        {
            set { _cmdoperate_id = value; }
            get { return _cmdoperate_id; }
        }
        public string CmdContent
        {
            set { _cmdcontent = value; }
            get { return _cmdcontent; }
        }
        public DateTime? CmdCommitTime
        {
            set { _cmdcommittime = value; }
            get { return _cmdcommittime; }
        }
        public DateTime? CmdTransTime
        {
            set { _cmdtranstime = value; }
            get { return _cmdtranstime; }
        }
        public DateTime? CmdOverTime
        {
            set { _cmdovertime = value; }
            get { return _cmdovertime; }
        }
        public int CmdReturn
        {
            set { _cmdreturn = value; }
            get { return _cmdreturn; }
        }
        public string CmdReturnContent
        {
            set { _cmdreturncontent = value; }
            get { return _cmdreturncontent; }
        }
        public bool CmdImmediately
        {
            set { _cmdimmediately = value; }
            get { return _cmdimmediately; }
        }
        /// <summary>
        /// 自定义为指令表克隆
        /// </summary>
        /// <returns></returns>
        public DevCmds Copy()
        {
            // Each field is a value type, nullable DateTime or string, so editing the clone leaves
            // the original unchanged.
            return (DevCmds)this.MemberwiseClone();
        }
        #endregion Model

    }
}
