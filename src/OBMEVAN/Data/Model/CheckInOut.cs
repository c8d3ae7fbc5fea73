/*
 * Serializable check-in/out record with a user id, a separate Pin, a nullable check time, check
 * type, verify code, sensor id, memo, work code, serial number text and a short extended format.
 * Copy returns a memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class CheckInOut
    {
        private int _userid;

        private DateTime? _checktime;

        /// <summary>
        /// A new record starts with CHECKTYPE "I" and with VERIFYCODE and WorkCode at 0, so unset
        /// values read as "I" and 0 rather than null.
        /// </summary>
        private string _checktype = "I";

        private int _verifycode = 0;

        private string _sensorid;

        private string _memoinfo;

        private int _workcode = 0;

        private string _sn;

        private short _userextfmt;

        public CheckInOut()
        { }

        public int USERID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// Pin is an auto-property with no backing field among those above, and it is set
        /// independently of USERID. Nothing keeps the two in step.
        /// </summary>
        public int Pin { get; set; }

        public DateTime? CHECKTIME
        {
            set { _checktime = value; }
            get { return _checktime; }
        }
        public string CHECKTYPE
        {
            set { _checktype = value; }
            get { return _checktype; }
        }
        public int VERIFYCODE
        {
            set { _verifycode = value; }
            get { return _verifycode; }
        }
        public string SENSORID
        {
            set { _sensorid = value; }
            get { return _sensorid; }
        }
        public string Memoinfo
        {
            set { _memoinfo = value; }
            get { return _memoinfo; }
        }
        public int WorkCode
        {
            set { _workcode = value; }
            get { return _workcode; }
        }
        public string sn
        {
            set { _sn = value; }
            get { return _sn; }
        }
        public short UserExtFmt
        {
            set { _userextfmt = value; }
            get { return _userextfmt; }
        }

        public CheckInOut Copy()
        {
            return (CheckInOut)this.MemberwiseClone();
        }
    }
}
