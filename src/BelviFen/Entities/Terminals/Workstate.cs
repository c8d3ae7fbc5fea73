namespace BelviFen.Entities.Terminals
{
    /// <summary>
    /// A work state (att_workstate): the number a punch carries and its alias.
    /// </summary>
    public class Workstate
    {
        public int id { get; set; }
        public int ws_code { get; set; }
        public string ws_alias { get; set; }
    }
}
