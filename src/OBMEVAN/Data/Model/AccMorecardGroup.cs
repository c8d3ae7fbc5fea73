/*
 * Serializable record holding one group entry: a string id, who changed, created and deleted it
 * and when, a status integer, and three integers (comb_id, group_id, opener_number) that all start
 * at zero; Copy returns a member-wise duplicate.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 序列化类
    /// </summary>
    [Serializable]
    public class AccMorecardGroup
    {
        /// <summary>
        /// Unlike the other model classes here, the id is a string, so a zero default does not
        /// apply and it stays null until set.
        /// </summary>
        private string _id;
        public string id { get { return _id; } set { _id = value; } }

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

        private int _comb_id = 0;
        public int comb_id { get { return _comb_id; } set { _comb_id = value; } }

        private int _group_id = 0;
        public int group_id { get { return _group_id; } set { _group_id = value; } }

        private int _opener_number = 0;
        public int opener_number { get { return _opener_number; } set { _opener_number = value; } }

        public AccMorecardGroup Copy()
        {
            // Every field is a string, a nullable DateTime or an int, so the clone shares no
            // mutable state with the original.
            return (AccMorecardGroup)this.MemberwiseClone();
        }
    }
}
