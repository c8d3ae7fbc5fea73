namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a device's face template table; Face is Base64.
    /// </summary>
    public class ObjFaceTemp
    {
        public string Pin { get; set; }
        public int FaceID { get; set; }
        public int Valid { get; set; }
        public string Face { get; set; }
        public int Size { get; set; }
        public int Reserved { get; set; }
        public int ActiveTime { get; set; }
        public int VfCount { get; set; }
    }
}
