namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a device's finger vein table; Fv is Base64.
    /// </summary>
    public class ObjFVTemplate
    {
        public string Pin2 { get; set; }
        public int FingerID { get; set; }
        public int Fv_ID_Index { get; set; }
        public int Duress { get; set; }
        public string Fv { get; set; }
        public int Size { get; set; }
        public string UserCode { get; set; }
    }
}
