namespace BelviFen.Entities.Attendance
{
    /// <summary>
    /// A pay code (att_paycode): what a day's result counts (pc_desc) and its code in exports.
    /// </summary>
    public class Paycode
    {
        public int id { get; set; }
        public string pc_desc { get; set; }
        public string export_code { get; set; }
    }
}
