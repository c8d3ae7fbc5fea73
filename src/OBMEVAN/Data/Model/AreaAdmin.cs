/*
 * Serializable link row pairing a user id with an area id, both defaulting to 0, plus its own id.
 * Copy returns an independent memberwise clone because every field is an int.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AreaAdmin
    {
        private int _id;
         private int _user_id=0;
        private int _area_id=0;
        public AreaAdmin()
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
        public int area_id
        {
            set { _area_id = value; }
            get { return _area_id; }
        }
        public AreaAdmin Copy()
        {
            return (AreaAdmin)this.MemberwiseClone();
        }
        #endregion Model

    }
}
