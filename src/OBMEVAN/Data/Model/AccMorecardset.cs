/*
 * Serializable record for a combination entry: it holds an id, the audit fields for change,
 * creation and deletion, a status integer, a door id that starts at zero, a comb_name string and a
 * CombNo integer. Copy returns a member-wise duplicate.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 序列化类
    /// </summary>
    [Serializable]
    public class AccMorecardset
    {
        private int _id;
        public int id { get { return _id; } set { _id = value; } }

        private string _change_operator;
        public string change_operator { get { return _change_operator; } set { _change_operator = value; } }

        private DateTime? _change_time;
        public DateTime? change_time { get { return _change_time; } set { _change_time = value; } }

        private string _create_operator;
        public string create_operator { get { return _create_operator; } set { _create_operator = value; } }

        private DateTime? _create_time;
        public DateTime? create_time { get { return _create_time; } set { _create_time = value; } }

        private string _delete_operator;
        public string delete_operator { get { return _delete_operator; } set { _delete_operator = value; } }

        private DateTime? _delete_time;
        public DateTime? delete_time { get { return _delete_time; } set { _delete_time = value; } }

        private int _status = 0;
        public int status { get { return _status; } set { _status = value; } }

        private int _door_id=0;
        public int door_id { get { return _door_id; } set { _door_id = value; } }

        private string _comb_name;
        public string comb_name { get { return _comb_name; } set { _comb_name = value; } }

        /// <summary>
        /// An auto-property with no explicit default, so it starts at zero like door_id.
        /// </summary>
        public int CombNo { get; set; }

        public AccMorecardset Copy()
        {
            // All fields are value types or strings, so the clone can be changed without affecting
            // the original.
            return (AccMorecardset)this.MemberwiseClone();
        }


    }

}
