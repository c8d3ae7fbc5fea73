namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's event log (transaction table).
    /// </summary>
    public class ObjTransAction
    {
        public string Cardno { get; set; }
        public string Pin { get; set; }
        public string DoorID { get; set; }
        public EventType EventType { get; set; }
        public string InOutState { get; set; }
        public string Time_second { get; set; }
        public VerifiedType Verified { get; set; }
    }
}
