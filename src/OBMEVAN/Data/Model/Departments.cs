/*
 * Serializable department record holding an id, name, parent id and parent name, plus flags for
 * inheriting schedules and rules. It also holds attendance settings such as late and early minutes
 * and automatic scheduling, a default schedule id, and the audit operator/time fields shared with
 * the other models. Every property reads and writes its field with no validation, and Copy returns
 * a memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 部门
    /// </summary>
    [Serializable]
    public class Departments
    {
        private int _deptid;
        private string _deptname;
        /// <summary>
        /// SUPDEPTID defaults to 1 rather than 0, so a department created without a parent already
        /// points at department 1. A record whose own DEPTID is 1 would then point at itself unless
        /// the caller overwrites it.
        /// </summary>
        private int _supdeptid=1;
        /// <summary>
        /// The inherit flags are shorts that default to 0; nothing here decides how a nonzero value
        /// is read.
        /// </summary>
        private short _inheritparentsch;
        private short _inheritdeptsch;
        private short _inheritdeptschclass;
        /// <summary>
        /// 自动生成排班表
        /// </summary>
        private short _autoschplan;
        /// <summary>
        /// 刷卡多少分钟内为迟到
        /// </summary>
        private short _inlate;
        /// <summary>
        /// 刷卡少多少分钟内为早退
        /// </summary>
        private short _outearly;
        private short _inheritdeptrule;

        /// <summary>
        /// 自动生成排班表 M=0点开始产生排班,24小时产生24排班,T =4点开始产生24排班..
        /// </summary>
        private int _minautoschinterval=24;
       
        /// <summary>
        /// 登记加班
        /// </summary>
        private short _registerot;
        /// <summary>
        /// 是否允许参与考勤
        /// </summary>
        private short _att;
        /// <summary>
        /// 计算假日
        /// </summary>
        private short _holiday;
        /// <summary>
        /// 计算加班
        /// </summary>
        private short _overtime;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        
        /// <summary>
        /// DefaultSchId starts at 1 and status at 0, while code, type and invalidate stay null
        /// until assigned.
        /// </summary>
        private int _defaultschid = 1;
        private int _status=0;
        private string _code;
        private string _type;
        private DateTime? _invalidate;

        public Departments()
        { }
        #region Model

        public int DEPTID
        {
            set { _deptid = value; }
            get { return _deptid; }
        }
        public string DEPTNAME
        {
            set { _deptname = value; }
            get { return _deptname; }
        }
        public int SUPDEPTID
        {
            set { _supdeptid = value; }
            get { return _supdeptid; }
        }

        /// <summary>
        /// SupDeptName is an auto-property with no matching private field, kept alongside
        /// SUPDEPTID. Nothing here looks it up or updates it when SUPDEPTID changes, so the two can
        /// disagree.
        /// </summary>
        public string SupDeptName { get; set; }

        public short InheritParentSch
        {
            set { _inheritparentsch = value; }
            get { return _inheritparentsch; }
        }
        public short InheritDeptSch
        {
            set { _inheritdeptsch = value; }
            get { return _inheritdeptsch; }
        }
        public short InheritDeptSchClass
        {
            set { _inheritdeptschclass = value; }
            get { return _inheritdeptschclass; }
        }

        /// <summary>
        /// 自动生成排班表
        /// </summary>
        public short AutoSchPlan
        {
            set { _autoschplan = value; }
            get { return _autoschplan; }
        }
        /// <summary>
        /// 刷卡多少分钟内为迟到
        /// </summary>
        public short InLate
        {
            // InLate and OutEarly are shorts, so minute values above 32767 cannot be stored, and
            // the class does no range check.
            set { _inlate = value; }
            get { return _inlate; }
        }
        /// <summary>
        /// 刷卡少多少分钟内为早退
        /// </summary>
        public short OutEarly
        {
            set { _outearly = value; }
            get { return _outearly; }
        }
        public short InheritDeptRule
        {
            set { _inheritdeptrule = value; }
            get { return _inheritdeptrule; }
        }

        /// <summary>
        /// 自动生成排班表 M=0点开始产生排班,24小时产生24排班,T =4点开始产生24排班..
        /// </summary>
        public int MinAutoSchInterval
        {
            // Any int is accepted here, including 0 or a negative number; the field is 24 when no
            // value has been set.
            set { _minautoschinterval = value; }
            get { return _minautoschinterval; }
        }
      
       
        /// <summary>
        /// 登记加班
        /// </summary>
        public short RegisterOT
        {
            set { _registerot = value; }
            get { return _registerot; }
        }
        
        public int DefaultSchId
        {
            set { _defaultschid = value; }
            get { return _defaultschid; }
        }
        /// <summary>
        /// 是否允许参与考勤
        /// </summary>
        public short ATT
        {
            // ATT, Holiday, OverTime and RegisterOT all default to 0, so a new department has each
            // of these switches at its zero value until set.
            set { _att = value; }
            get { return _att; }
        }
        /// <summary>
        /// 计算假日
        /// </summary>
        public short Holiday
        {
            set { _holiday = value; }
            get { return _holiday; }
        }
        /// <summary>
        /// 计算加班
        /// </summary>
        public short OverTime
        {
            set { _overtime = value; }
            get { return _overtime; }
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
        public string code
        {
            set { _code = value; }
            get { return _code; }
        }
        public string type
        {
            set { _type = value; }
            get { return _type; }
        }
        public DateTime? invalidate
        {
            // invalidate is nullable, and how null is read is left to callers.
            set { _invalidate = value; }
            get { return _invalidate; }
        }

        /// <summary>
        /// 自定义为部门克隆
        /// </summary>
        /// <returns></returns>
        public Departments Copy()
        {
            // All fields, including SupDeptName, are value types, nullable DateTimes or strings,
            // so the clone can be edited without touching the original.
            return (Departments)this.MemberwiseClone();
        }

        #endregion Model

    }
}
