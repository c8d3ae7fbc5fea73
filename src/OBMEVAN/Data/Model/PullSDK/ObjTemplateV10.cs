namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a device's fingerprint table; Template is Base64.
    /// </summary>
    public class ObjTemplateV10
    {
        public string Pin { get; set; }
        public FingerType FingerID { get; set; }
        public ValidType Valid { get; set; }
        public string Template { get; set; }
        public int Size { get; set; }
        public int UID { get; set; }
        public string Resverd { get; set; }
        public string EndTag { get; set; }
    }
}
