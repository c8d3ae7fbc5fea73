/*
 * Serializable log entry for one database export or import run. It holds the usual
 * create/change/delete operator names and nullable times, a status, the operator's user id, a
 * nullable start time, the direction flag and the outcome flag. Properties read and write their
 * fields directly, and Copy returns a memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
  [Serializable]
  public  class DbBackUpLog
    {
        private int _id;
        private string _change_operator;

        private DateTime? _change_time;

        private string _create_operator;

        private DateTime? _create_time;

        private string _delete_operator;

        private DateTime? _delete_time;

        /// <summary>
        /// status and user_id start at 0, and starttime stays null until set; this class fills in
        /// none of the timestamps.
        /// </summary>
        private int _status = 0;

        private DateTime? _starttime;

        private int _user_id = 0;//操作员ID

        private bool _imflag=false;//导出或导入 false为导出,true是导入
        private string _successflag;//操作成功或失败 null为进行中，F为失败,T是成功

        public DbBackUpLog()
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
        /// <summary>
        /// 状态
        /// </summary>
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public int user_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public DateTime? starttime
        {
            set { _starttime = value; }
            get { return _starttime; }
        }
        public bool imflag
        {
            set { _imflag = value; }
            get { return _imflag; }
        }
        /// <summary>
        /// The property accepts any string, so only the null/F/T convention documented on the field
        /// keeps the outcome readable.
        /// </summary>
        public string successflag
        {
            set { _successflag = value; }
            get { return _successflag; }
        }

        /// <summary>
        /// 自定义克隆
        /// </summary>
        public DbBackUpLog Copy()
        {
            // All fields are value types, nullable DateTimes or strings, so the clone shares
            // nothing that can change in place.
            return (DbBackUpLog)this.MemberwiseClone();
        }

        #endregion Model

    }
}
