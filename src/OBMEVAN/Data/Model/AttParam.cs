/*
 * Serializable name, type and value triple of strings, all null until set. The value is kept as
 * text whatever PARATYPE says, so any conversion belongs to the caller. Copy duplicates the three
 * string references, and strings cannot change in place.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AttParam
    {
        private string _paraname;
        private string _paratype;
        private string _paravalue;
        public AttParam()
        { }
        #region Model
        public string PARANAME
        {
            set { _paraname = value; }
            get { return _paraname; }
        }
        public string PARATYPE
        {
            set { _paratype = value; }
            get { return _paratype; }
        }
        public string PARAVALUE
        {
            set { _paravalue = value; }
            get { return _paravalue; }
        }

        public AttParam Copy()
        {
            return (AttParam)this.MemberwiseClone();
        }
        #endregion Model

    }
}
