/*
 * Serializable link row pairing a user id with a department id, both defaulting to 0, plus its own
 * id. Copy returns an independent memberwise clone because every field is an int.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class DeptAdmin
    {
        private int _id;
         private int _user_id=0;
        private int _dept_id=0;
        public DeptAdmin()
        { }
        #region Model
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int user_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public int dept_id
        {
            set { _dept_id = value; }
            get { return _dept_id; }
        }
        public DeptAdmin Copy()
        {
            return (DeptAdmin)this.MemberwiseClone();
        }
        #endregion Model

    }
}
