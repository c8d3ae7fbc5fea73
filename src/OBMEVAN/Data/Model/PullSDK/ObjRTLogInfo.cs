/*
 * Carries one real-time device event as plain settable properties with no logic. Only Date, DevID
 * and EType are typed; every other field is kept as the string it was read as.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One real-time event of a device.
    /// </summary>
    public class ObjRTLogInfo
    {
        public System.DateTime Date { get; set; }
        public int DevID { get; set; }
        public string IP { get; set; }
        public string DoorID { get; set; }
        public EventType EType { get; set; }
        public string Pin { get; set; }
        public string CardNo { get; set; }
        public string VerifyType { get; set; }
        public string InOutStatus { get; set; }
        public string DoorStatus { get; set; }
        public string WarningStatus { get; set; }
        public string StatusInfo { get; set; }
    }
}
