/*
 * Serializable alarm log entry holding an id, operator, enroll number, nullable log time, machine
 * alias and an integer alarm type, all behind plain properties. Copy returns a memberwise clone
 * whose fields are value types or immutable strings, so it shares no mutable state with the
 * original.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AlarmLog
    {
        private int _id;
        private string _operator;
        private string _enrollnumber;
        private DateTime? _logtime;
        private string _machinealias;
        /// <summary>
        /// AlarmType has no initializer, so a new entry reads 0 until it is set.
        /// </summary>
        private int _alarmtype;
        public AlarmLog()
        { }
        #region Model
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        public string EnrollNumber
        {
            set { _enrollnumber = value; }
            get { return _enrollnumber; }
        }
        public DateTime? LogTime
        {
            set { _logtime = value; }
            get { return _logtime; }
        }
        public string MachineAlias
        {
            set { _machinealias = value; }
            get { return _machinealias; }
        }
        public int AlarmType
        {
            set { _alarmtype = value; }
            get { return _alarmtype; }
        }

        public AlarmLog Copy()
        {
            return (AlarmLog)this.MemberwiseClone();
        }
        #endregion Model

    }
}
