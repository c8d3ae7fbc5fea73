/*
 * Plain data record holding a named entry (dst_name) with a mode, a status and start and end times
 * kept as strings. It also keeps operator names and nullable timestamps for creation, change and
 * deletion. Beyond property access it offers only a shallow Copy.
 */
using System;

namespace OBMEVAN.Data.Model
{
    #region 此实体是自动生成的(代码生成器)----请不要手工修改。
    /// <summary>
    /// Object "IClockDsTimes".
    /// </summary>
    [Serializable]
    public class IClockDsTime
    {
        #region 属性
        private int _id;
        /// <summary>
        /// status and mode start at 0; the other fields start as 0 or null.
        /// </summary>
        private int _status = 0;
        private string _change_operator;
        /// <summary>
        /// Nullable, so an absent creation, change or deletion time is null rather than a default
        /// DateTime.
        /// </summary>
        private Nullable<DateTime> _change_time;
        private string _create_operator;
        private Nullable<DateTime> _create_time;
        private string _delete_operator;
        private Nullable<DateTime> _delete_time;
        private string _dst_name;
        private int _mode = 0;
        /// <summary>
        /// Start and end times are kept as text; nothing here parses or checks their format.
        /// </summary>
        private string _start_time;
        private string _end_time;
        #endregion

        #region 公共属性
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string change_operator
        {
            get { return _change_operator; }
            set { _change_operator = value; }
        }

        public Nullable<DateTime> change_time
        {
            get { return _change_time; }
            set { _change_time = value; }
        }

        public string create_operator
        {
            get { return _create_operator; }
            set { _create_operator = value; }
        }

        public Nullable<DateTime> create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        public string delete_operator
        {
            get { return _delete_operator; }
            set { _delete_operator = value; }
        }

        public Nullable<DateTime> delete_time
        {
            get { return _delete_time; }
            set { _delete_time = value; }
        }

        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string dst_name
        {
            get { return _dst_name; }
            set { _dst_name = value; }
        }

        public int mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public string start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }

        public string end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        #endregion

        #region 拷贝

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public IClockDsTime Copy()
        {
            // Every field is an int, a string or a DateTime?, none of which can be changed in
            // place, so the shallow copy can be edited without affecting the original.
            return (IClockDsTime)this.MemberwiseClone();
        }
        #endregion

    }
    #endregion
}
