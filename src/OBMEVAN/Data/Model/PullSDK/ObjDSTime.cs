namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A controller's daylight-saving period (DSTSetting table).
    /// </summary>
    public class ObjDSTime
    {
        public string starttime { get; set; }
        public string endtime { get; set; }
    }
}
