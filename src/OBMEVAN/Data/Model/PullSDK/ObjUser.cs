/*
 * Holds one controller user row as plain properties with no logic. Only Privilege is numeric; ids,
 * card number, group and the StartTime and EndTime dates stay strings in whatever format the
 * device table uses.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's user table.
    /// </summary>
    public class ObjUser
    {
        public string Id { get; set; }
        public string Pin { get; set; }
        public string Name { get; set; }
        public string CardNo { get; set; }
        public string Password { get; set; }
        public string Group { get; set; }
        public int Privilege { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
