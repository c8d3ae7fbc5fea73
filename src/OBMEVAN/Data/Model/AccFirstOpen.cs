/*
 * Holds a record that ties a door id to a time-segment id, together with a status and create,
 * change and delete audit fields. Copy gives a field-by-field duplicate, and the class has no
 * command conversion of its own.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// B.首卡开门
    /// </summary>
    [Serializable]
    public class AccFirstOpen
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
        /// <summary>
        /// door_id starts at 1 rather than 0, so a new record refers to door 1 until it is set;
        /// timeseg_id starts at 0.
        /// </summary>
        private int _door_id = 1;//门和开关一一对应的
        private int _timeseg_id = 0;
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
        public int door_id
        {
            set { _door_id = value; }
            get { return _door_id; }
        }
        public int timeseg_id
        {
            set { _timeseg_id = value; }
            get { return _timeseg_id; }
        }
        #endregion Model
        //浅复制, 值类型都复制, 只对引用类型都是引用.
        public AccFirstOpen Copy()
        {
            // All fields are value types, nullable DateTimes or strings, so the copy shares no
            // mutable object with the original.
            return (AccFirstOpen)this.MemberwiseClone();
        }
    }
}
