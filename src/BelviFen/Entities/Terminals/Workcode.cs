namespace BelviFen.Entities.Terminals
{
    /// <summary>
    /// A work code (att_workcode): the number a punch carries and its name.
    /// </summary>
    public class Workcode
    {
        public int id { get; set; }
        public int wc_code { get; set; }
        public string wc_name { get; set; }
    }
}
