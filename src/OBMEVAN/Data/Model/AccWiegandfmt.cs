/*
 * Holds one Wiegand format record as a serializable bag of fields. The fields are audit operator
 * names with nullable create, change and delete times, a name, a status, several start/count
 * integer pairs and a flag. Each public property reads and writes its private field directly with
 * no checks, and Copy gives a separate object with the same values.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccWiegandfmt
    {
        private int _id;
        private string _change_operator;

        private DateTime? _change_time;

        private string _create_operator;

        private DateTime? _create_time;

        private string _delete_operator;

        private DateTime? _delete_time;

        private string _wiegand_name;

        /// <summary>
        /// Every numeric field below starts at 0 when the object is built, except _wiegandidin,
        /// which starts at 1. A record that is built but never filled in therefore carries zero
        /// positions and counts.
        /// </summary>
        private int _status = 0;

        /// <summary>
        /// Nothing here ties the start/count pairs to this total. A pair may point past
        /// wiegand_count or overlap another pair, so any check has to happen where the record is
        /// used.
        /// </summary>
        private int _wiegand_count = 0;

        private int _odd_start = 0;

        private int _odd_count = 0;

        private int _even_start = 0;

        private int _even_count = 0;

        private int _cid_start = 0; //传入原始ID起始位

        private int _cid_count = 0;

        private int _comp_start = 0;

        private int _comp_count = 0;

        private int _wiegandidin = 1;  //WIEGAND输入组码是否斥含两位站位符：1-输入时验证转换前码+站位符 0-输入时不验证数据位
        public AccWiegandfmt()
        { }
        #region Model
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
        public string wiegand_name
        {
            set { _wiegand_name = value; }
            get { return _wiegand_name; }
        }
        public int wiegand_count
        {
            set { _wiegand_count = value; }
            get { return _wiegand_count; }
        }
        public int odd_start
        {
            set { _odd_start = value; }
            get { return _odd_start; }
        }
        public int odd_count
        {
            set { _odd_count = value; }
            get { return _odd_count; }
        }
        public int even_start
        {
            set { _even_start = value; }
            get { return _even_start; }
        }
        public int even_count
        {
            set { _even_count = value; }
            get { return _even_count; }
        }
        public int cid_start
        {
            set { _cid_start = value; }
            get { return _cid_start; }
        }
        public int cid_count
        {
            set { _cid_count = value; }
            get { return _cid_count; }
        }
        public int comp_start
        {
            set { _comp_start = value; }
            get { return _comp_start; }
        }
        public int comp_count
        {
            set { _comp_count = value; }
            get { return _comp_count; }
        }
        /// <summary>
        /// Exposes the field documented on _wiegandidin; a caller reading a default object gets 1,
        /// not 0.
        /// </summary>
        public int WiegandIDIn
        {
            set { _wiegandidin = value; }
            get { return _wiegandidin; }
        }

        /// <summary>
        /// MemberwiseClone copies each field as it is. Every field is a value type, a nullable
        /// DateTime or an immutable string, so changing the copy's properties never changes the
        /// original.
        /// </summary>
        public AccWiegandfmt Copy()
        {
            return (AccWiegandfmt)this.MemberwiseClone();
        }
        #endregion Model
    }
}
