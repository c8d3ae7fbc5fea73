/*
 * Plain reader settings row with auto-properties for ids, address, disable, in/out, verify type
 * and type. It has no Copy method and no [Serializable] mark.
 */
using System;

namespace OBMEVAN.Data.Model
{
    public class ReaderProperty
    {
        public ReaderProperty() { }

        public int Id { get; set; }
        public int DoorId { get; set; }
        public int DevID { get; set; }
        public int Address { get; set; }
        public int Disable { get; set; }
        public int InOut { get; set; }
        public int VerifyType { get; set; }
        public int Type { get; set; }
        public string create_operator { get; set; }
    }
}
