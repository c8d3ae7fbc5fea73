using System;
using BelviFen.Entities.HR;

namespace BelviFen.Entities.Terminals
{
    /// <summary>
    /// One punch of an employee (att_punches). punch_type "0" automatic, "1" manual.
    /// </summary>
    public class Punches
    {
        public int id { get; set; }
        public Employee employee { get; set; }
        public DateTime punch_time { get; set; }
        public string punch_type { get; set; }
        public int workcode { get; set; }
        public int workstate { get; set; }
    }
}
