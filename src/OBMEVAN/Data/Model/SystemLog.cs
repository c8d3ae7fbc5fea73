using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// One entry of the operators' system log.
    /// </summary>
    [Serializable]
    public class SystemLog
    {
        public int ID { get; set; }
        public string Operator { get; set; }
        public DateTime? LogTime { get; set; }
        public string MachineAlias { get; set; }
        public string LogDescr { get; set; }
        public short LogTag { get; set; }
    }
}
