/*
 * Holds three integer ids, its own id, an accfirstopen_id and an employee_id, all 0 until set;
 * Copy duplicates them field by field into a separate object.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// C. 首卡开门人员
    /// </summary>
    [Serializable]
    public class AccFirstOpenEmp
    {
        #region Model
        private int _id = 0;
        private int _accfirstopen_id = 0;
        private int _employee_id = 0;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int accfirstopen_id
        {
            set { _accfirstopen_id = value; }
            get { return _accfirstopen_id; }
        }
        public int employee_id
        {
            set { _employee_id = value; }
            get { return _employee_id; }
        }
        #endregion Model
        //浅复制, 值类型都复制, 只对引用类型都是引用.
        public AccFirstOpenEmp Copy()
        {
            return (AccFirstOpenEmp)this.MemberwiseClone();
        }
    }
}
