/*
 * A plain holder for one row of a device template table. Every column is an int except Pin and
 * Tmp, which are strings.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a device's biometric template table.
    /// </summary>
    public class ObjBioTemplate
    {
        public string Pin { get; set; }
        public int Valid { get; set; }
        public int Duress { get; set; }
        /// <summary>
        /// A plain int; nothing here limits it to the values of BioTemplateType.
        /// </summary>
        public int Type { get; set; }
        public int MajorVer { get; set; }
        public int MinorVer { get; set; }
        public int Format { get; set; }
        public int No { get; set; }
        public int Index { get; set; }
        public string Tmp { get; set; }
    }
}
